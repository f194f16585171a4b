// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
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

    /// <summary>Takes the breakpoint targets a task registers; the stand-in has no debugger to break in.</summary>
    public class BreakpointManager
    {
        public void CreateBreakpointTarget(int breakpointId, string description)
        {
        }
    }
}
