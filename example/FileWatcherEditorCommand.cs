// File Watcher task's editor, opened as the designer opens it: the class named by the task's
// UITypeName, initialized with the task host and the designer's services, its view shown as a dialog.
// Usage: filewatchereditor <folder>; the package is the filewatcher command's, the task watches the folder.
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;

namespace Elmelio.Dts.Example
{
    public static class FileWatcherEditorCommand
    {
        public static int Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: filewatchereditor <folder>");
                return 2;
            }
            Package package = FileWatcherCommand.CreatePackage(args[0]);
            TaskHost host = FileWatcherCommand.CreateTaskHost(package, new FileWatcherCommand.Events(Console.Out));
            FileWatcherCommand.SetProperty(host, "Path", args[0]);

            using (Form view = OpenEditor(package, host))
            {
                Console.WriteLine("Editor closed: " + view.ShowDialog());
            }
            // The properties the editor lists: the host's and the task's writable ones.
            PropertyEnumerator properties = host.Properties.GetEnumerator();
            while (properties.MoveNext())
            {
                DtsProperty property = properties.Current;
                if (!property.Set)
                    continue;
                Console.WriteLine(property.Name + " = " + property.GetValue(host));
                if (property.GetExpression(host) != null)
                    Console.WriteLine("    expression: " + property.GetExpression(host));
            }
            return 0;
        }

        /// <summary>
        /// Creates the editor named by the task's DtsTask UITypeName, initializes it with the task
        /// host and a service provider holding the designer's services for the package, and
        /// returns its view.
        /// </summary>
        public static Form OpenEditor(Package package, TaskHost host)
        {
            DtsTaskAttribute attribute = (DtsTaskAttribute)Attribute.GetCustomAttribute(host.InnerObject.GetType(), typeof(DtsTaskAttribute));
            IDtsTaskUI ui = (IDtsTaskUI)Activator.CreateInstance(Program.ResolveUIType(attribute.UITypeName));
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(IDtsConnectionService), new ConnectionService(package.Connections));
            services.AddService(typeof(IDtsVariableService), new VariableService(package.Variables));
            ui.Initialize(host, services);
            return (Form)ui.GetView();
        }
    }
}
