// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using System;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    /// <summary>
    /// The design-time members an editor reaches through CManagedComponentWrapper; the defaults
    /// change the metadata as asked.
    /// </summary>
    public partial class PipelineComponent
    {
        public virtual void DeleteOutputColumn(int outputID, int outputColumnID)
        {
            ComponentMetaData.OutputCollection.GetObjectByID(outputID).OutputColumnCollection.RemoveObjectByID(outputColumnID);
        }

        public virtual IDTSCustomProperty100 SetComponentProperty(string propertyName, object propertyValue)
        {
            return SetValue(ComponentMetaData.CustomPropertyCollection, propertyName, propertyValue);
        }

        public virtual IDTSCustomProperty100 SetInputColumnProperty(int inputID, int inputColumnID, string propertyName, object propertyValue)
        {
            IDTSInputColumnCollection100 columns = ComponentMetaData.InputCollection.GetObjectByID(inputID).InputColumnCollection;
            return SetValue(((InputColumnCollection)columns).GetObjectByID(inputColumnID).CustomPropertyCollection, propertyName, propertyValue);
        }

        public virtual IDTSCustomProperty100 SetOutputColumnProperty(int outputID, int outputColumnID, string propertyName, object propertyValue)
        {
            return SetValue(OutputColumn(outputID, outputColumnID).CustomPropertyCollection, propertyName, propertyValue);
        }

        public virtual void SetOutputColumnDataTypeProperties(int outputID, int outputColumnID, DataType dataType, int length, int precision, int scale, int codePage)
        {
            OutputColumn(outputID, outputColumnID).SetDataTypeProperties(dataType, length, precision, scale, codePage);
        }

        /// <summary>
        /// Maps the output column to the external metadata column with that ID (0 unmaps it).
        /// </summary>
        public virtual void MapOutputColumn(int outputID, int outputColumnID, int externalMetadataColumnID, bool match)
        {
            ((OutputColumn)OutputColumn(outputID, outputColumnID)).ExternalMetadataColumnID = externalMetadataColumnID;
        }

        private IDTSOutputColumn100 OutputColumn(int outputID, int outputColumnID)
        {
            return ComponentMetaData.OutputCollection.GetObjectByID(outputID).OutputColumnCollection.GetObjectByID(outputColumnID);
        }

        private static IDTSCustomProperty100 SetValue(IDTSCustomPropertyCollection100 properties, string propertyName, object propertyValue)
        {
            IDTSCustomProperty100 property = properties[propertyName];
            // Here a missing name ends in an ArgumentException. In SSIS, looking up a missing name
            // in the custom property collection throws a COMException before any null check is
            // reached.
            if (property == null)
            {
                throw new ArgumentException(string.Format("There is no custom property {0}.", propertyName));
            }
            property.Value = propertyValue;
            return property;
        }
    }
}
