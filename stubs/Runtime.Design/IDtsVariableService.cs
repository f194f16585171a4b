// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Design): only the members the Elmelio code calls.
using System;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>The designer's service for the variables of the package being edited.</summary>
    public interface IDtsVariableService
    {
        /// <summary>Asks the user for a new variable in the container; null when none was created.</summary>
        Variable PromptAndCreateVariable(IWin32Window parentWindow, DtsContainer container, string name, string nameSpace, Type type);
    }
}
