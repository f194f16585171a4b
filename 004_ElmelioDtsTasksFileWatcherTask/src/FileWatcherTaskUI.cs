using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;

namespace Elmelio.Dts.Tasks.FileWatcherTask
{
    /// <summary>
    /// The task's editor, named by UITypeName on FileWatcherTask. The designer calls Initialize
    /// with the task's host and its services, then shows GetView().
    /// </summary>
    public sealed class FileWatcherTaskUI : IDtsTaskUI
    {
        private TaskHost _taskHost;
        private IServiceProvider _serviceProvider;

        public void Initialize(TaskHost taskHost, IServiceProvider serviceProvider)
        {
            _taskHost = taskHost;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// A new editor form on the task, with the designer's connection and variable services
        /// (null where the provider has none).
        /// </summary>
        public ContainerControl GetView()
        {
            return new FileWatcherTaskUIForm(_taskHost,
                _serviceProvider.GetService(typeof(IDtsConnectionService)) as IDtsConnectionService,
                _serviceProvider.GetService(typeof(IDtsVariableService)) as IDtsVariableService);
        }

        /// <summary>
        /// A new task keeps the defaults its constructor sets; nothing to ask.
        /// </summary>
        public void New(IWin32Window parentWindow)
        {
        }

        /// <summary>
        /// The task holds nothing outside itself to remove.
        /// </summary>
        public void Delete(IWin32Window parentWindow)
        {
        }
    }
}
