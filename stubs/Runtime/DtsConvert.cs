// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Runtime
{
    public static class DtsConvert
    {
        /// <summary>
        /// The wrapper view of a dispenser; it locks the same variables.
        /// </summary>
        public static IDTSVariableDispenser100 GetExtendedInterface(VariableDispenser variableDispenser)
        {
            return variableDispenser;
        }
    }
}
