// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// An input of a component; DataFlow.Connect attaches an upstream output to it and gives it
    /// a buffer.
    /// </summary>
    public interface IDTSInput100
    {
        int ID { get; }

        string Name { get; set; }

        string Description { get; set; }

        int Buffer { get; }

        IDTSInputColumnCollection100 InputColumnCollection { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }

        IDTSExternalMetadataColumnCollection100 ExternalMetadataColumnCollection { get; }

        DTSRowDisposition ErrorRowDisposition { get; set; }

        DTSRowDisposition TruncationRowDisposition { get; set; }

        /// <summary>
        /// The upstream output's columns, the ones this input can select.
        /// </summary>
        IDTSVirtualInput100 GetVirtualInput();
    }

    public interface IDTSInputCollection100 : IEnumerable
    {
        IDTSInput100 this[int index] { get; }

        IDTSInput100 New();

        IDTSInput100 GetObjectByID(int id);
    }

    internal sealed class Input : MetaDataObject, IDTSInput100
    {
        internal Input(ComponentMetaData component)
            : base(component.Flow)
        {
            Component = component;
            InputColumnCollection = new InputColumnCollection(this);
            ExternalMetadataColumnCollection = new ExternalMetadataColumnCollection();
        }

        internal ComponentMetaData Component { get; private set; }

        /// <summary>
        /// The upstream output, or null while the input is not attached.
        /// </summary>
        internal Output Upstream { get; set; }

        public string Description { get; set; }

        public int Buffer { get; internal set; }

        public IDTSInputColumnCollection100 InputColumnCollection { get; private set; }

        public IDTSExternalMetadataColumnCollection100 ExternalMetadataColumnCollection { get; private set; }

        public DTSRowDisposition ErrorRowDisposition { get; set; }

        public DTSRowDisposition TruncationRowDisposition { get; set; }

        public IDTSVirtualInput100 GetVirtualInput()
        {
            return new VirtualInput(this);
        }

        /// <summary>
        /// The upstream output's columns (none while the input is not attached).
        /// </summary>
        internal IEnumerable<OutputColumn> UpstreamColumns()
        {
            return Upstream == null ? Enumerable.Empty<OutputColumn>() : Upstream.OutputColumnCollection.Cast<OutputColumn>();
        }

        internal List<IDTSInputColumn100> InvalidColumns()
        {
            return InputColumnCollection.Cast<IDTSInputColumn100>().Where(c => !UpstreamColumns().Any(u => u.LineageID == c.LineageID)).ToList();
        }
    }

    internal sealed class InputCollection : MetaDataCollection<IDTSInput100>, IDTSInputCollection100
    {
        private readonly ComponentMetaData _component;

        internal InputCollection(ComponentMetaData component)
        {
            _component = component;
        }

        protected override IDTSInput100 Create()
        {
            return new Input(_component);
        }
    }
}
