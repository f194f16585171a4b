// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>Marks a class as a control-flow task and names its display text, icon and editor.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DtsTaskAttribute : Attribute
    {
        public string DisplayName { get; set; }

        public string Description { get; set; }

        /// <summary>Manifest resource name of the task's icon in its own assembly.</summary>
        public string IconResource { get; set; }

        /// <summary>Assembly-qualified name of the task's editor (an IDtsTaskUI).</summary>
        public string UITypeName { get; set; }

        public string TaskContact { get; set; }
    }
}
