/*
 * Writes a CRC-32 of chosen input columns into one Int32 column of a synchronous SSIS data flow
 * transform. ProvideComponentProperties builds the single input, the synchronous output and its
 * checksum column. Validate and the Insert/Delete overrides keep that shape, and PreExecute maps
 * lineage IDs to buffer indexes. ProcessInput uses those indexes for every row, feeding each value
 * through AppendValue into one shared Crc32 that is reset per row.
 */
using System;
using System.Globalization;
using System.IO.Hashing;
using System.Text;

using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Pipeline.ChecksumTransform
{
    /// <summary>
    /// Adds to each row a CRC-32 of the chosen (read-only) input columns' values, in column order.
    /// </summary>
    [DtsPipelineComponent(DisplayName = "Checksum",
                      Description = "Checksum Transformation",
                      IconResource = "Elmelio.Dts.Pipeline.ChecksumTransform.ChecksumTransform.ico",
                      ComponentType = ComponentType.Transform,
                      CurrentVersion = 1,
                      UITypeName = "Elmelio.Dts.Pipeline.ChecksumTransform.ChecksumTransformUI, Elmelio.Dts.Pipeline.ChecksumTransform, Version=1.0.0.0, Culture=neutral, PublicKeyToken=b2ab4a111192992b")]
    public class ChecksumTransform : PipelineComponent
    {
        #region Private Variables

        /// <summary>
        /// This is the name of the sole output column; Validate checks only that column's count and
        /// type, not its name.
        /// </summary>
        private const string ChecksumColumnName = "Checksum";

        /// <summary>
        /// Holds buffer indexes in input-column order, filled by PreExecute. That order decides the
        /// hash, so reordering the columns changes every checksum.
        /// </summary>
        private int[] _inputBufferColumnIndexes;
        /// <summary>
        /// Index of the checksum column within the input's buffer, which the synchronous output
        /// shares.
        /// </summary>
        private int _checksumBufferColumnIndex;
        /// <summary>
        /// A single hasher serves every row; ProcessInput resets it before each one.
        /// </summary>
        private readonly Crc32 _crc = new Crc32();

        #endregion

        #region Public Methods

        public override void ProvideComponentProperties()
        {
            ComponentHelper.SetStaticComponentMetaData(ComponentMetaData);

            IDTSInput100 input = ComponentMetaData.InputCollection.New();
            input.Name = "Checksum Input";
            input.Description = "Rows whose chosen columns are checksummed.";

            IDTSOutput100 output = ComponentMetaData.OutputCollection.New();
            output.Name = "Checksum Output";
            // Synchronous: the checksum column is added to the input's buffer.
            output.SynchronousInputID = input.ID;
            // Exclusion group 0 lets every input row reach the output.
            output.ExclusionGroup = 0;

            IDTSOutputColumn100 outputColumn = output.OutputColumnCollection.New();
            outputColumn.Name = ChecksumColumnName;
            // DT_I4 with zero length, precision, scale and code page is a plain four-byte signed
            // integer, as Validate requires.
            outputColumn.SetDataTypeProperties(DataType.DT_I4, 0, 0, 0, 0);
        }

        /// <summary>
        /// Chosen columns are only read, so read-write is refused.
        /// </summary>
        [CLSCompliant(false)]
        public override IDTSInputColumn100 SetUsageType(int inputID, IDTSVirtualInput100 virtualInput, int lineageID, DTSUsageType usageType)
        {
            if (usageType == DTSUsageType.UT_READWRITE)
                throw new Exception(string.Format("Invalid UsageType for column '{0}'. Input column UsageType must be set to read-only.",
                    virtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(lineageID).Name));

            // Read-only and ignored usage fall through to the base, which adds or removes the
            // input column.
            return base.SetUsageType(inputID, virtualInput, lineageID, usageType);
        }

        [CLSCompliant(false)]
        public override IDTSInput100 InsertInput(DTSInsertPlacement insertPlacement, int inputID)
        {
            // Validate, PreExecute and ProcessInput all index the single input and output at 0.
            // Adding or removing an input or output is therefore handed to ComponentHelper.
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
        public override DTSValidationStatus Validate()
        {
            // Index 0 relies on the one input and one output created in
            // ProvideComponentProperties.
            IDTSInput100 input = ComponentMetaData.InputCollection[0];
            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];

            // ProcessInput writes this one column with SetInt32, so both its count and its DT_I4
            // type must hold.
            if (output.OutputColumnCollection.Count != 1 || output.OutputColumnCollection[0].DataType != DataType.DT_I4)
            {
                ComponentHelper.PostError(ComponentMetaData, "The output must hold exactly one four-byte integer column for the checksum.");
                return DTSValidationStatus.VS_ISBROKEN;
            }

            if (input.InputColumnCollection.Count == 0)
            {
                ComponentHelper.PostError(ComponentMetaData, "Please select input columns.");
                return DTSValidationStatus.VS_ISBROKEN;
            }

            for (int i = 0; i < input.InputColumnCollection.Count; i++)
            {
                // This repeats the SetUsageType rule for columns whose usage was set without going
                // through that override.
                if (input.InputColumnCollection[i].UsageType != DTSUsageType.UT_READONLY)
                {
                    ComponentHelper.PostErrorFormat(ComponentMetaData, "Input column '{0}' must be read-only.", input.InputColumnCollection[i].Name);
                    return DTSValidationStatus.VS_ISBROKEN;
                }
            }

            // Columns whose upstream lineage has gone are removed by ReinitializeMetaData.
            if (!ComponentMetaData.AreInputColumnsValid)
            {
                return DTSValidationStatus.VS_NEEDSNEWMETADATA;
            }

            // The base validation runs only after all of these checks pass.
            return base.Validate();
        }

        public override void ReinitializeMetaData()
        {
            ComponentMetaData.RemoveInvalidInputColumns();

            base.ReinitializeMetaData();
        }

        public override void PreExecute()
        {
            IDTSInput100 input = ComponentMetaData.InputCollection[0];
            IDTSOutput100 output = ComponentMetaData.OutputCollection[0];

            // Lineage IDs are resolved once per execution, because buffer positions differ from
            // positions in the column collection.
            _inputBufferColumnIndexes = new int[input.InputColumnCollection.Count];
            for (int i = 0; i < _inputBufferColumnIndexes.Length; i++)
            {
                _inputBufferColumnIndexes[i] = BufferManager.FindColumnByLineageID(input.Buffer, input.InputColumnCollection[i].LineageID);
            }

            // Looked up in input.Buffer because a synchronous output adds its columns to the
            // input's buffer.
            _checksumBufferColumnIndex = BufferManager.FindColumnByLineageID(input.Buffer, output.OutputColumnCollection[0].LineageID);
        }

        public override void ProcessInput(int inputID, PipelineBuffer buffer)
        {
            while (buffer.NextRow())
            {
                // Resetting per row keeps each checksum limited to that row's values.
                _crc.Reset();
                foreach (int columnIndex in _inputBufferColumnIndexes)
                {
                    // Nulls are tested first so AppendValue can tag them apart from empty values.
                    AppendValue(buffer.IsNull(columnIndex) ? null : buffer[columnIndex]);
                }
                // The unsigned CRC-32 is stored bit for bit in the Int32 column.
                buffer.SetInt32(_checksumBufferColumnIndex, unchecked((int)_crc.GetCurrentHashAsUInt32()));
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// A null adds one 0 byte; any other value adds a 1 byte, its byte length and its bytes
        /// (byte arrays as they are, other values as invariant text in UTF-8), so that neither a
        /// null and an empty value nor values moved across a column boundary give the same input.
        /// </summary>
        private void AppendValue(object value)
        {
            if (value == null)
            {
                _crc.Append(new byte[] { 0 });
                return;
            }

            byte[] bytes = value as byte[];
            if (bytes == null)
            {
                IFormattable formattable = value as IFormattable;
                // DateTime uses the round-trip "o" format and double or float use "R". Values that
                // differ only in ticks or low digits therefore give different text. Other
                // formattable values use the general format.
                string format = value is DateTime ? "o" : (value is double || value is float) ? "R" : null;
                // Formattable values use invariant culture, so 1234.5 becomes "1234.5" under any
                // locale. Strings and other values use ToString.
                string text = formattable != null ? formattable.ToString(format, CultureInfo.InvariantCulture) : value.ToString();
                bytes = Encoding.UTF8.GetBytes(text);
            }

            _crc.Append(new byte[] { 1 });
            // BitConverter writes the four-byte length in machine byte order. On little-endian
            // hardware the text "ab" adds 01, then 02 00 00 00, then 61 62.
            _crc.Append(BitConverter.GetBytes(bytes.Length));
            _crc.Append(bytes);
        }

        #endregion
    }
}
