// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Diagnostics;
using System.Linq;
using Microsoft.SqlServer.Dts.Design;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// A component of a data flow: its inputs, outputs and custom properties. Errors and warnings
    /// fired on it are collected in DataFlow.Errors and DataFlow.Warnings.
    /// </summary>
    public interface IDTSComponentMetaData100
    {
        string Name { get; set; }

        string Description { get; set; }

        string ContactInfo { get; set; }

        int Version { get; set; }

        bool UsesDispositions { get; }

        /// <summary>
        /// False when an input column's upstream column (lineage ID) is no longer there.
        /// </summary>
        bool AreInputColumnsValid { get; }

        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }

        IDTSInputCollection100 InputCollection { get; }

        IDTSOutputCollection100 OutputCollection { get; }

        void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext, out bool cancel);

        void FireWarning(int warningCode, string subComponent, string description, string helpFile, int helpContext);

        /// <summary>
        /// Removes the input columns whose upstream column is no longer there.
        /// </summary>
        void RemoveInvalidInputColumns();

        /// <summary>
        /// The design-time component, whose calls go to the component's own methods.
        /// </summary>
        CManagedComponentWrapper Instantiate();
    }

    internal sealed class ComponentMetaData : MetaDataObject, IDTSComponentMetaData100
    {
        internal ComponentMetaData(DataFlow flow, string name)
            : base(flow)
        {
            Name = name;
            InputCollection = new InputCollection(this);
            OutputCollection = new OutputCollection(this);
        }

        public string Description { get; set; }

        public string ContactInfo { get; set; }

        public int Version { get; set; }

        public bool UsesDispositions { get; }

        /// <summary>
        /// The pipeline component DataFlow.AddComponent created this metadata for, if any.
        /// </summary>
        internal PipelineComponent Component { get; set; }

        public bool AreInputColumnsValid
        {
            get { return InputCollection.Cast<Input>().All(i => i.InvalidColumns().Count == 0); }
        }

        public IDTSInputCollection100 InputCollection { get; private set; }

        public IDTSOutputCollection100 OutputCollection { get; private set; }

        public void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext, out bool cancel)
        {
            cancel = false;
            Flow.Messages.Add(new ComponentErrorInfo(TraceLevel.Error, errorCode, subComponent + ": " + description));
        }

        public void FireWarning(int warningCode, string subComponent, string description, string helpFile, int helpContext)
        {
            Flow.Messages.Add(new ComponentErrorInfo(TraceLevel.Warning, warningCode, subComponent + ": " + description));
        }

        public void RemoveInvalidInputColumns()
        {
            foreach (Input input in InputCollection)
            {
                foreach (IDTSInputColumn100 column in input.InvalidColumns())
                {
                    ((InputColumnCollection)input.InputColumnCollection).RemoveObjectByID(column.ID);
                }
            }
        }

        public CManagedComponentWrapper Instantiate()
        {
            return new DesignTimeComponent(Component);
        }
    }
}
