/*
 * Runs the file selected in Solution Explorer in a new external process. It checks that the file
 * exists, then picks a launcher by extension. An unsupported type or a failed start is shown in a
 * message box, not thrown.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Community.VisualStudio.Toolkit;
using Microsoft.VisualStudio.Shell;

namespace ConsoleRunner
{
    [Command(PackageIds.ExecuteFile)]
    internal sealed class ExecuteFileCommand : BaseCommand<ExecuteFileCommand>
    {
        protected override Task InitializeCompletedAsync()
        {
            // With Supported set to false, the command's visibility follows the menu's visibility
            // constraints, such as the package's UI context rule, and not this handler.
            Command.Supported = false;
            return base.InitializeCompletedAsync();
        }

        protected override async Task ExecuteAsync(OleMenuCmdEventArgs e)
        {
            var activeItem = await VS.Solutions.GetActiveItemAsync();
            var filePath = activeItem?.FullPath;

            // The active item may be a project or folder node with no file behind it, so a missing
            // path or file is rejected here.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                await VS.MessageBox.ShowWarningAsync("Code Runner", "No file selected or file not found.");
                return;
            }

            // Lower-casing lets RUN.BAT match the ".bat" case below.
            var extension = Path.GetExtension(filePath).ToLowerInvariant();
            var workingDirectory = Path.GetDirectoryName(filePath);

            // /k and -NoExit keep the console open after the script ends, so its output stays
            // readable. An .exe is launched directly. Any other extension yields null.
            ProcessStartInfo startInfo = extension switch
            {
                ".cmd" or ".bat" => new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/k \"{filePath}\"",
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = true
                },
                ".ps1" => new ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = $"-NoExit -ExecutionPolicy Bypass -File \"{filePath}\"",
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = true
                },
                ".exe" => new ProcessStartInfo
                {
                    FileName = filePath,
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = true
                },
                _ => null
            };

            if (startInfo == null)
            {
                await VS.MessageBox.ShowWarningAsync("Code Runner", $"Unsupported file type: {extension}");
                return;
            }

            try
            {
                // A start failure, such as a missing interpreter, is caught and shown as an error
                // dialog instead of escaping the command handler.
                Process.Start(startInfo);
            }
            catch (System.Exception ex)
            {
                await VS.MessageBox.ShowErrorAsync("Code Runner", $"Failed to execute file: {ex.Message}");
            }
        }
    }
}
