/*
 * Tests the Row Number transform in two ways: through the example command, which prints the
 * numbered rows, and through Flow, a small harness that wires a two-column source to the
 * transform. The harness runs PreExecute, ProcessInput and PostExecute by hand over one buffer.
 * The rule tests change one thing in a fresh Flow, such as a column's usage or type, a property
 * value or an upstream column. They then check what Validate reports and how ReinitializeMetaData
 * repairs it. They also check the numbers written to the buffer and the last number written to
 * User::LastRow.
 */
using System.IO;
using System.Linq;
using Elmelio.Dts.Example;
using Elmelio.Dts.Pipeline.RowNumberTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Xunit;

namespace Elmelio.Dts.Tests
{
    public class RowNumberTransformTests
    {
        #region Job

        [Fact]
        public void Example_NumbersRowsFromSeedByIncrementAndWritesLastNumberToVariable()
        {
            StringWriter output = new StringWriter();

            // Three rows from seed 10 with increment 5 get 10, 15 and 20, and the last, 20, goes
            // to User::LastRow.
            int exitCode = RowNumberCommand.Execute(new[] { "columns=Name,City", "row=Ann,Paris", "row=Bob,Rome", "row=Cy,Oslo", "seed=10", "increment=5", "variable=User::LastRow" }, output);

            Assert.Equal(0, exitCode);
            string[] lines = output.ToString().Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "Validation: VS_ISVALID", "Name\tCity\tRowNumber", "Ann\tParis\t10", "Bob\tRome\t15", "Cy\tOslo\t20", "User::LastRow = 20" }, lines);
        }

        #endregion

        #region Rules

        [Fact]
        public void ExistingReadWriteInt32Column_IsNumberedInsteadOfNewColumn()
        {
            Flow flow = new Flow();
            IDTSVirtualInput100 virtualInput = flow.Input.GetVirtualInput();
            // Marking the Int32 Id column read-write makes the transform number into that column
            // instead of its own output column.
            flow.Transform.SetUsageType(flow.Input.ID, virtualInput, flow.IdColumn.LineageID, DTSUsageType.UT_READWRITE);

            Assert.Equal(DTSValidationStatus.VS_ISVALID, flow.Transform.Validate());
            PipelineBuffer buffer = flow.Run("Ann", "Bob");

            // Buffer indexes are looked up by lineage ID, because the column's position in the
            // buffer is not fixed by this code.
            int idIndex = flow.Transform.BufferManager.FindColumnByLineageID(flow.Input.Buffer, flow.IdColumn.LineageID);
            int newIndex = flow.Transform.BufferManager.FindColumnByLineageID(flow.Input.Buffer, flow.Output.OutputColumnCollection[0].LineageID);
            Assert.Equal(new object[] { 1, 2 }, buffer.Rows.Select(r => r[idIndex]));
            // The transform's own RowNumber column stays null in each row, since the numbers went
            // to Id.
            Assert.All(buffer.Rows, r => Assert.Null(r[newIndex]));
        }

        [Fact]
        public void ReadOnlyColumn_IsRefused()
        {
            Flow flow = new Flow();

            // Read-only usage is refused with an exception. The next line checks that the failed
            // call left no input column behind.
            Assert.Throws<System.Exception>(() => flow.Transform.SetUsageType(flow.Input.ID, flow.Input.GetVirtualInput(), flow.IdColumn.LineageID, DTSUsageType.UT_READONLY));
            Assert.Equal(0, flow.Input.InputColumnCollection.Count);
        }

        [Theory]
        [InlineData("Seed", "ten", "The Seed property value is invalid.")]
        [InlineData("Increment", "5x", "The Increment property value is invalid.")]
        [InlineData("OutputVariable", "User::Missing", "The Variable 'User::Missing' does not exist")]
        public void Validate_ReportsBadPropertyAsBroken(string property, string value, string expected)
        {
            Flow flow = new Flow();
            // Replaces a valid value with text that cannot be read for its property, or names a
            // variable the package does not hold.
            flow.Component.CustomPropertyCollection[property].Value = value;

            Assert.Equal(DTSValidationStatus.VS_ISBROKEN, flow.Transform.Validate());
            // Exactly one error is raised, and it names the bad property or variable.
            Assert.Contains(expected, Assert.Single(flow.DataFlow.Errors));
        }

        [Fact]
        public void BrokenRowNumberColumn_IsReportedAndRebuiltByReinitializeMetaData()
        {
            Flow flow = new Flow();
            // Changing the output column from Int32 to a string makes Validate ask for new
            // metadata, with a single warning instead of an error.
            flow.Output.OutputColumnCollection[0].SetDataTypeProperties(DataType.DT_WSTR, 10, 0, 0, 0);

            Assert.Equal(DTSValidationStatus.VS_NEEDSNEWMETADATA, flow.Transform.Validate());
            Assert.Single(flow.DataFlow.Warnings);

            flow.Transform.ReinitializeMetaData();

            Assert.Equal(DTSValidationStatus.VS_ISVALID, flow.Transform.Validate());
            // ReinitializeMetaData replaces the column: a single output column named RowNumber of
            // type DT_I4 remains.
            IDTSOutputColumn100 column = Assert.Single(flow.Output.OutputColumnCollection.Cast<IDTSOutputColumn100>());
            Assert.Equal("RowNumber", column.Name);
            Assert.Equal(DataType.DT_I4, column.DataType);
        }

        [Fact]
        public void InputColumnWhoseUpstreamColumnHasGone_NeedsNewMetadataAndIsDroppedByReinitializeMetaData()
        {
            Flow flow = new Flow();
            flow.Transform.SetUsageType(flow.Input.ID, flow.Input.GetVirtualInput(), flow.IdColumn.LineageID, DTSUsageType.UT_READWRITE);
            // The input column still refers to the lineage ID of a source column that no longer
            // exists.
            flow.Source.OutputColumnCollection.RemoveObjectByID(flow.IdColumn.ID);

            Assert.Equal(DTSValidationStatus.VS_NEEDSNEWMETADATA, flow.Transform.Validate());

            flow.Transform.ReinitializeMetaData();

            // ReinitializeMetaData removes the orphaned input column, after which the component
            // validates again.
            Assert.Equal(0, flow.Input.InputColumnCollection.Count);
            Assert.Equal(DTSValidationStatus.VS_ISVALID, flow.Transform.Validate());
        }

        [Theory]
        [InlineData(10, 1, 0, 10)]
        [InlineData(100, -3, 4, 91)]
        [InlineData(0, int.MinValue, 2, int.MinValue)]
        public void PostExecute_WritesLastRowNumberOrSeedWithNoRowsToVariable(int seed, int increment, int rows, int expected)
        {
            Flow flow = new Flow();
            flow.Component.CustomPropertyCollection["Seed"].Value = seed;
            flow.Component.CustomPropertyCollection["Increment"].Value = increment;
            flow.Component.CustomPropertyCollection["OutputVariable"].Value = "User::LastRow";

            flow.Run(Enumerable.Repeat("Ann", rows).ToArray());

            // With no rows, the variable receives the seed, as in the first case where 10 is
            // expected.
            Assert.Equal(expected, flow.Variables["User::LastRow"].Value);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A source with a string column Name and an Int32 column Id, joined to a Row Number
        /// transform; the package holds the Int32 variable User::LastRow.
        /// </summary>
        private sealed class Flow
        {
            public readonly Variables Variables = new Variables("\\Package");
            public readonly DataFlow DataFlow;
            public readonly IDTSOutput100 Source;
            public readonly IDTSOutputColumn100 IdColumn;
            public readonly RowNumberTransform Transform = new RowNumberTransform();
            public readonly IDTSComponentMetaData100 Component;
            public readonly IDTSInput100 Input;
            public readonly IDTSOutput100 Output;

            public Flow()
            {
                // The variable holds an Int32 0, matching the int values that PostExecute is
                // expected to write.
                Variables.Add("User", "LastRow", 0);
                DataFlow = new DataFlow(new VariableDispenser(Variables));
                // A bare component with a single new output stands in as the upstream source of
                // the columns.
                Source = DataFlow.AddComponent("Source").OutputCollection.New();
                IDTSOutputColumn100 name = Source.OutputColumnCollection.New();
                name.Name = "Name";
                name.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
                IdColumn = Source.OutputColumnCollection.New();
                IdColumn.Name = "Id";
                IdColumn.SetDataTypeProperties(DataType.DT_I4, 0, 0, 0, 0);

                Component = DataFlow.AddComponent(Transform);
                // Called after AddComponent, because the input and output read on the next lines
                // exist only after this call.
                Transform.ProvideComponentProperties();
                Input = Component.InputCollection[0];
                Output = Component.OutputCollection[0];
                DataFlow.Connect(Source, Input);
            }

            public PipelineBuffer Run(params string[] names)
            {
                // Each row supplies a Name and an Id of 0; numbers are written into the buffer
                // during ProcessInput.
                PipelineBuffer buffer = DataFlow.CreateBuffer(Input, names.Select(n => new object[] { n, 0 }));
                // Called in the runtime's order: PreExecute before any buffer, then PostExecute
                // after the last, which is when the variable is written.
                Transform.PreExecute();
                Transform.ProcessInput(Input.ID, buffer);
                Transform.PostExecute();
                return buffer;
            }
        }

        #endregion
    }
}
