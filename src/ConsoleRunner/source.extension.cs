/*
 * Constants describing the extension. Name, Description and Version feed the package's
 * InstalledProductRegistration attribute, which accepts only compile-time constants.
 */
namespace ConsoleRunner
{
    internal sealed class Vsix
    {
        public const string Id = "CodeRunner.c4709ab7-dc50-46f9-9e08-e4a498535ad8";
        public const string Name = "Console Runner";
        public const string Description = "Execute batch files, PowerShell scripts, and executables directly from Solution Explorer with a single right-click.";
        public const string Language = "en-US";
        public const string Version = "1.0.6";
        public const string Author = "Example Author";
        public const string Tags = "";
        public const bool IsPreview = false;
    }
}
