// Plays Visual Studio: load, select the file named, click Execute File where the rule shows it.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Community.VisualStudio.Toolkit;
using Microsoft.VisualStudio.Shell;

namespace ConsoleRunner
{
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            var package = new CodeRunnerPackage();
            await package.LoadAsync();
            // The path is made absolute against the current directory, so the command gets a full
            // location even when the argument is relative.
            VS.Solutions.ActiveItem = new SolutionItem { FullPath = Path.GetFullPath(args[0]) };
            // The rule's first term is split at its first colon, and the text after it is matched
            // as a regular expression against the file name alone, not the full path; if it does
            // not match, the program stops and never clicks.
            var term = typeof(CodeRunnerPackage).GetCustomAttribute<ProvideUIContextRuleAttribute>().TermValues[0];
            if (!Regex.IsMatch(Path.GetFileName(args[0]), term.Substring(term.IndexOf(':') + 1)))
            {
                Console.WriteLine($"Execute File stays hidden for {args[0]}.");
                return;
            }
            package.Click(PackageGuids.CodeRunner, PackageIds.ExecuteFile);
        }
    }
}
