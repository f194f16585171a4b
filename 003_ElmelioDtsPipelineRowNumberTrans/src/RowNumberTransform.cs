/*
 * Adds a running integer to every row that flows through a data flow pipeline, writing it into the
 * rows in place. At design time the component builds one input, one synchronous output and a
 * single DT_I4 column tagged with a RowNumber custom property. The tagged column is either an
 * added output column or one read-write input column chosen by the user, and Validate and
 * ReinitializeMetaData keep to one of those two shapes. At run time PreExecute finds the buffer
 * column and loads Seed and Increment, ProcessInput numbers rows while advancing a shared counter,
 * and PostExecute stores the last number issued in an optional variable, so the three must run in
 * that order.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Pipeline.RowNumberTransform
{
    /// <summary>
    /// GetComponentVersion reads CurrentVersion from this attribute, and PerformUpgrade raises the
    /// stored metadata version to it.
    /// </summary>
    [DtsPipelineComponent(DisplayName = "Row Number",
                      Description = "Row Number Transformation",
                      IconResource = "Elmelio.Dts.Pipeline.RowNumberTransform.RowNumberTransform.ico",
                      ComponentType = ComponentType.Transform,
                      CurrentVersion = 1,
                      UITypeName = "Elmelio.Dts.Pipeline.RowNumberTransform.RowNumberTransformUI, Elmelio.Dts.Pipeline.RowNumberTransformUI, Version=7.0.0.0, Culture=neutral, PublicKeyToken=b2ab4a111192992b")]
    public class RowNumberTransform : PipelineComponent
    {
        #region Private Variables

        private const string SeedProperty = "Seed";
        private const string IncrementProperty = "Increment";
        private const string OutputVariableProperty = "OutputVariable";
        /// <summary>
        /// Used three ways: as the default column name, as the name of the custom property that
        /// tags the number column, and as that property's value.
        /// </summary>
        private const string RowNumberProperty = "RowNumber";

        /// <summary>
        /// Buffer column index resolved in PreExecute and written by ProcessInput.
        /// </summary>
        private int _rowNumberBufferColumnIndex;
        private int _seed;
        private int _increment;
        /// <summary>
        /// Holds the next number to hand out, not the last one written.
        /// </summary>
        private int _rowNumber;
        /// <summary>
        /// Lets PostExecute tell "no rows processed" apart from a counter that came back around to
        /// the seed value.
        /// </summary>
        private bool _rowsNumbered;

        #endregion

        #region Public Methods

        /// <summary>
        /// Only raises the stored version and never lowers it; no properties or columns are
        /// migrated.
        /// </summary>
        public override void PerformUpgrade(int pipelineVersion)
        {
            int currentVersion = GetComponentVersion();

            if (ComponentMetaData.Version < currentVersion)
            {
                ComponentMetaData.Version = currentVersion;
            }
        }

        #endregion

        #region Private Methods

        private int GetComponentVersion()
        {
            // Looks up the attribute on the runtime type only, since the inherit flag is false.
            DtsPipelineComponentAttribute pipelineComponentAttribute = (DtsPipelineComponentAttribute)System.Attribute.GetCustomAttribute(
                this.GetType(), typeof(DtsPipelineComponentAttribute), false);

            return pipelineComponentAttribute.CurrentVersion;
        }

        public override void ProvideComponentProperties()
        {
            ComponentHelper.SetStaticComponentMetaData(ComponentMetaData);

            IDTSInput100 input = ComponentMetaData.InputCollection.New();
            input.Name = "Row Number Input";
            input.Description = "Row Number input data.";

            IDTSOutput100 output = ComponentMetaData.OutputCollection.New();
            output.Name = "Row Number Output";
            // A synchronous output shares the input's buffer, which is why PreExecute looks up
            // both input and output columns in input.Buffer.
            output.SynchronousInputID = input.ID;
            output.ExclusionGroup = 0;

            // With seed 1 and increment 1 the defaults number rows 1, 2, 3 and so on.
            int value1 = 1;
            ComponentHelper.AddComponentProperty(ComponentMetaData, SeedProperty, "The first row number.", value1, true);

            ComponentHelper.AddComponentProperty(ComponentMetaData, IncrementProperty, "The value added to the previous row number to make the next row number.", value1, true);

            // An empty name means no variable is written after execution.
            string value2 = "";
            ComponentHelper.AddComponentProperty(ComponentMetaData, OutputVariableProperty, "The name of the variable into which the final row number is written post execution. (Optional).", value2, true);

            AddRowNumberColumn();
        }

        [CLSCompliant(false)]
        public override IDTSInputColumn100 SetUsageType(int inputID, IDTSVirtualInput100 virtualInput, int lineageID, DTSUsageType usageType)
        {
            IDTSVirtualInputColumn100 VirtualInputColumn = virtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(lineageID);
            IDTSInputColumn100 InputColumn = null;

            // A read-only column cannot take the row number, so only read-write or ignored usage
            // is accepted.
            if (usageType == DTSUsageType.UT_READONLY)
                throw new Exception(string.Format("Invalid UsageType for column '{0}'. Input column UsageType must be set to read-write.", VirtualInputColumn.Name));

            if (usageType == DTSUsageType.UT_IGNORED)
            {
                virtualInput.SetUsageType(lineageID, DTSUsageType.UT_IGNORED);
            }
            if (usageType == DTSUsageType.UT_READWRITE)
            {
                InputColumn = base.SetUsageType(inputID, virtualInput, lineageID, usageType);

                // Clears the column's properties so that only the RowNumber tag remains, because
                // ValidateOutputColumn requires exactly one custom property.
                InputColumn.CustomPropertyCollection.RemoveAll();

                IDTSCustomProperty100 customProperty = InputColumn.CustomPropertyCollection.New();

                SetCustomPropertyValues(customProperty);
            }

            // Returns the input column made for UT_READWRITE, and null for UT_IGNORED.
            return InputColumn;
        }

        [CLSCompliant(false)]
        public override IDTSInput100 InsertInput(DTSInsertPlacement insertPlacement, int inputID)
        {
            return ComponentHelper.PreventInsertInput(ComponentMetaData);
        }

        public override void DeleteInput(int inputID)
        {
            ComponentHelper.PreventDeleteInput(ComponentMetaData);
        }

        [CLSCompliant(false)]
        public override IDTSOutput100 InsertOutput(DTSInsertPlacement insertPlacement, int outputID)
        {
            return ComponentHelper.PreventInsertOutput(ComponentMetaData);
        }

        public override void DeleteOutput(int outputID)
        {
            ComponentHelper.PreventDeleteOutput(ComponentMetaData);
        }

        [CLSCompliant(false)]
        public override IDTSOutputColumn100 InsertOutputColumnAt(int outputID, int outputColumnIndex, string name, string description)
        {
            IDTSOutputColumn100 outputColumn = base.InsertOutputColumnAt(outputID, outputColumnIndex, name, description);

            // The type must be DT_I4 because ProcessInput writes the value with SetInt32.
            outputColumn.SetDataTypeProperties(DataType.DT_I4, 0, 0, 0, 0);

            // Tags the new column so that ValidateOutputColumn recognises it.
            IDTSCustomProperty100 customProperty = outputColumn.CustomPropertyCollection.New();

            SetCustomPropertyValues(customProperty);

            return outputColumn;
        }

        public override void OnDeletingInputColumn(int inputID, int inputColumnID)
        {
            // Called for every input column deletion, so removal goes through the helper instead
            // of the base behaviour.
            ComponentHelper.PreventOnDeletingInputColumn(ComponentMetaData);
        }

        [CLSCompliant(false)]
        public override DTSValidationStatus Validate()
        {
            bool cancel;

            // The value only has to convert with Convert.ToInt32: a string "10" passes, while
            // "abc" (format) or 3000000000 (overflow) throws and breaks validation.
            object seedValue = ComponentHelper.GetPropertyValue(SeedProperty, ComponentMetaData);

            try
            {
                Convert.ToInt32(seedValue);
            }
            catch (Exception ex)
            {
                ComponentMetaData.FireError(1, ComponentMetaData.Name, string.Format("The {0} property value is invalid. {1}", SeedProperty, ex.Message), "", 0, out cancel);

                return DTSValidationStatus.VS_ISBROKEN;
            }

            object incrementValue = ComponentHelper.GetPropertyValue(IncrementProperty, ComponentMetaData);

            try
            {
                Convert.ToInt32(incrementValue);
            }
            catch (Exception ex)
            {
                ComponentMetaData.FireError(1, ComponentMetaData.Name, string.Format("The {0} property value is invalid. {1}", IncrementProperty, ex.Message), "", 0, out cancel);

                return DTSValidationStatus.VS_ISBROKEN;
            }

            object outputVariable = ComponentHelper.GetPropertyValue(OutputVariableProperty, ComponentMetaData);

            // A missing or empty variable name skips the existence check, because the variable is
            // optional.
            if (outputVariable != null)
            {
                if ((outputVariable.ToString().Length > 0) && !VariableDispenser.Contains(outputVariable.ToString()))
                {
                    ComponentMetaData.FireError(1, ComponentMetaData.Name, string.Format("The {0} property value is invalid. The Variable '{1}' does not exist", OutputVariableProperty, outputVariable), "", 0, out cancel);

                    return DTSValidationStatus.VS_ISBROKEN;
                }
            }

            // Input columns whose upstream lineage no longer exists send the component to
            // ReinitializeMetaData.
            if (!ComponentMetaData.AreInputColumnsValid)
            {
                return DTSValidationStatus.VS_NEEDSNEWMETADATA;
            }

            // Either the output shape or the input shape is accepted; anything else asks for new
            // metadata.
            if (!ValidateOutputColumn())
            {
                ComponentMetaData.FireWarning(0, ComponentMetaData.Name, "The output column collection is invalid and will need to be reset.", "", 0);

                return DTSValidationStatus.VS_NEEDSNEWMETADATA;
            }

            return base.Validate();
        }

        public override void ReinitializeMetaData()
        {
            // Dropping stale input columns first lets the shape check below see only live columns.
            ComponentMetaData.RemoveInvalidInputColumns();
            
            base.ReinitializeMetaData();

            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];
            IDTSInput100 input = ComponentMetaData.InputCollection[0];
            // When neither shape is valid, both column collections are cleared and the default
            // RowNumber output column is rebuilt, so any user-chosen input column is lost.
            if (!ValidateOutputColumn())
            {
                output.OutputColumnCollection.RemoveAll();
                input.InputColumnCollection.RemoveAll();
                AddRowNumberColumn();
            }
        }

        public override void PreExecute()
        {
            IDTSInput100 input = ComponentMetaData.InputCollection[0];

            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];
            
            // One selected input column means numbers overwrite that column; otherwise they go
            // into the first output column.
            if (input.InputColumnCollection.Count == 1)
            {
                IDTSInputColumn100 inputcol = input.InputColumnCollection[0];
                _rowNumberBufferColumnIndex = BufferManager.FindColumnByLineageID(input.Buffer, inputcol.LineageID);
            }
            else
            {
                IDTSOutputColumn100 outputCol = output.OutputColumnCollection[0];
                _rowNumberBufferColumnIndex = BufferManager.FindColumnByLineageID(input.Buffer, outputCol.LineageID);
            }

            _seed = Convert.ToInt32(ComponentHelper.GetPropertyValue(SeedProperty, ComponentMetaData));
            // With Seed 10 and Increment 5, the first row gets 10.
            _rowNumber = _seed;
            // Reset on every execution so that values left from an earlier run don't affect
            // PostExecute.
            _rowsNumbered = false;
            _increment = Convert.ToInt32(ComponentHelper.GetPropertyValue(IncrementProperty, ComponentMetaData));
        }

        public override void PostExecute()
        {
            // The counter is always one increment ahead after the last row, so step it back to the
            // last number issued; when no row was processed it still equals the seed and is kept.
            // A counter that wrapped back to the seed was still advanced, so rows decide.
            if (_rowsNumbered)
            {
                // Example: Seed 10 and Increment 5 over three rows writes 10, 15 and 20 and leaves
                // the counter at 25; stepping back gives 20.
                _rowNumber = _rowNumber - _increment;
            }

            object outputVariable = ComponentHelper.GetPropertyValue(OutputVariableProperty, ComponentMetaData);

            if ((outputVariable != null) && (outputVariable.ToString().Length > 0))
            {
                IDTSVariables100 writeVariables = null;

                // Takes a write lock on the named variable; Unlock in the finally block releases
                // it.
                VariableDispenser.LockOneForWrite(outputVariable.ToString(), ref writeVariables);

                try
                {
                    if (writeVariables.Count > 0)
                    {
                        IDTSVariable100 var = writeVariables[0];
                        // Converts to the variable's current value type, so an Int64 variable
                        // receives a long and a String variable receives text such as "20".
                        writeVariables[0].Value = Convert.ChangeType(_rowNumber, var.Value.GetType());
                    }
                }
                finally
                {
                    // Unlock runs whether or not a variable was returned or the conversion threw,
                    // so the write lock never outlives this method.
                    writeVariables.Unlock();
                }
            }
        }

        /// <summary>
        /// May be called once per buffer, so the counter carries on across buffers instead of
        /// restarting.
        /// </summary>
        public override void ProcessInput(int inputID, PipelineBuffer buffer)
        {
            while (buffer.NextRow())
            {
                // Writes the number before advancing, which keeps _rowNumber one increment ahead
                // of the last row.
                buffer.SetInt32(_rowNumberBufferColumnIndex, _rowNumber);
                _rowsNumbered = true;
                _rowNumber += _increment;
            }
        }

        #region Helper Methods       

        private void SetCustomPropertyValues(IDTSCustomProperty100 customProperty)
        {
            // Validation matches only on this name; the description and value are informational.
            customProperty.Name = RowNumberProperty;
            customProperty.Description = "Row Number Column Indicator";

            customProperty.Value = RowNumberProperty;
        }

        private void AddRowNumberColumn()
        {
            // Assumes ProvideComponentProperties has already created the output.
            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];

            IDTSOutputColumn100 outputColumn = output.OutputColumnCollection.New();

            outputColumn.Name = RowNumberProperty;
            outputColumn.SetDataTypeProperties(DataType.DT_I4, 0, 0, 0, 0);

            IDTSCustomProperty100 customProperty = outputColumn.CustomPropertyCollection.New();
            SetCustomPropertyValues(customProperty);
        }

        /// <summary>
        /// True when the output holds exactly one DT_I4 column whose only custom property is named
        /// RowNumber, or when the input holds exactly one read-write DT_I4 column tagged the same
        /// way; an extra output column, for example, fails the first test.
        /// </summary>
        private bool ValidateOutputColumn()
        {
            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];
            IDTSInput100 input = ComponentMetaData.InputCollection[0];
            if (
            (output.OutputColumnCollection.Count == 1) &&
            (output.OutputColumnCollection[0].DataType == DataType.DT_I4) &&
            (output.OutputColumnCollection[0].CustomPropertyCollection.Count == 1) &&
            (output.OutputColumnCollection[0].CustomPropertyCollection[0].Name == RowNumberProperty)
            )
            {
                return true;
            }
            else if ((input.InputColumnCollection.Count == 1) &&
                (input.InputColumnCollection[0].UsageType == DTSUsageType.UT_READWRITE)&&
            (input.InputColumnCollection[0].DataType == DataType.DT_I4) &&
            (input.InputColumnCollection[0].CustomPropertyCollection.Count == 1) &&
            (input.InputColumnCollection[0].CustomPropertyCollection[0].Name == RowNumberProperty)
            )
            {
                return true;
            }
            return false;
        }

        #endregion

        #endregion
    }
}
