// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>The log entries a task declares; passed to InitializeTask.</summary>
    public class LogEntryInfos
    {
    }

    /// <summary>Tracks objects a task holds on to; passed to InitializeTask.</summary>
    public class ObjectReferenceTracker
    {
    }

    /// <summary>Takes the breakpoint targets a task registers, by ID.</summary>
    public class BreakpointManager
    {
        private readonly Dictionary<int, string> _targets = new Dictionary<int, string>();

        /// <summary>Registers (or redescribes) the target with this ID.</summary>
        public void CreateBreakpointTarget(int breakpointId, string description)
        {
            _targets[breakpointId] = description;
        }
    }
}
