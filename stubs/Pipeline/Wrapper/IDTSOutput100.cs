// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// An output of a component. A synchronous output (SynchronousInputID set to an input's ID)
    /// adds its columns to that input's buffer.
    /// </summary>
    public interface IDTSOutput100
    {
        /// <summary>
        /// Unlike the real IDTSOutput100, this stub has no Description, Buffer, IsSorted or
        /// IsErrorOut members.
        /// </summary>
        int ID { get; }

        string Name { get; set; }

        int SynchronousInputID { get; set; }

        int ExclusionGroup { get; set; }

        IDTSOutputColumnCollection100 OutputColumnCollection { get; }

        IDTSExternalMetadataColumnCollection100 ExternalMetadataColumnCollection { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }

        DTSRowDisposition ErrorRowDisposition { get; set; }

        DTSRowDisposition TruncationRowDisposition { get; set; }
    }

    /// <summary>
    /// The real IDTSOutputCollection100 also declares Count and RemoveObjectByID. This stub's
    /// interface does not, so callers here reach removal only by casting to OutputCollection.
    /// </summary>
    public interface IDTSOutputCollection100 : IEnumerable
    {
        IDTSOutput100 this[int index] { get; }

        IDTSOutput100 New();

        IDTSOutput100 GetObjectByID(int id);
    }

    internal sealed class Output : MetaDataObject, IDTSOutput100
    {
        internal Output(ComponentMetaData component)
            : base(component.Flow)
        {
            Component = component;
            OutputColumnCollection = new OutputColumnCollection(this);
            ExternalMetadataColumnCollection = new ExternalMetadataColumnCollection();
        }

        internal ComponentMetaData Component { get; private set; }

        public int SynchronousInputID { get; set; }

        public int ExclusionGroup { get; set; }

        public IDTSOutputColumnCollection100 OutputColumnCollection { get; private set; }

        public IDTSExternalMetadataColumnCollection100 ExternalMetadataColumnCollection { get; private set; }

        public DTSRowDisposition ErrorRowDisposition { get; set; }

        public DTSRowDisposition TruncationRowDisposition { get; set; }
    }

    internal sealed class OutputCollection : MetaDataCollection<IDTSOutput100>, IDTSOutputCollection100
    {
        private readonly ComponentMetaData _component;

        internal OutputCollection(ComponentMetaData component)
        {
            _component = component;
        }

        protected override IDTSOutput100 Create()
        {
            return new Output(_component);
        }
    }
}
