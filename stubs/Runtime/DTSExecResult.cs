// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>Outcome of a task's Validate or Execute.</summary>
    public enum DTSExecResult
    {
        Success,
        Failure,
        Canceled
    }
}
