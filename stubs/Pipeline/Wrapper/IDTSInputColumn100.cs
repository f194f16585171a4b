// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// An upstream column an input has selected: its own ID, the upstream column's lineage ID,
    /// and a copy of the upstream column's name and data type taken when it was selected.
    /// </summary>
    public interface IDTSInputColumn100
    {
        int ID { get; }

        string Name { get; }

        int LineageID { get; }

        string UpstreamComponentName { get; }

        DataType DataType { get; }

        int Length { get; }

        int Precision { get; }

        int Scale { get; }

        int CodePage { get; }

        DTSUsageType UsageType { get; }

        /// <summary>
        /// The external metadata column of the input the column is mapped to; 0 when none.
        /// </summary>
        int ExternalMetadataColumnID { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }

        DTSRowDisposition ErrorRowDisposition { get; }

        DTSRowDisposition TruncationRowDisposition { get; }
    }

    public interface IDTSInputColumnCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSInputColumn100 this[int index] { get; }

        IDTSInputColumn100 GetInputColumnByLineageID(int lineageID);

        void RemoveAll();
    }

    internal sealed class InputColumn : MetaDataObject, IDTSInputColumn100
    {
        internal InputColumn(Input input, OutputColumn upstream)
            : base(input.Flow)
        {
            Name = upstream.Name;
            LineageID = upstream.LineageID;
            UpstreamComponentName = upstream.Output.Component.Name;
            DataType = upstream.DataType;
            Length = upstream.Length;
            Precision = upstream.Precision;
            Scale = upstream.Scale;
            CodePage = upstream.CodePage;
        }

        public int LineageID { get; private set; }

        public string UpstreamComponentName { get; private set; }

        public DataType DataType { get; private set; }

        public int Length { get; private set; }

        public int Precision { get; private set; }

        public int Scale { get; private set; }

        public int CodePage { get; private set; }

        public DTSUsageType UsageType { get; internal set; }

        public int ExternalMetadataColumnID { get; }

        public DTSRowDisposition ErrorRowDisposition { get; }

        public DTSRowDisposition TruncationRowDisposition { get; }
    }

    /// <summary>
    /// Columns are added and removed through the virtual input's SetUsageType.
    /// </summary>
    internal sealed class InputColumnCollection : MetaDataCollection<IDTSInputColumn100>, IDTSInputColumnCollection100
    {
        private readonly Input _input;

        internal InputColumnCollection(Input input)
        {
            _input = input;
        }

        /// <summary>
        /// The column selected from that upstream lineage ID, or null when there is none.
        /// </summary>
        public IDTSInputColumn100 GetInputColumnByLineageID(int lineageID)
        {
            return Items.Find(c => c.LineageID == lineageID);
        }

        internal IDTSInputColumn100 Add(OutputColumn upstream)
        {
            InputColumn column = new InputColumn(_input, upstream);
            Items.Add(column);
            return column;
        }

        protected override IDTSInputColumn100 Create()
        {
            throw new System.InvalidOperationException("Input columns are selected through the virtual input.");
        }
    }
}
