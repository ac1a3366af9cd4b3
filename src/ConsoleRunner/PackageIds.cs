/*
 * Numeric menu and command IDs. ExecuteFile is the ID bound by ExecuteFileCommand's Command
 * attribute.
 */
namespace ConsoleRunner
{
    internal sealed class PackageIds
    {
        public const int ExecuteFileGroup = 0x0001;
        public const int ExecuteFile = 0x0101;
        public const int idmWSE_ContextMenu = 0x0002;
    }
}
