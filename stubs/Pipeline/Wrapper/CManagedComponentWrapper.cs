// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// The design-time component an editor changes the metadata through
    /// (IDTSComponentMetaData100.Instantiate): each call goes to the component's own method.
    /// </summary>
    public interface CManagedComponentWrapper
    {
        /// <summary>
        /// This stub declares only eight design-time calls. The real CManagedComponentWrapper also
        /// has others, such as ProvideComponentProperties, Validate, ReinitializeMetaData,
        /// InsertOutput and DeleteInput, and an editor could call those on a real component.
        /// </summary>
        IDTSInputColumn100 SetUsageType(int inputID, IDTSVirtualInput100 virtualInput, int lineageID, DTSUsageType usageType);

        IDTSOutputColumn100 InsertOutputColumnAt(int outputID, int outputColumnIndex, string name, string description);

        void DeleteOutputColumn(int outputID, int outputColumnID);

        IDTSCustomProperty100 SetComponentProperty(string propertyName, object propertyValue);

        IDTSCustomProperty100 SetInputColumnProperty(int inputID, int inputColumnID, string propertyName, object propertyValue);

        IDTSCustomProperty100 SetOutputColumnProperty(int outputID, int outputColumnID, string propertyName, object propertyValue);

        void SetOutputColumnDataTypeProperties(int outputID, int outputColumnID, DataType dataType, int length, int precision, int scale, int codePage);

        void MapOutputColumn(int outputID, int outputColumnID, int externalMetadataColumnID, bool match);
    }

    internal sealed class DesignTimeComponent : CManagedComponentWrapper
    {
        private readonly PipelineComponent _component;

        internal DesignTimeComponent(PipelineComponent component)
        {
            if (component == null)
            {
                throw new InvalidOperationException("The component metadata has no pipeline component to instantiate.");
            }
            _component = component;
        }

        public IDTSInputColumn100 SetUsageType(int inputID, IDTSVirtualInput100 virtualInput, int lineageID, DTSUsageType usageType)
        {
            return _component.SetUsageType(inputID, virtualInput, lineageID, usageType);
        }

        public IDTSOutputColumn100 InsertOutputColumnAt(int outputID, int outputColumnIndex, string name, string description)
        {
            return _component.InsertOutputColumnAt(outputID, outputColumnIndex, name, description);
        }

        public void DeleteOutputColumn(int outputID, int outputColumnID)
        {
            _component.DeleteOutputColumn(outputID, outputColumnID);
        }

        public IDTSCustomProperty100 SetComponentProperty(string propertyName, object propertyValue)
        {
            return _component.SetComponentProperty(propertyName, propertyValue);
        }

        public IDTSCustomProperty100 SetInputColumnProperty(int inputID, int inputColumnID, string propertyName, object propertyValue)
        {
            return _component.SetInputColumnProperty(inputID, inputColumnID, propertyName, propertyValue);
        }

        public IDTSCustomProperty100 SetOutputColumnProperty(int outputID, int outputColumnID, string propertyName, object propertyValue)
        {
            return _component.SetOutputColumnProperty(outputID, outputColumnID, propertyName, propertyValue);
        }

        public void SetOutputColumnDataTypeProperties(int outputID, int outputColumnID, DataType dataType, int length, int precision, int scale, int codePage)
        {
            _component.SetOutputColumnDataTypeProperties(outputID, outputColumnID, dataType, length, precision, scale, codePage);
        }

        public void MapOutputColumn(int outputID, int outputColumnID, int externalMetadataColumnID, bool match)
        {
            _component.MapOutputColumn(outputID, outputColumnID, externalMetadataColumnID, match);
        }
    }
}
