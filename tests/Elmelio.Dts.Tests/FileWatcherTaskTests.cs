/*
 * Each test runs the File Watcher task directly in a TaskHost on a package built by
 * FileWatcherCommand around its own temporary folder. The constructor sets the path to that folder
 * and the timeout to one minute. Validate and Execute are called on the inner task with the
 * package's connections, the host's variable dispenser and one Events recorder. Outcomes are read
 * from ExecutionValue, the output variable and the recorded errors, warnings and custom events.
 * ExecuteWhile runs a side action on another thread while Execute blocks, to write a file, cancel
 * or suspend. Further tests round-trip the settings through XML and update XML from an older
 * package.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Elmelio.Dts.Example;
using Elmelio.Dts.Tasks.FileWatcherTask;
using Microsoft.SqlServer.Dts.Runtime;
using Xunit;

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The File Watcher task hosted as FileWatcherCommand hosts it: a package with the watched
    /// folder in a variable and a FILE connection, the task in a TaskHost, properties set by name.
    /// </summary>
    public sealed class FileWatcherTaskTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "fwt-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One recorder is passed twice to Validate and Execute. Tests read its lists and set its
        /// Cancel flag.
        /// </summary>
        private readonly FileWatcherCommand.Events _events = new FileWatcherCommand.Events(null);
        private readonly Package _package;
        private readonly TaskHost _host;

        public FileWatcherTaskTests()
        {
            Directory.CreateDirectory(_folder);
            _package = FileWatcherCommand.CreatePackage(_folder);
            _host = FileWatcherCommand.CreateTaskHost(_package, _events);
            Set("Path", _folder);
            // A broken wait then ends in a timeout failure instead of hanging the run.
            Set("Timeout", "1");
        }

        public void Dispose()
        {
            // The delete is recursive, so files and subfolders the tests create go with the
            // folder.
            Directory.Delete(_folder, true);
        }

        private FileWatcherTask Task
        {
            get { return (FileWatcherTask)_host.InnerObject; }
        }

        private void Set(string name, string value)
        {
            FileWatcherCommand.SetProperty(_host, name, value);
        }

        private DTSExecResult Validate()
        {
            // Package-level variables and connections that tests add later, such as Number or
            // Flat, are visible through these arguments.
            return Task.Validate(_package.Connections, _host.VariableDispenser, _events, _events);
        }

        private DTSExecResult Execute()
        {
            return Task.Execute(_package.Connections, _host.VariableDispenser, _events, _events, null);
        }

        /// <summary>Runs Execute while the action runs on another thread after a second.</summary>
        private DTSExecResult ExecuteWhile(Action action)
        {
            // The second's delay lets Execute start waiting before the action runs. Join waits for
            // the action to finish, so the assertions see its effects.
            Thread other = new Thread(() => { Thread.Sleep(1000); action(); });
            other.Start();
            DTSExecResult result = Execute();
            other.Join();
            return result;
        }

        /// <summary>
        /// Validate must pass first. The written file's full path is then expected as
        /// ExecutionValue and in the output variable, with exactly one OnFileWatcherEvent ending in
        /// ", " plus the path, and with an OnFileFoundEvent.
        /// </summary>
        [Fact]
        public void FileWrittenWhileExecuting_IsFound_WrittenToOutputVariable_AndReportedOnceByEachEvent()
        {
            Set("Filter", "*.txt");
            Set("OutputVariableName", FileWatcherCommand.OutputVariable);
            string file = Path.Combine(_folder, "new.txt");
            Assert.Equal(DTSExecResult.Success, Validate());

            DTSExecResult result = ExecuteWhile(() => File.WriteAllText(file, "data"));

            Assert.Equal(DTSExecResult.Success, result);
            Assert.Equal(file, Task.ExecutionValue);
            Assert.Equal(file, _host.Variables[FileWatcherCommand.OutputVariable].Value);
            Assert.EndsWith(", " + file, Assert.Single(_events.CustomEvents, e => e.StartsWith("OnFileWatcherEvent: ")));
            Assert.Contains("OnFileFoundEvent: " + file, _events.CustomEvents);
            Assert.Empty(_events.Errors);
        }

        /// <summary>
        /// Each row sets one value wrong and expects Validate to fail with exactly one error
        /// containing the message. "Output" and "Timeout" choose which setting to change; the other
        /// values are path input types.
        /// </summary>
        [Theory]
        [InlineData("Direct", "", "No Path value has been specified.")]
        [InlineData("Connection", "NoSuchConnection", "does not exist in the connections collection")]
        [InlineData("Connection", "Flat", "A FILE connection type is required")]
        [InlineData("Connection", "SomeFile", "The required usage type is FolderExists")]
        [InlineData("Variable", "User::NoSuchVariable", "The Variable specified for the Path does not exist")]
        [InlineData("Variable", "User::Number", "The Variable specified for the Path has an invalid type")]
        [InlineData("Direct", "missing-folder", "The Path specified is not a valid directory")]
        [InlineData("Output", "User::NoSuchVariable", "The Variable specified for the OutputVariableName does not exist")]
        [InlineData("Output", "User::Number", "The Variable specified for the OutputVariableName has an invalid type")]
        [InlineData("Timeout", "-1", "Timeout cannot be a negative value.")]
        public void Validate_FailsWithItsMessage(string setting, string value, string message)
        {
            // Added for every row: Flat is a FLATFILE connection, SomeFile a FILE connection with
            // the FileExists usage, and Number an Int32 variable.
            _package.Connections.Add("Flat", "FLATFILE", _folder);
            _package.Connections.Add("SomeFile", "FILE", _folder).FileUsageType = DTSFileConnectionUsageType.FileExists;
            _package.Variables.Add("User", "Number", 1);

            if (setting == "Output")
                Set("OutputVariableName", value);
            else if (setting == "Timeout")
                Set("Timeout", value);
            else
            {
                Set("PathInputType", setting);
                // "missing-folder" becomes a subfolder of the temporary folder that is never
                // created.
                Set("Path", value == "missing-folder" ? Path.Combine(_folder, value) : value);
            }

            Assert.Equal(DTSExecResult.Failure, Validate());
            Assert.Contains(message, Assert.Single(_events.Errors));
        }

        [Fact]
        public void Validate_AcceptsThePathThroughAVariableOrAFolderConnection()
        {
            // FolderVariable and FolderConnection are the ones CreatePackage makes for the folder.
            Set("PathInputType", "Variable");
            Set("Path", FileWatcherCommand.FolderVariable);
            Assert.Equal(DTSExecResult.Success, Validate());
            Set("PathInputType", "Connection");
            Set("Path", FileWatcherCommand.FolderConnection);
            Assert.Equal(DTSExecResult.Success, Validate());
            Assert.Empty(_events.Errors);
        }

        /// <summary>
        /// a.log does not match *.txt, so b.txt is the only match. Execute is expected to return
        /// without waiting and to raise only OnFileFoundEvent.
        /// </summary>
        [Fact]
        public void FindExistingFiles_ReturnsAMatchingFileAtOnce()
        {
            File.WriteAllText(Path.Combine(_folder, "a.log"), "");
            File.WriteAllText(Path.Combine(_folder, "b.txt"), "");
            Set("Filter", "*.txt");
            Set("FindExistingFiles", "True");

            Assert.Equal(DTSExecResult.Success, Execute());
            Assert.Equal(Path.Combine(_folder, "b.txt"), Task.ExecutionValue);
            Assert.Equal(new[] { "OnFileFoundEvent: " + Path.Combine(_folder, "b.txt") }, _events.CustomEvents);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FindExistingFiles_SearchesSubdirectoriesOnlyWhenAsked(bool includeSubdirectories)
        {
            // The only file lies in a subfolder. Without IncludeSubdirectories nothing is found,
            // so the cancel after a second ends the run with Canceled and an empty ExecutionValue.
            string file = Path.Combine(_folder, "sub", "c.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
            Set("FindExistingFiles", "True");
            Set("IncludeSubdirectories", includeSubdirectories.ToString());

            DTSExecResult result = ExecuteWhile(() => _events.Cancel = true);

            Assert.Equal(includeSubdirectories ? DTSExecResult.Success : DTSExecResult.Canceled, result);
            Assert.Equal(includeSubdirectories ? file : "", Task.ExecutionValue);
        }

        [Fact]
        public void Cancel_StopsTheWait_WithNoFile()
        {
            Set("OutputVariableName", FileWatcherCommand.OutputVariable);

            // With no file ever written, only the Cancel flag set after a second can end the wait.
            Assert.Equal(DTSExecResult.Canceled, ExecuteWhile(() => _events.Cancel = true));
            Assert.Equal("", Task.ExecutionValue);
            Assert.Equal("", _host.Variables[FileWatcherCommand.OutputVariable].Value);
            Assert.Empty(_events.CustomEvents);
        }

        /// <summary>
        /// SuspendExecution runs on its own thread. Join(5000) allows it up to five seconds, so
        /// suspendReturned is true only if it returned while SuspendRequired was still true.
        /// Clearing the flag and cancelling then ends the run.
        /// </summary>
        [Fact]
        public void SuspendWhileWaiting_ReturnsAtOnce_AndTheWaitGoesOnAfterResume()
        {
            bool suspendReturned = false;
            DTSExecResult result = ExecuteWhile(() =>
            {
                Task.SuspendRequired = true;
                Thread suspend = new Thread(Task.SuspendExecution);
                suspend.Start();
                suspendReturned = suspend.Join(5000);
                Task.SuspendRequired = false;
                suspend.Join();
                _events.Cancel = true;
            });

            Assert.True(suspendReturned);
            Assert.Equal(DTSExecResult.Canceled, result);
        }

        [Fact]
        public void Timeout_FailsWithAnError_OrSucceedsWithAWarning()
        {
            // The timeout is in whole minutes: both tasks wait one minute side by side.
            FileWatcherCommand.Events warningEvents = new FileWatcherCommand.Events(null);
            // A second host on the same package with its own recorder and TimeoutAsWarning set.
            // Both watch the empty folder, so both reach the one-minute timeout.
            TaskHost warningHost = FileWatcherCommand.CreateTaskHost(_package, warningEvents);
            FileWatcherCommand.SetProperty(warningHost, "Path", _folder);
            FileWatcherCommand.SetProperty(warningHost, "Timeout", "1");
            FileWatcherCommand.SetProperty(warningHost, "TimeoutAsWarning", "True");
            FileWatcherTask warningTask = (FileWatcherTask)warningHost.InnerObject;

            // Starts as Canceled, so the Success assertion fails if the second Execute never
            // assigns a result.
            DTSExecResult warningResult = DTSExecResult.Canceled;
            DTSExecResult result = ExecuteWhile(() => warningResult = warningTask.Execute(_package.Connections, warningHost.VariableDispenser, warningEvents, warningEvents, null));

            Assert.Equal(DTSExecResult.Failure, result);
            Assert.Contains("timeout of 1 minutes has been exceeded", Assert.Single(_events.Errors));
            Assert.Equal(DTSExecResult.Success, warningResult);
            Assert.Contains("timeout of 1 minutes has been exceeded", Assert.Single(warningEvents.Warnings));
            Assert.Empty(warningEvents.Errors);
            Assert.Equal("", warningTask.ExecutionValue);
        }

        /// <summary>
        /// Every setting is given a non-default value. Path is expected in the XML as the
        /// connection's ID and loaded back as its name, and saving the loaded task must give
        /// identical XML.
        /// </summary>
        [Fact]
        public void SaveToXml_LoadFromXml_RoundTripsEveryProperty()
        {
            Set("PathInputType", "Connection");
            Set("Path", FileWatcherCommand.FolderConnection);
            Set("Filter", "*.csv");
            Set("OutputVariableName", FileWatcherCommand.OutputVariable);
            Set("Timeout", "5");
            Set("IncludeSubdirectories", "True");
            Set("FindExistingFiles", "True");
            Set("TimeoutAsWarning", "True");

            XmlDocument saved = FileWatcherCommand.SaveToXml(Task);
            FileWatcherTask loaded = FileWatcherCommand.LoadFromXml(saved, _package, _events);

            Assert.Equal(_package.Connections[FileWatcherCommand.FolderConnection].ID, saved.DocumentElement.GetAttribute("Path"));
            Assert.Equal(FileWatcherCommand.FolderConnection, loaded.Path);
            Assert.Equal(saved.OuterXml, FileWatcherCommand.SaveToXml(loaded).OuterXml);
        }

        [Fact]
        public void Update_AddsTheSettingsAnOlderPackageLacks_AsFalse()
        {
            // This XML has none of the three newer attributes.
            string xml = "<FileWatcherTask PathInputType=\"2\" Path=\"" + _folder + "\" Filter=\"*.*\" OutputVariableName=\"\" Timeout=\"0\" />";
            // Setting them to True first proves that loading the updated XML sets them to false,
            // instead of keeping their old values.
            Set("IncludeSubdirectories", "True");
            Set("FindExistingFiles", "True");
            Set("TimeoutAsWarning", "True");

            // CanUpdate is asked with the task's own assembly-qualified type name.
            Assert.True(Task.CanUpdate(typeof(FileWatcherTask).AssemblyQualifiedName));
            Task.Update(ref xml);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Task.LoadFromXML(doc.DocumentElement, _events);

            Assert.False(Task.IncludeSubdirectories || Task.FindExistingFiles || Task.TimeoutAsWarning);
        }
    }
}
