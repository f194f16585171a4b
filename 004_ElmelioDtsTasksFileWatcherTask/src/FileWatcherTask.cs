/*
 * Implements an SSIS task that waits until a file matching a filter appears in a folder and can be
 * opened exclusively. The folder comes directly, from a String variable, or from a FILE connection
 * manager; Validate checks each source and Execute resolves it through GetPath. Execute either
 * finds an existing match or enables a FileSystemWatcher whose callback records the first usable
 * path in _fullPath. A 500 ms polling loop then opens that path, writes the output variable and
 * raises OnFileFoundEvent, while also honouring cancel, the timeout and suspend requests. Settings
 * round-trip as attributes of one XML element.
 */
using System;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Design;
using System.Reflection;
using System.Xml;
using System.IO;
using Elmelio.Dts.Design.PropertyGridUtils;
using Elmelio.Dts.Runtime;
using System.ComponentModel;

namespace Elmelio.Dts.Tasks.FileWatcherTask
{
    /// <summary>
    /// Registers the task with the designer: display text, the embedded icon resource and the
    /// assembly-qualified type name of its editor UI.
    /// </summary>
    [DtsTask(
      DisplayName = "File Watcher Task",
      Description = "File Watcher Task",
      IconResource = "Elmelio.Dts.Tasks.FileWatcherTask.FileWatcherTask.ico",
      UITypeName = "Elmelio.Dts.Tasks.FileWatcherTask.FileWatcherTaskUI," +
      "Elmelio.Dts.Tasks.FileWatcherTask," +
      "Version=1.2.0.0," +
      "Culture=Neutral," + 
      "PublicKeyToken=b2ab4a111192992b",
      TaskContact = "File Watcher Task; Elmelio Ltd; Copyright © 2004-2007 Elmelio Ltd; http://www.elmelio.example")]
    public sealed class FileWatcherTask : Microsoft.SqlServer.Dts.Runtime.Task,
        IDTSComponentPersist, IDTSBreakpointSite, IDTSSuspend
    {
        /// <summary>
        /// Returned by Version, so the runtime can compare it with the version stored in a package.
        /// </summary>
        private const int TaskVersion = 3;

        //persistance naming
        private const string XmlProperty_PathInputType = "PathInputType";
        private const string XmlProperty_Path = "Path";
        private const string XmlProperty_Filter = "Filter";
        private const string XmlProperty_OutputVariableName = "OutputVariableName";
        private const string XmlProperty_Timeout = "Timeout"; //in mins
        /// <summary>
        /// This and the next two attributes may be absent from stored XML; Update adds them and
        /// LoadFromXML tolerates their absence.
        /// </summary>
        private const string XmlProperty_IncludeSubdirectories = "IncludeSubdirectories";
        private const string XmlProperty_FindExistingFiles = "FindExistingFiles"; 
        private const string XmlProperty_TimeoutAsWarning = "TimeoutAsWarning";

        /// <summary>
        /// Set while Execute is not actively running (idle or paused), reset while it runs;
        /// SuspendExecution waits on it to know the task has stopped.
        /// </summary>
        private System.Threading.ManualResetEvent suspended;
        /// <summary>
        /// Reset when a suspend is requested and set again on resume; Execute blocks on it in
        /// CheckAndSuspend.
        /// </summary>
        private System.Threading.ManualResetEvent canExecute;
        private FileSystemWatcher fileSystemWatcher;

        private EventInfos _eventInfos;
        /// <summary>
        /// Looked up once in InitializeTask so the watcher callback and Execute can raise these
        /// custom events by name.
        /// </summary>
        private Microsoft.SqlServer.Dts.Runtime.EventInfo onFileWatcherEvent;
        private Microsoft.SqlServer.Dts.Runtime.EventInfo onFileFoundEvent;

        /// <summary>
        /// Kept from AcceptBreakpointManager; the target with ID 1 is registered through it.
        /// </summary>
        private BreakpointManager bpm;

        private Connections _connections;

        private string _path = "";
        private InputType _pathInputType;
        private string _filter;
        private string _outputVariableName;
        private int _timeout;

        private bool _includeSubdirectories = false;
        private bool _findExistingFiles = false;
        private bool _timeoutAsWarning = false;

        /// <summary>
        /// Held as an int rather than a bool so Interlocked.Exchange can update it atomically
        /// across threads; nonzero means true.
        /// </summary>
        private int _suspendRequired;
        private int _debugMode;
        /// <summary>
        /// Zero while the running execution has not yet raised OnFileWatcherEvent; set by the
        /// first usable watcher event, and when Execute returns.
        /// </summary>
        private int _watcherEventRaised = 1;

        //state
        private bool _fileReady;
        /// <summary>
        /// Kept so the watcher callback, which runs on a thread outside the Execute call, can raise
        /// events through the current execution's event sink.
        /// </summary>
        private IDTSComponentEvents _taskComponentEvents;
        /// <summary>
        /// Shared between the watcher callback and the polling loop; a nonempty value means a
        /// candidate file awaits the exclusive-open test.
        /// </summary>
        private string _fullPath = "";

        public FileWatcherTask()
        {
            // Both events start signalled: the task is not running and no suspend is pending.
            this.suspended = new System.Threading.ManualResetEvent(true);
            this.canExecute = new System.Threading.ManualResetEvent(true);
            _path = "";
            // Default filter matches every file name.
            _filter = "*.*";
            _fullPath = "";
            _pathInputType = InputType.Direct;
        }

        #region properties

        [Category("Task Settings")]
        [Description("Indicates whether subdirectories within the specified path should be monitored.")]
        public bool IncludeSubdirectories
        {
            get{ return _includeSubdirectories; }
            set{ _includeSubdirectories = value;}
        }

        [Category("Task Settings")]
        [Description("Path input type.")]
        public InputType PathInputType
        {
            get { return _pathInputType; }
            set { _pathInputType = value; }
        }

        /// <summary>
        /// The stored value depends on PathInputType at the moment of assignment, so PathInputType
        /// must be set first. In Connection mode the name given is stored as a connection ID and
        /// translated back to a name on read; otherwise the raw text is kept.
        /// </summary>
        [Category("Task Settings")]
        [Description("Path to watch for files")]
        public string Path
        {
            set         
            {
                if (_pathInputType == InputType.Connection)
                {
                    _path = GetConnectionID(_connections, value);
                }
                else
                {
                    _path = value;
                }
            }
            get
            {
                if (_pathInputType == InputType.Connection)
                {
                    return GetConnectionName(_connections, _path);
                }
                else
                {
                    return _path;
                }
            }
        }

        [Category("Task Settings")]
        [Description("Filter to use when watching for files that change.")]
        public string Filter
        {
            get{ return _filter; }
            set{_filter = value;}
        }

        /// <summary>
        /// Whole minutes. Zero disables the timeout so Execute waits until a file is found or the
        /// run is cancelled; Validate rejects negative values.
        /// </summary>
        [Category("Task Settings")]
        [Description("Number of minutes to wait before the task timeout elapses")]
        public int Timeout
        {
            set { _timeout = value; }
            get { return _timeout; }
        }


        /// <summary>
        /// The editor lets the designer pick a variable; Validate requires it to be a String
        /// variable when a name is given.
        /// </summary>
        [
        Category("Task Settings"),
        Description("Output variable name."),
        Editor(typeof(DtsInputTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        InputTypeAttribute(InputTypeOption.Variable)
        ]
        public string OutputVariableName
        {
            get { return _outputVariableName; }
            set { _outputVariableName = value; }
        }

        [Category("Task Settings")]
        [Description("Indicates whether to check for existing files.")]
        public bool FindExistingFiles
        {
            get { return _findExistingFiles; }
            set { _findExistingFiles = value; }
        }

        [Category("Task Settings")]
        [Description("Indicates whether to raise a warning as opposed to an error on timeout.")]
        public bool TimeoutAsWarning
        {
            get { return _timeoutAsWarning; }
            set { _timeoutAsWarning = value; }
        }

        #endregion properties

        /// <summary>
        /// Accepts any creation name beginning with this task's namespace-qualified prefix.
        /// </summary>
        public override bool CanUpdate(string CreationName)
        {
            if (CreationName.StartsWith("Elmelio.Dts.Tasks.FileWatcherTask")) { return true; }
            return false;     
        }
                /// <summary>
        /// Applies back compatibility
        /// settings to old packages
        /// </summary>
        public override void Update(ref string ObjectXml)
        {
            //load the package node into an xml doc
            XmlDocument oldTask = new XmlDocument();
            oldTask.LoadXml(ObjectXml);
            // Each of the three optional attributes missing from the stored element is added as
            // false, matching the field defaults, so the upgraded XML carries every setting.
            if (oldTask.DocumentElement.Attributes.GetNamedItem(XmlProperty_IncludeSubdirectories) == null)
            {
                Elmelio.Dts.Runtime.XMLPersistanceHelper.AddXmlAttribute(oldTask.DocumentElement, XmlProperty_IncludeSubdirectories, false );
            }
            if (oldTask.DocumentElement.Attributes.GetNamedItem(XmlProperty_FindExistingFiles) == null)
            {
                Elmelio.Dts.Runtime.XMLPersistanceHelper.AddXmlAttribute(oldTask.DocumentElement, XmlProperty_FindExistingFiles, false);
            }
            if (oldTask.DocumentElement.Attributes.GetNamedItem(XmlProperty_TimeoutAsWarning) == null)
            {
                Elmelio.Dts.Runtime.XMLPersistanceHelper.AddXmlAttribute(oldTask.DocumentElement, XmlProperty_TimeoutAsWarning, false);
            }

            ObjectXml = oldTask.InnerXml;
            
        }
        public override int Version
        {
            get { return TaskVersion; }
        }

        /// <summary>
        /// Registers the two custom events and creates the watcher disabled; Execute later supplies
        /// the path and filter and turns it on.
        /// </summary>
        public override void InitializeTask(Connections connections, VariableDispenser variables, IDTSInfoEvents events, IDTSLogging log, EventInfos eventInfos, LogEntryInfos logEntryInfos, ObjectReferenceTracker refTracker)
        {
 
            this._eventInfos = eventInfos;
            this._connections = connections;

            TypeCode[] onFileWatcherEventTypeCodes;
            string[] onFileWatcherEventParameterNames, onFileWatcherEventParameterDescriptions;
            TypeCode[] onFileFoundEventTypeCodes;
            string[] onFileFoundEventParameterNames, onFileFoundEventParameterDescriptions;


            // The type, name and description arrays are parallel: index 0 is the change type,
            // passed as an int, and index 1 is the full path, matching the arguments built in the
            // watcher callback.
            onFileWatcherEventTypeCodes = new TypeCode[2] { TypeCode.Int32, TypeCode.String };
            onFileWatcherEventParameterNames = new string[2] { "WatcherChangeTypes", "FullPath" };
            onFileWatcherEventParameterDescriptions = new string[2] { "The type of change detected. See WatcherChangeTypes Enumeration value for the .Net framework FileSystemWatcher class.", "The complete path of the file that triggered the event." };

            _eventInfos.Add("OnFileWatcherEvent", "Fires when the FileWatcher detects the created or changed event for the first time.", true, onFileWatcherEventParameterNames, onFileWatcherEventTypeCodes, onFileWatcherEventParameterDescriptions);
            onFileWatcherEvent = _eventInfos["OnFileWatcherEvent"];

            onFileFoundEventTypeCodes = new TypeCode[1] { TypeCode.String };
            onFileFoundEventParameterNames = new string[1] { "FullPath" };
            onFileFoundEventParameterDescriptions = new string[1] { "The complete path of the file found and available for use."  };

            _eventInfos.Add("OnFileFoundEvent", "Fires when a file has been found and is available. Execute will now complete.", true, onFileFoundEventParameterNames, onFileFoundEventTypeCodes, onFileFoundEventParameterDescriptions);
            onFileFoundEvent = _eventInfos["OnFileFoundEvent"];

            fileSystemWatcher = new FileSystemWatcher();
            fileSystemWatcher.EnableRaisingEvents = false;
            // Watches file-name, size, last-write and creation-time changes, so both a new file
            // and ongoing writes to it raise events.
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
            // Changed and Created share one handler; the handler ignores events whose path is not
            // an existing file.
            fileSystemWatcher.Changed += new FileSystemEventHandler(fileSystemWatcher_OnCreatedOrChanged);
            fileSystemWatcher.Created += new FileSystemEventHandler(fileSystemWatcher_OnCreatedOrChanged);
        }

        public override DTSExecResult Validate(Connections connections, VariableDispenser variables, IDTSComponentEvents componentEvents, IDTSLogging log)
        {
            try
            {
                // An empty _path fails whatever the input type, before any connection or variable
                // lookup.
                if (_path == null || _path.Length == 0)
                {
                    componentEvents.FireError(0, _taskClassName, "No Path value has been specified.", "", 0);
                    return DTSExecResult.Failure;
                }

                //validate input
                string validatedPath = null;

                switch (_pathInputType)
                {
                    case InputType.Connection:

                        // In Connection mode _path holds a connection ID, which is what the
                        // Connections collection is checked against.
                        if (! connections.Contains(_path))
                        {
                            componentEvents.FireError(0, _taskClassName, "The ConnectionManager specified for the Path does not exist in the connections collection.", "", 0);
                            return DTSExecResult.Failure;
                        }

                        if (connections[_path].CreationName != "FILE")
                        {
                            componentEvents.FireError(0, _taskClassName, "The ConnectionManager specified for the Path is an invalid type. A FILE connection type is required.", "", 0);
                            return DTSExecResult.Failure;
                        }

                        // Reads the connection manager's FileUsageType property; only a
                        // folder-type FILE connection is accepted.
                        if ((DTSFileConnectionUsageType)connections[_path].Properties["FileUsageType"].GetValue(connections[_path]) != DTSFileConnectionUsageType.FolderExists)
                        {
                            componentEvents.FireError(0, _taskClassName, "The ConnectionManager specified for the Path has an invalid UsageType. The required usage type is FolderExists.", "", 0);
                            return DTSExecResult.Failure;
                        }

                        // Resolves the connection to its folder string with no transaction; a
                        // non-string result becomes null and then fails the directory check below.
                        validatedPath = connections[_path].AcquireConnection(null) as string;
                        break;


                    case InputType.Direct:
                        validatedPath = _path;
                        break;

                    case InputType.Variable:
                    {
                        if (!variables.Contains(_path))
                        {
                            componentEvents.FireError(0, _taskClassName, "The Variable specified for the Path does not exist in the variables collection.", "", 0);
                            return DTSExecResult.Failure;
                        }
                        Variables vars = null;
                        // The variable is locked for reading and unlocked on both the failure and
                        // success paths.
                        variables.LockOneForRead(_path, ref vars);
                        Variable v = vars[0];

                        if (v.DataType != TypeCode.String)
                        {
                            vars.Unlock();
                            componentEvents.FireError(0, _taskClassName, "The Variable specified for the Path has an invalid type. The variable is required to have a type of String.", "", 0);
                            return DTSExecResult.Failure;
                        }
                        validatedPath = v.Value.ToString();
                        vars.Unlock();
                        break;
                    }
                    // Any other input type leaves validatedPath null, which fails the directory
                    // check and is reported as "Null".
                    default:
                        break;
                }

                //validate path exists
                if (!System.IO.Directory.Exists(validatedPath))
                {
                    if (validatedPath == null) validatedPath = "Null";
                    componentEvents.FireError(0, _taskClassName, "The Path specified is not a valid directory. Please check directory exists and has appropriate security permissions (" + validatedPath + ").", "", 0);
                    return DTSExecResult.Failure;
                }


                //validate output variable name
                if (_outputVariableName != null && _outputVariableName.Length > 0)
                {
                    if (variables.Contains(_outputVariableName))
                    {
                        Variables vars = null;
                        variables.LockOneForRead(_outputVariableName, ref vars);
                        Variable v = vars[0];

                        if (v.DataType != TypeCode.String)
                        {
                            vars.Unlock();
                            componentEvents.FireError(0, _taskClassName, "The Variable specified for the OutputVariableName has an invalid type. The variable is required to have a type of String.", "", 0);
                            return DTSExecResult.Failure;
                        }
                        vars.Unlock();
                    }
                    else
                    {
                        componentEvents.FireError(0, _taskClassName, "The Variable specified for the OutputVariableName does not exist in the variables collection.", "", 0);
                        return DTSExecResult.Failure;
                    }
                }

                //validate the timeout
                if (_timeout < 0)
                {
                    componentEvents.FireError(0, _taskClassName, "Timeout cannot be a negative value.", "", 0);
                    return DTSExecResult.Failure;
                }

                return DTSExecResult.Success;
            }
            catch (Exception ex)
            {
                componentEvents.FireError(0, _taskClassName, string.Format("An unexpected error was raised during Validate.\r\n{0}", ex), "", 0);
                return DTSExecResult.Failure;
            }
        }

        public override DTSExecResult Execute(Connections connections, VariableDispenser variableDispenser, IDTSComponentEvents componentEvents, IDTSLogging log, object txn)
        {

            // This clock does not follow wall-clock changes. For example, with a timeout of 5, the
            // task gives up on the first poll after 5 minutes have elapsed.
            System.Diagnostics.Stopwatch start = System.Diagnostics.Stopwatch.StartNew();

            // Resets per-run state; setting _watcherEventRaised to zero re-arms the watcher
            // callback for this execution.
            _fileReady = false;
            _fullPath = "";
            _watcherEventRaised = 0;
            _taskComponentEvents = componentEvents;
            try
            {
 
                // Throws for a missing variable or connection; the outer catch turns that into
                // Failure.
                string path = GetPath(_pathInputType, _path, connections, variableDispenser, txn);

                // Marks the task as running so a concurrent SuspendExecution waits for the next
                // checkpoint.
                ChangeEvent(suspended, false);

                // An existing match takes the place of a watcher event, so OnFileWatcherEvent is
                // not raised on this path.
                if (_findExistingFiles)
                {
                    string existingFile = FindExistingFile(path);
                    if (existingFile != null)
                    {
                        _fullPath = existingFile;
                    }
                }

                // The watcher is enabled only when no existing file was found; its callback later
                // fills _fullPath.
                if (_fullPath.Length == 0)
                {
                    fileSystemWatcher.Path = path;
                    fileSystemWatcher.Filter = _filter;
                    fileSystemWatcher.IncludeSubdirectories = _includeSubdirectories;
                    fileSystemWatcher.EnableRaisingEvents = true;
                }

                CheckAndSuspend();

                while (! _fileReady)
                {
                    // Nothing is tried until the callback or the existing-file scan has supplied a
                    // path.
                    if (_fullPath.Length > 0)
                    {
                        try
                        {
                            // FileShare.None makes the open fail with an IOException while another
                            // process still holds the file, so the file counts as ready only once
                            // its writer has let go; the stream is closed straight away.
                            FileStream f = File.Open(_fullPath, FileMode.Open, FileAccess.Read, FileShare.None); 
                            f.Close();
                            
                            _fileReady = true;

                            // The output variable is written only when a name is set and the
                            // variable exists, under a write lock released straight after.
                            if ((_outputVariableName != "") && variableDispenser.Contains(_outputVariableName))
                            {
                                Variables vars=null;
                                variableDispenser.LockOneForWrite(_outputVariableName, ref vars);
                                vars[0].Value = _fullPath;
                                vars.Unlock();
                            }
                            bool fireAgain = false;
                            object[] onFileFoundEventArgs = new object[1] {_fullPath};
                            _taskComponentEvents.FireCustomEvent(
                                onFileFoundEvent.Name,
                                onFileFoundEvent.Description,
                               ref onFileFoundEventArgs, _taskClassName, ref fireAgain);
                        }
                        catch (IOException)
                        {
                            //file is not available yet - wait
                        }
                    }
                    // Leaves before the cancel and timeout checks, so a found file wins even on
                    // the pass where the timeout would also have expired.
                    if (_fileReady) break;

         


                    // A cancel clears _fullPath so ExecutionValue does not report a file for a
                    // cancelled run.
                    if (componentEvents.FireQueryCancel())
                    {
                        _fullPath = "";
                        return DTSExecResult.Canceled;
                    }

                    // For example, with a timeout of 2 and no file, the first poll after two
                    // minutes returns Success with a warning when TimeoutAsWarning is set, and
                    // Failure with an error otherwise.
                    if (_timeout > 0)
                    {
                        if (start.Elapsed > TimeSpan.FromMinutes(_timeout))
                        {
                            _fullPath = "";
                            if (_timeoutAsWarning)
                            {
                                componentEvents.FireWarning(1, _taskClassName, string.Format("The {0} Task timeout of {1} minutes has been exceeded for this instance without a file being detected.", _taskClassName, _timeout), "", 0);
                                return DTSExecResult.Success;
                            }
                            else
                            {
                                componentEvents.FireError(1, _taskClassName, string.Format("The {0} Task timeout of {1} minutes has been exceeded for this instance without a file being detected.", _taskClassName, _timeout), "", 0);
                                return DTSExecResult.Failure;
                            }
                        }
                    }
                    // A suspend request is honoured on every pass, not only before the wait.
                    CheckAndSuspend();
                    // The poll interval; both the exclusive-open retry and the cancel and timeout
                    // checks run at most twice a second.
                    System.Threading.Thread.Sleep(500);
                }

                return DTSExecResult.Success;
            }
            catch (Exception ex)
            {
                // Errors other than the caught IOException, such as a lookup failure, end the run
                // as Failure with an empty ExecutionValue.
                componentEvents.FireError(1, _taskClassName, "Fatal error during Task Execute. " + ex.Message, null, 0);
                _fullPath = "";
                return DTSExecResult.Failure;
            }
            finally
            {
                // After Execute returns the watcher is off and its callback raises nothing.
                fileSystemWatcher.EnableRaisingEvents = false;
                // Blocks any callback still in flight from raising OnFileWatcherEvent or
                // overwriting _fullPath after this run has finished.
                System.Threading.Interlocked.Exchange(ref _watcherEventRaised, 1);
                // Signals the task as idle so a waiting SuspendExecution returns.
                ChangeEvent(suspended, true);
            }
        }

        /// <summary>
        /// Holds the found file's full path after success; cancel, timeout and error paths clear it
        /// to empty.
        /// </summary>
        public override object ExecutionValue
        {
            get
            {
                return _fullPath;
            }
        }

        //IPersistance
        public void SaveToXML(XmlDocument doc, IDTSInfoEvents infoEvents)
        {

            // The element is named after the class name held in _taskClassName, which LoadFromXML
            // checks on reading.
            XmlElement taskElement = XMLPersistanceHelper.CreateXmlTaskElement(doc, _taskClassName);


            // The input type is stored as its integer value, and _path as the raw stored value,
            // which is a connection ID in Connection mode.
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_PathInputType, Convert.ToInt32(_pathInputType));
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_Path, _path);
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_Filter, _filter);
            
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_OutputVariableName, _outputVariableName);
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_Timeout, _timeout);
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_IncludeSubdirectories, _includeSubdirectories);
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_FindExistingFiles, _findExistingFiles);
            XMLPersistanceHelper.AddXmlAttribute(taskElement, XmlProperty_TimeoutAsWarning, _timeoutAsWarning);

        }

        public void LoadFromXML(XmlElement node, IDTSInfoEvents infoEvents)
        {
            // The node's name is checked against this task's class name before any attribute is
            // read.
            XMLPersistanceHelper.ValidateTaskNodeName(node, _taskClassName);

            // These five attributes must be present. GetNamedItem returns null for a missing one,
            // and the read then throws.
            _pathInputType = (InputType)Convert.ToInt32(node.Attributes.GetNamedItem(XmlProperty_PathInputType).Value);
            _path = node.Attributes.GetNamedItem(XmlProperty_Path).Value;
            _filter = node.Attributes.GetNamedItem(XmlProperty_Filter).Value;

            _outputVariableName = node.Attributes.GetNamedItem(XmlProperty_OutputVariableName).Value;
            _timeout = Convert.ToInt32(node.Attributes.GetNamedItem(XmlProperty_Timeout).Value);
            // Absent optional attributes leave the field at its current value.
            if (node.Attributes.GetNamedItem(XmlProperty_IncludeSubdirectories) != null)
            {
                _includeSubdirectories = Convert.ToBoolean(node.Attributes.GetNamedItem(XmlProperty_IncludeSubdirectories).Value);
            }
            if (node.Attributes.GetNamedItem(XmlProperty_FindExistingFiles) != null)
            {
                _findExistingFiles = Convert.ToBoolean(node.Attributes.GetNamedItem(XmlProperty_FindExistingFiles).Value);
            }
            if (node.Attributes.GetNamedItem(XmlProperty_TimeoutAsWarning) != null)
            {
                _timeoutAsWarning = Convert.ToBoolean(node.Attributes.GetNamedItem(XmlProperty_TimeoutAsWarning).Value);
            }
        }

        #region IDTSBreakpointSite Members

        /// <summary>
        /// Registers breakpoint target 1 with the runtime's breakpoint manager.
        /// </summary>
        public void AcceptBreakpointManager(BreakpointManager breakpointManager)
        {
           
            //setup breakpoints
            this.bpm = breakpointManager;
            bpm.CreateBreakpointTarget(1, "Break when the container receives the OnFileWatcherEvent event.");

        }

        public bool DebugMode
        {
            get
            {
                return _debugMode != 0;
            }
            set
            {
                // Written atomically so the flag set by the runtime is seen by the executing
                // thread.
                System.Threading.Interlocked.Exchange(ref _debugMode, value ? 1 : 0);
            }
        }

        #endregion

        #region IDTSSuspend implementation

        /// <summary>
        /// Gets/sets SuspendRequired
        /// </summary>
        public bool SuspendRequired
        {
            get
            {
                return _suspendRequired != 0;
            }
            set
            {
                // Takes the same lock as SuspendExecution, so its check of the flag and reset of
                // canExecute cannot interleave with a clear here; clearing the flag also resumes
                // execution.
                lock (this)
                {
                    System.Threading.Interlocked.Exchange(ref _suspendRequired, value ? 1 : 0);
                    if (!value)
                    {
                        ResumeExecution();
                    }
                }
            }
        }

        public void ResumeExecution()
        {
            ChangeEvent(canExecute, true);
        }

        /// <summary>
        /// Blocks the caller until either Execute has reached a checkpoint and signalled suspended,
        /// or the task is resumed and canExecute is set again. If Execute is not running, suspended
        /// is already set and the wait returns at once.
        /// </summary>
        public void SuspendExecution()
        {
            lock (this)
            {
                // canExecute is reset only while a suspend is still required, so a request already
                // withdrawn by SuspendRequired does not pause the task.
                if (_suspendRequired != 0)
                {
                    ChangeEvent(canExecute, false);
                }
            }
            System.Threading.WaitHandle[] events = {suspended, canExecute};
            System.Threading.WaitHandle.WaitAny(events);
        }

        private void CheckAndSuspend()
        {
            // Zero-timeout test: when canExecute is reset, the task reports itself suspended,
            // blocks until resumed, then reports running again. The loop repeats if another
            // suspend arrives before the test runs again.
            while (!canExecute.WaitOne(0, false))
            {
                ChangeEvent(suspended, true);
                canExecute.WaitOne();
                ChangeEvent(suspended, false);
            }
        }

        #endregion
        #region Helper functions

        /// <summary>
        /// Set and Reset return false on failure; that is turned into an exception, which Execute's
        /// outer catch reports as Failure.
        /// </summary>
        private static void ChangeEvent(System.Threading.ManualResetEvent e, bool shouldSet)
        {
            bool success;
            if (shouldSet)
            {
                success = e.Set();
            }
            else
            {
                success = e.Reset();
            }
            if (!success)
            {
                throw new Exception("Synchronization object failed.");
            }
        }

        /// <summary>
        /// Depth-first search: matches in the current folder win over any subfolder, and subfolders
        /// are searched only when IncludeSubdirectories is true. For example, with no match at the
        /// top and subfolders A and B where A holds a match, the match in A is returned and B is
        /// never read. Returns null when nothing matches.
        /// </summary>
        private string FindExistingFile(string path)
        {

            DirectoryInfo currentdir = new DirectoryInfo(path);
            FileInfo[] filesFound = currentdir.GetFiles(_filter);
            if (filesFound.Length > 0)
            {
                // GetFiles has no guaranteed order, so which of several matches is returned is not
                // fixed.
                return filesFound[0].FullName;
            }
            else
            {
                if (_includeSubdirectories)
                {
                    foreach (DirectoryInfo d in currentdir.GetDirectories() )
                    {
                        string fileFound = FindExistingFile(d.FullName);
                        if (fileFound != null)
                        {
                            return fileFound;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs on a thread-pool thread for each Created or Changed event while the watcher is
        /// enabled, and hands the first usable path to the Execute loop.
        /// </summary>
        private void fileSystemWatcher_OnCreatedOrChanged(Object sender, FileSystemEventArgs e)
        {

            bool fireAgain=false;
            // Skips events whose path is not an existing file, such as a folder or a file already
            // gone; the watcher stays enabled for later events.
            if(!File.Exists(e.FullPath))
            {
                return;   
            }
            
            // Raising is turned off after the first usable event, and events already queued or
            // arriving after Execute has returned are dropped, so OnFileWatcherEvent fires only
            // once for each execution.
            fileSystemWatcher.EnableRaisingEvents = false;
            // The atomic exchange lets exactly one callback through per execution, even when
            // several events were queued before raising was turned off.
            if (System.Threading.Interlocked.Exchange(ref _watcherEventRaised, 1) != 0) return;


            object[] onFileFoundEventArgs = new object[2] { Convert.ToInt32(e.ChangeType), e.FullPath };
            _taskComponentEvents.FireCustomEvent( 
                                       onFileWatcherEvent.Name,
                                       onFileWatcherEvent.Description,
                                      ref onFileFoundEventArgs, _taskClassName, ref fireAgain);

            // Set after the event is raised; the polling loop picks it up on its next pass and
            // starts the exclusive-open test.
            _fullPath = e.FullPath;
        }

        /// <summary>
        /// Resolves the folder at run time: a variable's value as text, a connection acquired
        /// within the given transaction, or the input itself for Direct and any other value.
        /// </summary>
        private static string GetPath(InputType inputType, string input, Connections connections, VariableDispenser variableDispenser, object txn)
        {
            if (inputType == InputType.Variable)
            {
                return GetVariableValue(input, variableDispenser).ToString();
            }
            else
            {
                if (inputType == InputType.Connection)
                {
                    return connections[input].AcquireConnection(txn) as string;
                }
                else
                {
                    return input;
                }
            }
        }

        /// <summary>
        /// Reads the value under a read lock. A missing variable throws, which Execute turns into a
        /// Failure result.
        /// </summary>
        private static object GetVariableValue(string variableName, VariableDispenser variableDispenser)
        {
            if (variableDispenser.Contains(variableName))
            {
                Variables v = null;
                variableDispenser.LockOneForRead(variableName, ref v);
                object val = v[variableName].Value;
                v.Unlock();
                return val;
            }
            else
            {
                throw new Exception("Variable not found (" + variableName + "). Critical error and validation failure.");
            }
        }

        #endregion
        /// <summary>
        /// Static and taken from the declaring type, so it is always this class's simple name. It
        /// is used as the XML element name and as the source name in raised events and messages.
        /// </summary>
        static string _taskClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;

    }
}
