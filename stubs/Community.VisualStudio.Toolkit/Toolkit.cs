// Stand-in for the Community.VisualStudio.Toolkit package and the Visual Studio host behind it:
// the members Console Runner calls, the host's load, select and click, and message boxes as console lines.
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;

namespace Community.VisualStudio.Toolkit
{
    public abstract class ToolkitPackage
    {
        private readonly OleMenuCommandService commands = new OleMenuCommandService(new ServiceContainer());

        protected virtual Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress) => Task.CompletedTask;

        protected async Task RegisterCommandsAsync()
        {
            foreach (var type in GetType().Assembly.GetTypes())
                if (type.GetCustomAttribute<CommandAttribute>() is CommandAttribute attribute)
                    await ((BaseCommand)Activator.CreateInstance(type)).InitializeAsync(commands, new CommandID(GetType().GUID, attribute.Id));
        }

        public Task LoadAsync() => InitializeAsync(CancellationToken.None, null);

        public bool Click(Guid commandSet, int id) => commands.GlobalInvoke(new CommandID(commandSet, id), null);
    }

    public sealed class CommandAttribute : Attribute
    {
        public CommandAttribute(int id) => Id = id;

        public int Id { get; }
    }

    public abstract class BaseCommand
    {
        public OleMenuCommand Command { get; private set; }

        internal async Task InitializeAsync(OleMenuCommandService commands, CommandID id)
        {
            // Here ExecuteAsync is waited on, so Click returns only after the command has
            // finished; the toolkit instead starts it on the package's JoinableTaskFactory and
            // does not wait.
            Command = new OleMenuCommand((sender, e) => ExecuteAsync((OleMenuCmdEventArgs)e).GetAwaiter().GetResult(), id);
            commands.AddCommand(Command);
            await InitializeCompletedAsync();
        }

        protected virtual Task InitializeCompletedAsync() => Task.CompletedTask;

        protected abstract Task ExecuteAsync(OleMenuCmdEventArgs e);
    }

    public abstract class BaseCommand<T> : BaseCommand
    {
    }

    public sealed class SolutionItem
    {
        public string FullPath { get; set; }
    }

    public sealed class Solutions
    {
        public SolutionItem ActiveItem { get; set; }

        /// <summary>
        /// Returns whatever ActiveItem was last set, or null if it was never set, rather than the
        /// item selected in Solution Explorer.
        /// </summary>
        public Task<SolutionItem> GetActiveItemAsync() => Task.FromResult(ActiveItem);
    }

    public sealed class MessageBox
    {
        public Task ShowWarningAsync(string title, string message) => Task.Run(() => Console.WriteLine($"Warning: {title}: {message}"));

        public Task ShowErrorAsync(string title, string message) => Task.Run(() => Console.WriteLine($"Error: {title}: {message}"));
    }

    public static class VS
    {
        public static Solutions Solutions { get; } = new Solutions();

        public static MessageBox MessageBox { get; } = new MessageBox();
    }
}
