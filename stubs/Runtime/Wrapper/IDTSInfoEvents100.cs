// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
    /// <summary>
    /// Receives the errors, warnings and information an evaluator or task reports.
    /// </summary>
    public interface IDTSInfoEvents100
    {
        void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext, out bool cancel);

        void FireInformation(int informationCode, string subComponent, string description, string helpFile, int helpContext, ref bool fireAgain);

        void FireWarning(int warningCode, string subComponent, string description, string helpFile, int helpContext);
    }
}
