/*
 * These tests drive CodeRunnerPackage as the host would: they load it, set the selected file,
 * click Execute File and capture console output to see what ran or which message was shown. Other
 * tests read the package's UI context rule and check that its single term matches only script
 * names. A last test compares the PackageGuids and PackageIds constants with the symbols in the
 * VSCT command table. The selection is the static VS.Solutions.ActiveItem, and Console.SetOut
 * changes output for the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Community.VisualStudio.Toolkit;
using Microsoft.VisualStudio.Shell;
using Xunit;

namespace ConsoleRunner.Tests
{
    // One class: its tests share the selection, so they run one at a time.
    public class ConsoleRunnerTests
    {
        private static async Task<string> ClickAsync(string path)
        {
            var package = new CodeRunnerPackage();
            await package.LoadAsync();
            VS.Solutions.ActiveItem = new SolutionItem { FullPath = path };
            var output = new StringWriter();
            // Console.Out is replaced before the click, so the warning and error lines that the
            // stub's message box prints end up in the returned text.
            Console.SetOut(output);
            package.Click(PackageGuids.CodeRunner, PackageIds.ExecuteFile);
            return output.ToString();
        }

        private static string NewFile(string name, string text)
        {
            // Each call makes a fresh folder whose name contains a space, so an out.txt written by
            // one test cannot satisfy another.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + " dir", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Theory]
        [InlineData("run.bat", "echo done > out.txt\r\n")]
        [InlineData("run.ps1", "Set-Content out.txt done")]
        [InlineData("run.exe", "#!/bin/sh\necho done > out.txt")]
        public async Task ExecuteRunsTheFileInItsOwnFolderAsync(string name, string text)
        {
            var path = NewFile(name, text);
            // The run.exe case is a shell script with a shebang line, so it needs the execute bit
            // before it can be started directly.
            Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
            // Each script writes out.txt with a relative path, so the file appears here only if
            // the process runs with the script's folder as its working directory.
            var output = Path.Combine(Path.GetDirectoryName(path), "out.txt");
            await ClickAsync(path);
            // The started process writes the file asynchronously, so the test polls up to 300
            // times at 100 ms, about 30 seconds in all.
            for (var i = 0; i < 300 && !File.Exists(output); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(output));
        }

        [Theory]
        [InlineData(null, "Warning: Code Runner: No file selected or file not found.")]
        [InlineData("notes.txt", "Warning: Code Runner: Unsupported file type: .txt")]
        [InlineData("norun.exe", "Error: Code Runner: Failed to execute file: ")]
        public async Task ExecuteWarnsOrShowsTheErrorAsync(string name, string message)
        {
            // Null maps to a path that is never created, which gives the not-found warning;
            // norun.exe is never marked executable, so starting it fails.
            var path = name == null ? "/gone.bat" : NewFile(name, "echo");
            // StartsWith is used because the error line goes on with the failure's own message.
            Assert.StartsWith(message, await ClickAsync(path));
        }

        [Fact]
        public void UIContextRuleMatchesOnlyScriptNames()
        {
            var term = typeof(CodeRunnerPackage).GetCustomAttribute<ProvideUIContextRuleAttribute>().TermValues.Single();
            var names = new[] { "a.bat", "a.cmd", "a.ps1", "a.exe", "a.txt", "A.BAT", "abat" };
            // The expected names are the first four, so the pattern must reject A.BAT by case and
            // abat because it has no dot.
            Assert.Equal(names.Take(4), names.Where(name => Regex.IsMatch(name, term.Substring(term.IndexOf(':') + 1))));
        }

        [Fact]
        public void CommandTableSymbolsMatchTheCode()
        {
            // The relative path climbs four folders from the test output directory; each element
            // with a name attribute becomes a dictionary key, and a duplicate name makes
            // ToDictionary throw.
            var symbols = XDocument.Load("../../../../src/ConsoleRunner/VSCommandTable.vsct").Descendants().Where(e => e.Attribute("name") != null)
                .ToDictionary(e => e.Attribute("name").Value, e => e.Attribute("value").Value);
            foreach (var field in typeof(PackageGuids).GetFields().Where(f => f.FieldType == typeof(Guid)))
                Assert.Equal(field.GetValue(null), new Guid(symbols[field.Name]));
            foreach (var field in typeof(PackageIds).GetFields())
                Assert.Equal(field.GetValue(null), Convert.ToInt32(symbols[field.Name], 16));
        }
    }
}
