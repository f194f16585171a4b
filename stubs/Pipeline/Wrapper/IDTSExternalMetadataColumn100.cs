// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// A column of an output's external source as the source describes it.
    /// </summary>
    public interface IDTSExternalMetadataColumn100
    {
        int ID { get; }

        string Name { get; }

        DataType DataType { get; }

        int Length { get; }

        int Precision { get; }

        int Scale { get; }

        int CodePage { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }
    }

    public interface IDTSExternalMetadataColumnCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSExternalMetadataColumn100 this[int index] { get; }

        IDTSExternalMetadataColumn100 GetObjectByID(int id);
    }

    /// <summary>
    /// The stand-in's data flow has no external sources, so the collection stays empty.
    /// </summary>
    internal sealed class ExternalMetadataColumnCollection : MetaDataCollection<IDTSExternalMetadataColumn100>, IDTSExternalMetadataColumnCollection100
    {
        protected override IDTSExternalMetadataColumn100 Create()
        {
            throw new System.InvalidOperationException("The data flow has no external sources to describe columns.");
        }
    }
}
