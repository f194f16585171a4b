/*
 * Each test builds an Editor, then ticks or unticks columns in a column list or edits cells in the
 * settings grid, and checks that the transform's input columns, output columns, list ticks and
 * grid rows stay in step. An Editor is a data flow whose source has two string columns, wired into
 * a Checksum transform and opened in ChecksumTransformUIForm. The using block disposes each
 * Editor, and with it the form, when its test ends.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Xunit;

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The column-mapping rules the Checksum editor rests on (DtsTransformControlsContainer in
    /// InputColumnSelection mode), through ChecksumTransformUIForm.
    /// </summary>
    public class ColumnMappingTests
    {
        /// <summary>
        /// Row index 1 is City because the Editor creates the source columns in the order Name,
        /// City. One tick is expected to give exactly one read-only input column and a matching
        /// grid row.
        /// </summary>
        [Fact]
        public void TickingAColumn_MakesItAReadOnlyInputColumnAndAGridRow()
        {
            using (Editor editor = new Editor())
            {
                editor.List.SetRowSelectedByIndex(1, true);

                IDTSInputColumn100 column = Assert.Single(editor.Input.InputColumnCollection.Cast<IDTSInputColumn100>());
                Assert.Equal("City", column.Name);
                Assert.Equal(DTSUsageType.UT_READONLY, column.UsageType);
                Assert.Equal(new[] { "City" }, editor.GridRows());
            }
        }

        /// <summary>
        /// Runs the removal both ways: false unticks the list row, true deletes the City row from
        /// the grid's context menu.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UntickingTheColumnOrDeletingItsRow_RemovesIt(bool deleteRow)
        {
            using (Editor editor = new Editor())
            {
                // Both columns are ticked so that removing City must leave Name behind, in the
                // collection and in the grid.
                editor.List.SetRowSelectedByIndex(0, true);
                editor.List.SetRowSelectedByIndex(1, true);

                if (deleteRow)
                {
                    // ClearSelection runs first so that only City's row is selected when Delete is
                    // clicked. The menu item is looked up by its name.
                    DataGridView grid = editor.Container.ColumnSettings.Settings;
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    grid.ContextMenuStrip.Items["deleteToolStripMenuItem"].PerformClick();
                }
                else
                {
                    editor.List.SetRowSelectedByIndex(1, false);
                }

                Assert.Equal(new[] { "Name" }, editor.Input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name));
                Assert.Equal(new[] { "Name" }, editor.GridRows());
                // Deleting the grid row is expected to untick the list row as well.
                Assert.False(editor.List.RowSelected(1));
            }
        }

        /// <summary>
        /// Adds a second list over the same input. A tick in either list is expected to land in the
        /// one input collection and grid, in the order the ticks were made.
        /// </summary>
        [Fact]
        public void SecondColumnList_GetsItsOwnTypeAndSelectionHandler()
        {
            using (Editor editor = new Editor())
            {
                editor.Container.AddColumnsControl("More Input Columns", editor.Input, UIColumnType.InputVirtualInputColumns);
                // Index 0 is the list the form set up, held in List, so index 1 is the one just
                // added.
                DtsColumnsForm second = editor.Container.ColumnsControlContainer.ColumnsControlCollection[1];

                second.SetRowSelectedByIndex(1, true);
                editor.List.SetRowSelectedByIndex(0, true);

                Assert.Equal(new[] { "City", "Name" }, editor.Input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name));
                Assert.Equal(new[] { "City", "Name" }, editor.GridRows());
            }
        }

        [Fact]
        public void PickingAColumnInTheGridsSelectorCell_MakesItAnInputColumn()
        {
            using (Editor editor = new Editor())
            {
                editor.List.SetRowSelectedByIndex(1, true);
                DataGridView grid = editor.Container.ColumnSettings.Settings;
                // NewRowIndex is the grid's blank new row, and cell 0 is its column selector cell.
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];

                // BeginEdit returns true only if editing started, and only then does
                // EditingControl hold the selector.
                Assert.True(grid.BeginEdit(true));
                DataGridViewColumnSelectorEditingControl selector = Assert.IsType<DataGridViewColumnSelectorEditingControl>(grid.EditingControl);
                // Setting SelectedItem, with no EndEdit, is expected to add Name as an input
                // column and tick its list row.
                selector.SelectedItem = "Name";

                Assert.Equal(new[] { "City", "Name" }, editor.Input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name));
                Assert.True(editor.List.RowSelected(0));
            }
        }

        [Fact]
        public void PickingAnOperationInTheGridsOperationCell_RaisesChangedSettingsRow()
        {
            using (Editor editor = new Editor())
            {
                editor.List.SetRowSelectedByIndex(1, true);
                // The operation column is built here: two operations with the ids 1 and 2, so
                // choosing index 1 ("Not equal") should store 2.
                OperationCollection operations = new OperationCollection();
                operations.Add(new OperationClass(1, "Equal"));
                operations.Add(new OperationClass(2, "Not equal"));
                DataGridViewOperationColumn operationColumn = new DataGridViewOperationColumn { Name = "Operation", Tag = "CustomProperty", Operations = operations };
                editor.Container.ColumnSettings.AddColumn(operationColumn);
                ChangedSettingsRowEventArgs changed = null;
                editor.Container.ColumnSettings.ChangedSettingsRow += (sender, e) => changed = e;
                DataGridView grid = editor.Container.ColumnSettings.Settings;
                // Row 0 is City's row, the only row after the tick.
                grid.CurrentCell = grid.Rows[0].Cells[operationColumn.Index];

                Assert.True(grid.BeginEdit(true));
                // The ChangedSettingsRow event is expected as soon as the index changes, before
                // any EndEdit.
                Assert.IsType<DataGridViewOperationEditingControl>(grid.EditingControl).SelectedIndex = 1;

                Assert.NotNull(changed);
                Assert.Same(operationColumn, changed.Column);
                Assert.Equal(0, changed.RowIndex);
                Assert.Equal(2, ((DataGridViewOperationCell)grid.CurrentCell).OperationValue);
            }
        }

        [Fact]
        public void EditingAnOutputColumnNameCell_RenamesTheOutputColumn()
        {
            using (Editor editor = new Editor())
            {
                // IncludeDataLengthColumn is set before SetupControl rebuilds the controls in
                // output-properties mode. The list is then read again from the collection because
                // the List field was taken before this setup.
                editor.Container.IncludeDataLengthColumn = true;
                editor.Container.SetupControl(UIComponentType.InputColumnSelectionWithOutputProperties, editor.Input, editor.Output, null);
                editor.Container.ColumnsControlContainer.ColumnsControlCollection[0].SetRowSelectedByIndex(1, true);
                DataGridView grid = editor.Container.ColumnSettings.Settings;
                grid.CurrentCell = grid.Rows[0].Cells["OutputColumnName"];

                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = "Town";
                // EndEdit commits the typed text. The renamed column is expected to be the last
                // output column.
                Assert.True(grid.EndEdit());

                Assert.Equal("Town", editor.Output.OutputColumnCollection.Cast<IDTSOutputColumn100>().Last().Name);
            }
        }

        [Fact]
        public void TickingAColumnWhoseOutputLinkFails_LeavesNeitherAnInputNorAnOutputColumn()
        {
            using (Editor editor = new Editor())
            {
                // Names the output column property that is meant to hold the input column's ID.
                // The test expects linking to fail on a tick, and the tick then to be undone on
                // both sides.
                editor.Container.OutputColumnPropertyInputColumnID = "InputColumnID";
                editor.Container.SetupControl(UIComponentType.InputColumnSelectionWithOutputProperties, editor.Input, editor.Output, null);
                // The count is taken after SetupControl, so the assertion compares against what
                // setup left, not against zero.
                int outputColumns = editor.Output.OutputColumnCollection.Count;

                editor.Container.ColumnsControlContainer.ColumnsControlCollection[0].SetRowSelectedByIndex(1, true);

                Assert.Empty(editor.Input.InputColumnCollection.Cast<IDTSInputColumn100>());
                Assert.Equal(outputColumns, editor.Output.OutputColumnCollection.Count);
            }
        }

        /// <summary>
        /// The editor of a Checksum transform fed by a source with the string columns Name and City.
        /// </summary>
        private sealed class Editor : System.IDisposable
        {
            /// <summary>
            /// Input and Output are the Checksum component's first input and output. Container is
            /// the form's single DtsTransformControlsContainer, and List is its first column list.
            /// </summary>
            public readonly IDTSInput100 Input;
            public readonly IDTSOutput100 Output;
            public readonly DtsTransformControlsContainer Container;
            public readonly DtsColumnsForm List;
            /// <summary>
            /// Created with the Editor and released in Dispose.
            /// </summary>
            private readonly ChecksumTransformUIForm _form = new ChecksumTransformUIForm();

            public Editor()
            {
                DataFlow dataFlow = new DataFlow(new VariableDispenser(new Variables("\\Package")));
                // One output with two DT_WSTR columns of length 50, in the order Name, City, which
                // the tests' row indexes 0 and 1 depend on.
                IDTSOutput100 source = dataFlow.AddComponent("Source").OutputCollection.New();
                foreach (string name in new[] { "Name", "City" })
                {
                    IDTSOutputColumn100 column = source.OutputColumnCollection.New();
                    column.Name = name;
                    column.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
                }
                ChecksumTransform checksum = new ChecksumTransform();
                IDTSComponentMetaData100 component = dataFlow.AddComponent(checksum);
                // ProvideComponentProperties runs after AddComponent so that the component has the
                // input and output read at index 0 below.
                checksum.ProvideComponentProperties();
                Input = component.InputCollection[0];
                Output = component.OutputCollection[0];
                // The source is connected before Initialize so the form sees upstream columns to
                // list.
                dataFlow.Connect(source, Input);

                ServiceContainer services = new ServiceContainer();
                // The form gets its IErrorCollectionService from this container during Initialize.
                services.AddService(typeof(IErrorCollectionService), new ErrorCollectionService(dataFlow));
                _form.Initialize(component, services);
                // Single throws if the form holds no container or more than one.
                Container = _form.Controls.OfType<DtsTransformControlsContainer>().Single();
                List = Container.ColumnsControlContainer.ColumnsControlCollection[0];
            }

            public string[] GridRows()
            {
                // Returns cell 0 of each grid row in grid order, skipping the blank new row.
                return Container.ColumnSettings.Settings.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray();
            }

            public void Dispose()
            {
                _form.Dispose();
            }
        }
    }
}
