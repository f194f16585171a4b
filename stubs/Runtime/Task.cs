// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// Base of a control-flow task. The host calls InitializeTask once, then Validate and
    /// Execute; it calls Update on saved XML of an older Version when CanUpdate accepts the
    /// task's creation name.
    /// </summary>
    public abstract class Task
    {
        public virtual bool CanUpdate(string CreationName)
        {
            return false;
        }

        public virtual void Update(ref string ObjectXml)
        {
        }

        public virtual int Version
        {
            get { return 0; }
        }

        public virtual void InitializeTask(Connections connections, VariableDispenser variableDispenser, IDTSInfoEvents events, IDTSLogging log, EventInfos eventInfos, LogEntryInfos logEntryInfos, ObjectReferenceTracker refTracker)
        {
        }

        public virtual DTSExecResult Validate(Connections connections, VariableDispenser variableDispenser, IDTSComponentEvents componentEvents, IDTSLogging log)
        {
            return DTSExecResult.Success;
        }

        public virtual DTSExecResult Execute(Connections connections, VariableDispenser variableDispenser, IDTSComponentEvents componentEvents, IDTSLogging log, object transaction)
        {
            return DTSExecResult.Success;
        }

        /// <summary>The task's result value after Execute.</summary>
        public virtual object ExecutionValue
        {
            get { return null; }
        }

        /// <summary>
        /// The ID of the connection named (or identified by) nameOrId; a name that matches no
        /// connection, or no connections at all, is returned unchanged.
        /// </summary>
        public static string GetConnectionID(Connections connections, string nameOrId)
        {
            ConnectionManager connection = FindConnection(connections, nameOrId);
            return connection == null ? nameOrId : connection.ID;
        }

        /// <summary>
        /// The name of the connection identified by (or named) idOrName; an ID that matches no
        /// connection, or no connections at all, is returned unchanged.
        /// </summary>
        public static string GetConnectionName(Connections connections, string idOrName)
        {
            ConnectionManager connection = FindConnection(connections, idOrName);
            return connection == null ? idOrName : connection.Name;
        }

        private static ConnectionManager FindConnection(Connections connections, string nameOrId)
        {
            return connections == null || nameOrId == null ? null : connections.Find(nameOrId);
        }
    }
}
