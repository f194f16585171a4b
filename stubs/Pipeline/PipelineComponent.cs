// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    /// <summary>
    /// Base of managed pipeline components. DataFlow.AddComponent hands it its metadata, the
    /// variable dispenser and the buffer manager; the default members do the plain metadata work.
    /// </summary>
    public partial class PipelineComponent
    {
        #region Properties

        public IDTSComponentMetaData100 ComponentMetaData { get; internal set; }

        public IDTSVariableDispenser100 VariableDispenser { get; internal set; }

        public IDTSBufferManager100 BufferManager { get; internal set; }

        #endregion

        #region Design Time

        public virtual void ProvideComponentProperties()
        {
        }

        public virtual void PerformUpgrade(int pipelineVersion)
        {
        }

        /// <summary>
        /// Selects, changes or (UT_IGNORED) removes the input column of that upstream column and
        /// returns it (null when removed).
        /// </summary>
        public virtual IDTSInputColumn100 SetUsageType(int inputID, IDTSVirtualInput100 virtualInput, int lineageID, DTSUsageType usageType)
        {
            virtualInput.SetUsageType(lineageID, usageType);
            return ComponentMetaData.InputCollection.GetObjectByID(inputID).InputColumnCollection.GetInputColumnByLineageID(lineageID);
        }

        public virtual IDTSInput100 InsertInput(DTSInsertPlacement insertPlacement, int inputID)
        {
            return ((InputCollection)ComponentMetaData.InputCollection).InsertBeside(insertPlacement, inputID);
        }

        public virtual void DeleteInput(int inputID)
        {
            ((InputCollection)ComponentMetaData.InputCollection).RemoveObjectByID(inputID);
        }

        public virtual IDTSOutput100 InsertOutput(DTSInsertPlacement insertPlacement, int outputID)
        {
            return ((OutputCollection)ComponentMetaData.OutputCollection).InsertBeside(insertPlacement, outputID);
        }

        public virtual void DeleteOutput(int outputID)
        {
            ((OutputCollection)ComponentMetaData.OutputCollection).RemoveObjectByID(outputID);
        }

        public virtual IDTSOutputColumn100 InsertOutputColumnAt(int outputID, int outputColumnIndex, string name, string description)
        {
            IDTSOutput100 output = ComponentMetaData.OutputCollection.GetObjectByID(outputID);
            OutputColumn column = (OutputColumn)((OutputColumnCollection)output.OutputColumnCollection).InsertAt(outputColumnIndex);
            column.Name = name;
            return column;
        }

        public virtual void OnDeletingInputColumn(int inputID, int inputColumnID)
        {
        }

        /// <summary>
        /// Valid unless an input column's upstream column has gone.
        /// </summary>
        public virtual DTSValidationStatus Validate()
        {
            return ComponentMetaData.AreInputColumnsValid ? DTSValidationStatus.VS_ISVALID : DTSValidationStatus.VS_NEEDSNEWMETADATA;
        }

        /// <summary>
        /// Drops the input columns whose upstream column has gone.
        /// </summary>
        public virtual void ReinitializeMetaData()
        {
            ComponentMetaData.RemoveInvalidInputColumns();
        }

        #endregion

        #region Run Time

        public virtual void PreExecute()
        {
        }

        public virtual void ProcessInput(int inputID, PipelineBuffer buffer)
        {
        }

        public virtual void PostExecute()
        {
        }

        #endregion
    }
}
