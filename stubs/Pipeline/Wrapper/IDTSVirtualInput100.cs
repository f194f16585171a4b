// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// The columns an input can select: the columns of the upstream output attached to it.
    /// </summary>
    public interface IDTSVirtualInput100
    {
        IDTSVirtualInputColumnCollection100 VirtualInputColumnCollection { get; }

        /// <summary>
        /// Selects the upstream column as an input column with that usage, changes the usage of
        /// an input column already selected, or (UT_IGNORED) removes it.
        /// </summary>
        void SetUsageType(int lineageID, DTSUsageType usageType);
    }

    public interface IDTSVirtualInputColumn100
    {
        string Name { get; }

        int LineageID { get; }

        /// <summary>
        /// The name of the component whose output holds the column.
        /// </summary>
        string SourceComponent { get; }

        string UpstreamComponentName { get; }

        DataType DataType { get; }

        int Length { get; }

        int Precision { get; }

        int Scale { get; }

        /// <summary>
        /// The usage of the input column selected from this column; UT_IGNORED when not selected.
        /// </summary>
        DTSUsageType UsageType { get; }
    }

    public interface IDTSVirtualInputColumnCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSVirtualInputColumn100 this[int index] { get; }

        IDTSVirtualInputColumn100 GetVirtualInputColumnByLineageID(int lineageID);
    }

    internal sealed class VirtualInput : IDTSVirtualInput100
    {
        private readonly Input _input;
        private readonly VirtualInputColumnCollection _columns;

        internal VirtualInput(Input input)
        {
            _input = input;
            _columns = new VirtualInputColumnCollection(input.UpstreamColumns().Select(c => new VirtualInputColumn(c, input)).ToList());
        }

        public IDTSVirtualInputColumnCollection100 VirtualInputColumnCollection
        {
            get { return _columns; }
        }

        /// <summary>
        /// Returns nothing, unlike SSIS, whose SetUsageType returns the input column it selected or
        /// changed.
        /// </summary>
        public void SetUsageType(int lineageID, DTSUsageType usageType)
        {
            VirtualInputColumn virtualColumn = (VirtualInputColumn)_columns.GetVirtualInputColumnByLineageID(lineageID);
            InputColumnCollection inputColumns = (InputColumnCollection)_input.InputColumnCollection;
            InputColumn column = (InputColumn)inputColumns.GetInputColumnByLineageID(lineageID);

            if (usageType == DTSUsageType.UT_IGNORED)
            {
                if (column != null)
                {
                    inputColumns.RemoveObjectByID(column.ID);
                }
                return;
            }
            if (column == null)
            {
                column = (InputColumn)inputColumns.Add(virtualColumn.Upstream);
            }
            column.UsageType = usageType;
        }
    }

    internal sealed class VirtualInputColumn : IDTSVirtualInputColumn100
    {
        private readonly Input _input;

        internal VirtualInputColumn(OutputColumn upstream, Input input)
        {
            Upstream = upstream;
            _input = input;
        }

        internal OutputColumn Upstream { get; private set; }

        public string Name
        {
            get { return Upstream.Name; }
        }

        public int LineageID
        {
            get { return Upstream.LineageID; }
        }

        public string SourceComponent
        {
            get { return Upstream.Output.Component.Name; }
        }

        public string UpstreamComponentName
        {
            get { return Upstream.Output.Component.Name; }
        }

        public DataType DataType
        {
            get { return Upstream.DataType; }
        }

        public int Length
        {
            get { return Upstream.Length; }
        }

        public int Precision
        {
            get { return Upstream.Precision; }
        }

        public int Scale
        {
            get { return Upstream.Scale; }
        }

        public DTSUsageType UsageType
        {
            get
            {
                IDTSInputColumn100 column = _input.InputColumnCollection.GetInputColumnByLineageID(LineageID);
                return column == null ? DTSUsageType.UT_IGNORED : column.UsageType;
            }
        }
    }

    internal sealed class VirtualInputColumnCollection : IDTSVirtualInputColumnCollection100
    {
        private readonly List<VirtualInputColumn> _columns;

        internal VirtualInputColumnCollection(List<VirtualInputColumn> columns)
        {
            _columns = columns;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public IDTSVirtualInputColumn100 this[int index]
        {
            get { return _columns[index]; }
        }

        public IDTSVirtualInputColumn100 GetVirtualInputColumnByLineageID(int lineageID)
        {
            VirtualInputColumn column = _columns.Find(c => c.LineageID == lineageID);
            if (column == null)
            {
                throw new ArgumentException(string.Format("The upstream output has no column with lineage ID {0}.", lineageID));
            }
            return column;
        }

        public IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }
    }
}
