// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using System;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    public enum ComponentType
    {
        Transform
    }

    /// <summary>
    /// Marks a class as a pipeline component and describes it to the host.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DtsPipelineComponentAttribute : Attribute
    {
        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string IconResource { get; set; }

        public ComponentType ComponentType { get; set; }

        public int CurrentVersion { get; set; }

        public string UITypeName { get; set; }
    }
}
