/*
 * Keeps each GUID both as a const string, which attribute arguments require, and as a Guid parsed
 * from it for runtime use.
 */
using System;

namespace ConsoleRunner
{
    internal sealed class PackageGuids
    {
        public const string CodeRunnerString = "f2e34c5f-0977-465b-99d0-25f99386cbeb";
        public static Guid CodeRunner = new Guid(CodeRunnerString);
        /// <summary>
        /// CodeRunnerPackage's ProvideUIContextRule takes this constant directly, so the rule and
        /// this Guid name the same context.
        /// </summary>
        public const string guidExecuteFileUIContextString = "37c28a93-f4a8-4078-b935-36e704be4a32";
        public static Guid guidExecuteFileUIContext = new Guid(guidExecuteFileUIContextString);
        public const string guidWorkspaceExplorerToolWindowPackageCmdSetString = "cfb400f1-5c60-4f3c-856e-180d28def0b7";
        public static Guid guidWorkspaceExplorerToolWindowPackageCmdSet = new Guid(guidWorkspaceExplorerToolWindowPackageCmdSetString);
    }
}
