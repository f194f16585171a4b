// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// A column an output adds to the data flow; its lineage ID is its own ID.
    /// </summary>
    public interface IDTSOutputColumn100
    {
        int ID { get; }

        string Name { get; set; }

        int LineageID { get; }

        DataType DataType { get; }

        int Length { get; }

        int Precision { get; }

        int Scale { get; }

        int CodePage { get; }

        /// <summary>
        /// The external metadata column the output column is mapped to; 0 when none.
        /// </summary>
        int ExternalMetadataColumnID { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }

        DTSRowDisposition ErrorRowDisposition { get; }

        DTSRowDisposition TruncationRowDisposition { get; }

        void SetDataTypeProperties(DataType eDataType, int lLength, int lPrecision, int lScale, int lCodePage);
    }

    public interface IDTSOutputColumnCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSOutputColumn100 this[int index] { get; }

        IDTSOutputColumn100 New();

        void RemoveAll();

        void RemoveObjectByID(int id);

        IDTSOutputColumn100 GetObjectByID(int id);

        /// <summary>
        /// The column with that lineage ID, or null when there is none.
        /// </summary>
        IDTSOutputColumn100 GetOutputColumnByLineageID(int lineageID);
    }

    internal sealed class OutputColumn : MetaDataObject, IDTSOutputColumn100
    {
        internal OutputColumn(Output output)
            : base(output.Flow)
        {
            Output = output;
        }

        internal Output Output { get; private set; }

        public int LineageID
        {
            get { return ID; }
        }

        public DataType DataType { get; private set; }

        public int Length { get; private set; }

        public int Precision { get; private set; }

        public int Scale { get; private set; }

        public int CodePage { get; private set; }

        public int ExternalMetadataColumnID { get; internal set; }

        /// <summary>
        /// Never assigned, so both dispositions keep the enum's default value; in SSIS they can
        /// also be set on the column.
        /// </summary>
        public DTSRowDisposition ErrorRowDisposition { get; }

        public DTSRowDisposition TruncationRowDisposition { get; }

        /// <summary>
        /// Stores the five values as given, with no check; SSIS rejects a length, precision, scale
        /// or code page that does not suit the data type.
        /// </summary>
        public void SetDataTypeProperties(DataType eDataType, int lLength, int lPrecision, int lScale, int lCodePage)
        {
            DataType = eDataType;
            Length = lLength;
            Precision = lPrecision;
            Scale = lScale;
            CodePage = lCodePage;
        }
    }

    internal sealed class OutputColumnCollection : MetaDataCollection<IDTSOutputColumn100>, IDTSOutputColumnCollection100
    {
        private readonly Output _output;

        internal OutputColumnCollection(Output output)
        {
            _output = output;
        }

        public IDTSOutputColumn100 GetOutputColumnByLineageID(int lineageID)
        {
            return Items.Find(c => c.LineageID == lineageID);
        }

        protected override IDTSOutputColumn100 Create()
        {
            return new OutputColumn(_output);
        }
    }
}
