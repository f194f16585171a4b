// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Design): only the members the Elmelio code calls.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.SqlServer.Dts.Design
{
    /// <summary>The designer's list of the errors and warnings a component fired during a design-time call.</summary>
    public interface IErrorCollectionService
    {
        void ClearErrors();

        /// <summary>The collected messages, one a line; with descriptionOnly the error codes are left out.</summary>
        string GetErrorMessage(bool descriptionOnly);

        IList<IComponentErrorInfo> GetErrors();
    }

    /// <summary>One error, warning or information message a component fired.</summary>
    public interface IComponentErrorInfo
    {
        TraceLevel Level { get; }

        int ErrorCode { get; }

        string Description { get; }
    }
}
