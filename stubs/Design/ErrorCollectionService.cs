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
        private int _firstError;
        private int _firstWarning;

        public ErrorCollectionService(DataFlow flow)
        {
            _flow = flow;
        }

        public void ClearErrors()
        {
            _firstError = _flow.Errors.Count;
            _firstWarning = _flow.Warnings.Count;
        }

        /// <summary>
        /// The collected descriptions, one a line (there are no codes to leave out).
        /// </summary>
        public string GetErrorMessage(bool descriptionOnly)
        {
            return string.Join("\n", GetErrors().Select(e => e.Description));
        }

        public IList<IComponentErrorInfo> GetErrors()
        {
            return _flow.Errors.Skip(_firstError).Select(d => (IComponentErrorInfo)new ComponentErrorInfo(TraceLevel.Error, d))
                .Concat(_flow.Warnings.Skip(_firstWarning).Select(d => new ComponentErrorInfo(TraceLevel.Warning, d)))
                .ToList();
        }

        private sealed class ComponentErrorInfo : IComponentErrorInfo
        {
            internal ComponentErrorInfo(TraceLevel level, string description)
            {
                Level = level;
                Description = description;
            }

            public TraceLevel Level { get; private set; }

            /// <summary>
            /// The data flow keeps no codes, so every entry has 0.
            /// </summary>
            public int ErrorCode
            {
                get { return 0; }
            }

            public string Description { get; private set; }
        }
    }
}
