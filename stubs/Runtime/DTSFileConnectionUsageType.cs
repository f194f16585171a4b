// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>What the path of a FILE connection manager names: an existing file or an existing folder.</summary>
    public enum DTSFileConnectionUsageType
    {
        FileExists,
        FolderExists
    }
}
