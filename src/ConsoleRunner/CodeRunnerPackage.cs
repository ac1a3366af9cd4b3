/*
 * Registers the extension as a Visual Studio package that may load in the background, adds its
 * menu resource, and defines a UI context for script selections. Initialization only wires up the
 * commands.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Community.VisualStudio.Toolkit;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;

namespace ConsoleRunner
{
    /// <summary>
    /// The context rule turns guidExecuteFileUIContext on only when a single item is selected and
    /// its name matches the regex. For example, deploy.ps1 matches, but deploy.ps1.bak does not,
    /// because of the $ anchor.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [InstalledProductRegistration(Vsix.Name, Vsix.Description, Vsix.Version)]
    [Guid(PackageGuids.CodeRunnerString)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideUIContextRule(
        PackageGuids.guidExecuteFileUIContextString,
        name: "Executable Script Selected",
        expression: "cmd",
        termNames: new[] { "cmd" },
        termValues: new[] { "HierSingleSelectionName:\\.(cmd|bat|ps1|exe)$" })]
    public sealed class CodeRunnerPackage : ToolkitPackage
    {
        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // This is the toolkit's command registration, which hooks ExecuteFileCommand up to its
            // menu ID.
            await this.RegisterCommandsAsync();
        }
    }
}
