// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    public interface IDTSBufferManager100
    {
        /// <summary>
        /// The index in the buffer's rows of the column with that lineage ID.
        /// </summary>
        int FindColumnByLineageID(int hBufferType, int lineageID);
    }
}
