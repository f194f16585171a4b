// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>Marks a class as a connection manager; CommonUI reads its icon resource.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DtsConnectionAttribute : Attribute
    {
        /// <summary>Manifest resource name of the connection manager's icon in its own assembly.</summary>
        public string IconResource { get; set; }
    }
}
