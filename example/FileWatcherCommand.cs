// File Watcher task, hosted as the package engine does: a package holding the task in a TaskHost,
// InitializeTask, properties set by name, Validate, Execute, then SaveToXML / LoadFromXML.
// Usage: filewatcher <folder> [Name=Value ...], where Name is a task property: PathInputType (Direct,
// Variable or Connection), Filter, FindExistingFiles, IncludeSubdirectories, Timeout (minutes),
// TimeoutAsWarning, OutputVariableName (e.g. User::FoundFile).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Elmelio.Dts.Tasks.FileWatcherTask;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Example
{
    public static class FileWatcherCommand
    {
        /// <summary>String variable of the package holding the folder (for PathInputType=Variable).</summary>
        public const string FolderVariable = "User::WatchFolder";
        /// <summary>String variable of the package for the found file (OutputVariableName=User::FoundFile).</summary>
        public const string OutputVariable = "User::FoundFile";
        /// <summary>FILE connection (usage FolderExists) of the package to the folder (for PathInputType=Connection).</summary>
        public const string FolderConnection = "WatchFolder";

        private const string Usage = "Usage: filewatcher <folder> [PathInputType=Direct|Variable|Connection] [Filter=*.txt] [FindExistingFiles=True] [IncludeSubdirectories=True] [Timeout=<minutes>] [TimeoutAsWarning=True] [OutputVariableName=" + OutputVariable + "]";

        public static int Run(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                if (eq <= 0 || typeof(FileWatcherTask).GetProperty(args[i].Substring(0, eq)) == null)
                    args = new string[0];
                else
                    settings[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
            }
            if (args.Length == 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            Events events = new Events(Console.Out);
            Package package = CreatePackage(args[0]);
            TaskHost host = CreateTaskHost(package, events);

            // PathInputType goes first: the task reads Path according to it.
            string inputType;
            settings.TryGetValue("PathInputType", out inputType);
            SetProperty(host, "PathInputType", inputType ?? "Direct");
            SetProperty(host, "Path", inputType == "Variable" ? FolderVariable : inputType == "Connection" ? FolderConnection : args[0]);
            foreach (KeyValuePair<string, string> setting in settings)
                SetProperty(host, setting.Key, setting.Value);

            FileWatcherTask task = (FileWatcherTask)host.InnerObject;
            Console.WriteLine("Saved task, loaded into a fresh task and saved again:");
            Console.WriteLine(SaveToXml(LoadFromXml(SaveToXml(task), package, events)).OuterXml);

            DTSExecResult result = task.Validate(package.Connections, host.VariableDispenser, events, events);
            Console.WriteLine("Validate: " + result);
            if (result != DTSExecResult.Success)
                return 1;

            Console.WriteLine("Waiting for a file (Ctrl+C cancels)...");
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; events.Cancel = true; };
            result = task.Execute(package.Connections, host.VariableDispenser, events, events, null);
            Console.WriteLine("Execute: " + result);
            Console.WriteLine("ExecutionValue: " + task.ExecutionValue);
            if (host.VariableDispenser.Contains(task.OutputVariableName))
                Console.WriteLine(task.OutputVariableName + ": " + host.Variables[task.OutputVariableName].Value);
            return result == DTSExecResult.Success ? 0 : 1;
        }

        /// <summary>
        /// A package with the folder in the String variable FolderVariable and the FILE connection
        /// FolderConnection (usage FolderExists), and the empty String variable OutputVariable.
        /// </summary>
        public static Package CreatePackage(string folder)
        {
            Package package = new Package();
            package.Connections.Add(FolderConnection, "FILE", folder).FileUsageType = DTSFileConnectionUsageType.FolderExists;
            package.Variables.Add("User", "WatchFolder", folder);
            package.Variables.Add("User", "FoundFile", "");
            return package;
        }

        /// <summary>Adds a new File Watcher task to the package and initializes it, as the engine does.</summary>
        public static TaskHost CreateTaskHost(Package package, Events events)
        {
            TaskHost host = new TaskHost(package, new FileWatcherTask());
            ((Task)host.InnerObject).InitializeTask(package.Connections, host.VariableDispenser, events, events, new EventInfos(), new LogEntryInfos(), new ObjectReferenceTracker());
            return host;
        }

        /// <summary>Sets a task property by name through the task host, converting the text to the property's type.</summary>
        public static void SetProperty(TaskHost host, string name, string value)
        {
            Type type = host.InnerObject.GetType().GetProperty(name).PropertyType;
            host.Properties[name].SetValue(host, TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value));
        }

        public static XmlDocument SaveToXml(FileWatcherTask task)
        {
            XmlDocument doc = new XmlDocument();
            task.SaveToXML(doc, null);
            return doc;
        }

        /// <summary>Loads saved task XML into a fresh task of the package, as the engine does when it opens a package.</summary>
        public static FileWatcherTask LoadFromXml(XmlDocument doc, Package package, Events events)
        {
            FileWatcherTask task = (FileWatcherTask)CreateTaskHost(package, events).InnerObject;
            task.LoadFromXML(doc.DocumentElement, events);
            return task;
        }

        /// <summary>
        /// The host's side of the task's events: keeps the errors, warnings and custom events fired
        /// (custom events as "name: arg1, arg2"), writes each to the log if one is given, and
        /// answers FireQueryCancel with Cancel.
        /// </summary>
        public sealed class Events : IDTSComponentEvents, IDTSInfoEvents, IDTSLogging
        {
            private readonly TextWriter _log;
            public readonly List<string> Errors = new List<string>();
            public readonly List<string> Warnings = new List<string>();
            public readonly List<string> CustomEvents = new List<string>();
            public volatile bool Cancel;

            public Events(TextWriter log)
            {
                _log = log;
            }

            public void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext)
            {
                Record(Errors, "Error", description);
            }

            public void FireWarning(int warningCode, string subComponent, string description, string helpFile, int helpContext)
            {
                Record(Warnings, "Warning", description);
            }

            public void FireCustomEvent(string eventName, string eventText, ref object[] arguments, string subComponent, ref bool fireAgain)
            {
                Record(CustomEvents, "Event", eventName + ": " + string.Join(", ", arguments));
            }

            public bool FireQueryCancel()
            {
                return Cancel;
            }

            private void Record(List<string> list, string kind, string text)
            {
                lock (this)
                {
                    list.Add(text);
                    if (_log != null)
                        _log.WriteLine(kind + ": " + text);
                }
            }
        }
    }
}
