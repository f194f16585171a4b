// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
    /// <summary>
    /// Receives the errors an evaluator reports.
    /// </summary>
    public interface IDTSInfoEvents100
    {
        void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext, out bool cancel);
    }
}
