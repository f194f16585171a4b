// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using System;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    /// <summary>
    /// Thrown by a component to refuse a call with an HRESULT.
    /// </summary>
    public class PipelineComponentHResultException : Exception
    {
        public PipelineComponentHResultException(int hResult)
            : base(string.Format("The component refused the call (HRESULT 0x{0:X8}).", hResult))
        {
            HResult = hResult;
        }
    }
}
