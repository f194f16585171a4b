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

        string Name { get; set; }

        DataType DataType { get; set; }

        int Length { get; set; }

        int Precision { get; set; }

        int Scale { get; set; }

        int CodePage { get; set; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }
    }

    public interface IDTSExternalMetadataColumnCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSExternalMetadataColumn100 this[int index] { get; }

        IDTSExternalMetadataColumn100 New();

        IDTSExternalMetadataColumn100 GetObjectByID(int id);
    }

    internal sealed class ExternalMetadataColumn : MetaDataObject, IDTSExternalMetadataColumn100
    {
        internal ExternalMetadataColumn(MetaDataObject owner)
            : base(owner.Flow)
        {
        }

        public DataType DataType { get; set; }

        public int Length { get; set; }

        public int Precision { get; set; }

        public int Scale { get; set; }

        public int CodePage { get; set; }
    }

    internal sealed class ExternalMetadataColumnCollection : MetaDataCollection<IDTSExternalMetadataColumn100>, IDTSExternalMetadataColumnCollection100
    {
        private readonly MetaDataObject _owner;

        internal ExternalMetadataColumnCollection(MetaDataObject owner)
        {
            _owner = owner;
        }

        protected override IDTSExternalMetadataColumn100 Create()
        {
            return new ExternalMetadataColumn(_owner);
        }
    }
}
