// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Design); not the real product.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.SqlServer.Dts.Pipeline;

namespace Microsoft.SqlServer.Dts.Design
{
    /// <summary>
    /// Host side: the designer's error collection over a data flow. It holds the errors and
    /// warnings the flow's components fired since the last ClearErrors.
    /// </summary>
    public sealed class ErrorCollectionService : IErrorCollectionService
    {
        private readonly DataFlow _flow;
        private int _first;

        public ErrorCollectionService(DataFlow flow)
        {
            _flow = flow;
        }

        public void ClearErrors()
        {
            _first = _flow.Messages.Count;
        }

        /// <summary>
        /// The collected descriptions, one a line; without descriptionOnly each begins with its code.
        /// </summary>
        public string GetErrorMessage(bool descriptionOnly)
        {
            return string.Join("\n", GetErrors().Select(e => descriptionOnly ? e.Description : e.ErrorCode + ", " + e.Description));
        }

        /// <summary>
        /// The errors and warnings in the order they were fired.
        /// </summary>
        public IList<IComponentErrorInfo> GetErrors()
        {
            return _flow.Messages.Skip(_first).ToList();
        }
    }

    /// <summary>
    /// One error or warning a component of a data flow fired.
    /// </summary>
    internal sealed class ComponentErrorInfo : IComponentErrorInfo
    {
        internal ComponentErrorInfo(TraceLevel level, int errorCode, string description)
        {
            Level = level;
            ErrorCode = errorCode;
            Description = description;
        }

        public TraceLevel Level { get; private set; }

        public int ErrorCode { get; private set; }

        public string Description { get; private set; }
    }
}
