/*
 * Shows an editable grid of per-column settings for a Dts pipeline component's design UI and
 * reports edits and deletions to its owner through two events. Callers build the columns with
 * AddColumn, then add one row per pipeline column with AddColumnRow or AddUpdateColumnRow. Each
 * row is keyed by a lineage or external column ID kept in a key cell's Tag, so a repeated call
 * returns the existing row. Columns tagged "CustomProperty" take the values of custom properties
 * with the same name. Edits reach ChangedSettingsRow from the dirty-state or value-changed
 * handler, and removed rows are announced through DeleteSettingsRow just before they leave the
 * grid.
 */
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Elmelio.Dts.Component;

namespace Elmelio.Dts.Design.Controls
{
    [ToolboxItem(false)]
    [LicenseProvider(typeof(LibraryLicenseProvider))]
    public class DtsColumnSettingsControl : UserControl
    {
        /// <summary>
        /// Set only while DeleteSettingsRows removes a row, so the dirty-state handler reports no
        /// edit for a row that is going away.
        /// </summary>
        bool _deletingRows;
        /// <summary>
        /// Set by the dirty-state handler and cleared when a cell edit ends; while it is set, the
        /// value-changed handler does not report the same edit a second time.
        /// </summary>
        bool _dirtyStateNoticed;
        /// <summary>
        /// Chooses which named column holds the row key in GetColumnIndex, so it must be set before
        /// any AddColumnRow call.
        /// </summary>
        UIComponentType _uicomponentType;

        private Panel pnlContainer;
        private DataGridView dgSettings;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private IContainer components = null;

        public DtsColumnSettingsControl()
        {
            // Validate throws when the license provider grants no license, so InitializeComponent
            // never builds the grid for an unlicensed use.
            LicenseManager.Validate(typeof(DtsColumnSettingsControl), this);
            InitializeComponent();
        }

        public DataGridView Settings
        {
            get { return dgSettings; }
            set { dgSettings = value; }
        }

        public UIComponentType UIComponentType
        {
            get { return _uicomponentType; }
            set { _uicomponentType = value; }
        }

        public event ChangedSettingsRowEventHandler ChangedSettingsRow;
        /// <summary>
        /// The grid, not this control, is passed as sender, and nothing is raised when no handler
        /// is subscribed.
        /// </summary>
        protected virtual void OnChangedSettingsRow(DataGridViewColumn column, Int32 rowIndex, Object value)
        {
            if (ChangedSettingsRow != null)
            {
                ChangedSettingsRowEventArgs args = new ChangedSettingsRowEventArgs(column, rowIndex, value);
                ChangedSettingsRow(dgSettings, args);
            }

        }

        public event DeleteSettingsRowEventHandler DeleteSettingsRow;
        protected virtual void OnDeleteSettingsRow(Int32 index)
        {
            if (DeleteSettingsRow != null)
            {
                DeleteSettingsRowEventArgs args = new DeleteSettingsRowEventArgs(index);
                DeleteSettingsRow(dgSettings, args);
            }
        }

        #region Add Column Settings
        /// <summary>
        /// Keeps a ready-made column's own name, header text and width, so its width only grows
        /// when the measured header needs more room.
        /// </summary>
        public void AddColumn(DataGridViewColumn column)
        {
            AddColumn(column,
                       column.Name,
                       column.HeaderText,
                       DtsColumnSettingsType.ColumnSupplied,
                       column.Width,
                       null, null);
        }

        public void AddColumn(String name, String title, DtsColumnSettingsType columnType, Int32 minWidth)
        {
            AddColumn(null, name, title, columnType, minWidth, null, null);
        }

        /// <summary>
        /// Builds a combo box column with no fixed items; columnNames is not used by this kind.
        /// </summary>
        public void AddColumn(String name, String title, Int32 minWidth, UIColumnNameCollection columnNames)
        {
            AddColumn(null, name, title, DtsColumnSettingsType.ComboBox, minWidth, null, columnNames);
        }

        /// <summary>
        /// Every kind except ColumnSupplied replaces the column argument with a new column; all of
        /// them take the grid's default cell style, and the check box kind takes a centred copy of
        /// it.
        /// </summary>
        public void AddColumn(DataGridViewColumn column, String name, String title, DtsColumnSettingsType columnType, Int32 minWidth, Object[] items, UIColumnNameCollection columnNames)
        {
            switch (columnType)
            {
            case DtsColumnSettingsType.TextBox:
                column = new DataGridViewTextBoxColumn();
                column.DefaultCellStyle = dgSettings.DefaultCellStyle;
                break;
            case DtsColumnSettingsType.TextBoxColumnName:
                column = new DataGridViewTextBoxColumnNameColumn();
                column.DefaultCellStyle = dgSettings.DefaultCellStyle;
                break;
            case DtsColumnSettingsType.Number:
                column = new DataGridViewNumberColumn();
                column.DefaultCellStyle = dgSettings.DefaultCellStyle;
                break;
            case DtsColumnSettingsType.CheckBox:
                DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
                checkBoxColumn.ThreeState = false;
                DataGridViewCellStyle style = new DataGridViewCellStyle(dgSettings.DefaultCellStyle);
                style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                checkBoxColumn.DefaultCellStyle = style;

                column = checkBoxColumn;
                break;
            case DtsColumnSettingsType.ComboBox:
                DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn();
                // items may be null, which leaves the list empty to be filled later.
                if (items != null)
                {
                    comboBoxColumn.Items.AddRange(items);
                }
                comboBoxColumn.DefaultCellStyle = dgSettings.DefaultCellStyle;
                column = comboBoxColumn;
                break;
            case DtsColumnSettingsType.ColumnSelectorUnique:
            case DtsColumnSettingsType.ColumnSelector:
                DataGridViewColumnSelectorColumn selectorColumn = new DataGridViewColumnSelectorColumn(columnNames);
                selectorColumn.DefaultCellStyle = dgSettings.DefaultCellStyle;
                if (columnType == DtsColumnSettingsType.ColumnSelectorUnique)
                    selectorColumn.UniqueColumnSelection = true;
                else
                    selectorColumn.UniqueColumnSelection = false;
                column = selectorColumn;
                break;
            // Only this kind uses the column argument, which must then be non-null.
            case DtsColumnSettingsType.ColumnSupplied:
                column.DefaultCellStyle = dgSettings.DefaultCellStyle;
                break;
            default:
                Debug.Assert(false, "Unknown DtsColumnSettingsType");
                break;
            }

            column.HeaderText = title;
            column.Name = name;

            // Reading Handle creates the grid's window if needed, so the text can be measured with
            // the header font set in InitializeComponent.
            Graphics g = Graphics.FromHwnd(dgSettings.Handle);
            SizeF size = g.MeasureString(column.HeaderText, dgSettings.ColumnHeadersDefaultCellStyle.Font);
            // Width is the header text width rounded, plus the style's horizontal padding, two
            // borders and 2 pixels; for example, text 50.4 wide with no padding and border 1 gives
            // 50 + 0 + 2 + 2 = 54.
            int realWidth = (Convert.ToInt32(size.Width) + column.DefaultCellStyle.Padding.Horizontal + 
                             SystemInformation.BorderSize.Width * 2 + 2);
            g.Dispose();

            // The larger width wins: minWidth 80 against a measured 54 gives 80, and minWidth 40
            // gives 54, so no header text is clipped.
            if (minWidth > realWidth)
            {
                column.Width = minWidth;
            }
            else
            {
                column.Width = realWidth;
            }

            dgSettings.Columns.Add(column);
        }
        #endregion

        #region Set Settings Row Values
        /// <summary>
        /// For each column tagged "CustomProperty", finds the custom property of the same name by
        /// linear search and copies its value into the row's cell; a column with no matching
        /// property leaves its cell untouched.
        /// </summary>
        void SetCustomProperties(IDTSCustomPropertyCollection100 customProperties, DataGridViewRow row)
        {
            foreach (DataGridViewColumn column in dgSettings.Columns)
            {
                if (column.Tag != null && column.Tag.ToString() == "CustomProperty")
                {
                    IDTSCustomProperty100 customProperty = null;
                    foreach (IDTSCustomProperty100 cp in customProperties)
                    {
                        if (cp.Name == column.Name)
                        {
                            customProperty = cp;
                            break;
                        }
                    }
                    if (customProperty != null)
                    {
                        DataGridViewCell cell = row.Cells[column.Index];

                        // Operation cells show the operation's description and keep its underlying
                        // value in OperationValue instead of the raw property value.
                        DataGridViewOperationCell operationCell = cell as DataGridViewOperationCell;
                        if (operationCell != null)
                        {
                            DataGridViewOperationColumn operationColumn = (DataGridViewOperationColumn)column;

                            OperationClass operation;
                            // A string value is read as a member name of the column's operation
                            // enumeration, and Enum.Parse throws on an unknown name; an int is
                            // looked up directly.
                            if (customProperty.Value is String)
                                operation = operationColumn.Operations.GetOperationByValue(Enum.Parse(operationColumn.Operations.EnumerationType, (String)customProperty.Value));
                            else if(customProperty.Value is int)
                                operation = operationColumn.Operations.GetOperationByValue((int)customProperty.Value);
                            else
                            {
                                // Any other type, null included, shows a message and ends the
                                // method, so columns after this one are not filled.
                                ExceptionMessageBox.Show(this, "Invalid custom property value type for operation. (SetCustomProperties:GetOperationByValue).", new ArgumentException(customProperty.Value == null ? "null" : customProperty.Value.GetType().Name));
                                return;
                            }

                            operationCell.Value = operation.Description;
                            operationCell.OperationValue = operation.Value;
                        }
                        else
                        {
                            cell.Value = customProperty.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the row whose key cell Tag holds this column's lineage ID and adds
        /// a row only when none matches, so repeated calls for one column give one row.
        /// </summary>
        [CLSCompliant(false)]
        public Int32 AddColumnRow(IDTSVirtualInputColumn100 virtualInputColumn)
        {
            Int32 columnIndex = GetColumnIndex();
            Int32 virtualLineageID = virtualInputColumn.LineageID;

            for (Int32 i = 0; i < dgSettings.Rows.Count; i++)
            {
                DataGridViewRow settingsRow = dgSettings.Rows[i];
                if (settingsRow.Cells[columnIndex].Tag != null && CommonUI.ConvertToInt(settingsRow.Cells[columnIndex].Tag) == virtualLineageID)
                    return i;
            }

            // The values fill cells from column 0 on, so the name lands in the first column while
            // the lineage ID goes into the key column's Tag.
            Int32 newRowIndex = dgSettings.Rows.Add(new object[] { virtualInputColumn.Name });
            dgSettings.Rows[newRowIndex].Cells[columnIndex].Tag = virtualLineageID;
            dgSettings.Rows[newRowIndex].Cells[columnIndex].ToolTipText = CommonUI.GetColumnToolTipText(virtualInputColumn);

            return newRowIndex;
        }

        /// <summary>
        /// Same lookup, keyed by external metadata column ID; a new row gets the external name in
        /// column 0 and the output name in column 1.
        /// </summary>
        [CLSCompliant(false)]
        public Int32 AddColumnRow(IDTSExternalMetadataColumn100 externalColumn, IDTSOutputColumn100 outputColumn)
        {
            Int32 columnIndex = GetColumnIndex();
            Int32 externalColumnID = externalColumn.ID;

            for (Int32 i = 0; i < dgSettings.Rows.Count; i++)
            {
                DataGridViewRow settingsRow = dgSettings.Rows[i];
                if (settingsRow.Cells[columnIndex].Tag != null && CommonUI.ConvertToInt(settingsRow.Cells[columnIndex].Tag) == externalColumnID)
                    return i;
            }

            Int32 newRowIndex = dgSettings.Rows.Add(new object[] { externalColumn.Name, outputColumn.Name });
            dgSettings.Rows[newRowIndex].Cells[columnIndex].Tag = externalColumnID;

            return newRowIndex;
        }

        /// <summary>
        /// Same lookup, keyed by input lineage ID; an existing row is returned unchanged, and
        /// inputCustomProperties decides whether a new row gets the input column's custom
        /// properties.
        /// </summary>
        [CLSCompliant(false)]
        public Int32 AddColumnRow(IDTSInputColumn100 inputColumn, Boolean inputCustomProperties)
        {
            Int32 columnIndex = GetColumnIndex();
            Int32 inputLineageID = inputColumn.LineageID;

            for (Int32 i = 0; i < dgSettings.Rows.Count; i++)
            {
                DataGridViewRow settingsRow = dgSettings.Rows[i];
                if (settingsRow.Cells[columnIndex].Tag != null && CommonUI.ConvertToInt(settingsRow.Cells[columnIndex].Tag) == inputLineageID)
                    return i;
            }

            Int32 newRowIndex = dgSettings.Rows.Add(new object[] { inputColumn.Name });
            dgSettings.Rows[newRowIndex].Cells[columnIndex].Tag = inputLineageID;

            DataGridViewRow row = dgSettings.Rows[newRowIndex];
            row.Cells[columnIndex].Value = inputColumn.Name;

            if (inputCustomProperties) SetCustomProperties(inputColumn.CustomPropertyCollection, row);

            return newRowIndex;
        }

        /// <summary>
        /// Maps UIComponentType to the named key column; the indexer gives null for a column that
        /// was never added, and .Index then throws.
        /// </summary>
        private Int32 GetColumnIndex()
        {
            Int32 columnIndex;
            if (_uicomponentType == UIComponentType.SourceWithExternalMetadata)
                columnIndex = dgSettings.Columns["ExternalColumnName"].Index;
            else if (_uicomponentType == UIComponentType.InputColumnSelection || _uicomponentType == UIComponentType.InputColumnSelectionWithProperties)
                columnIndex = dgSettings.Columns["InputColumnName"].Index;
            else
            {
                Debug.Assert(false, "Why is this here? Is it used? AB 20061218");
                columnIndex = dgSettings.Columns["OutputColumnName"].Index;
            }

            return columnIndex;
        }

        /// <summary>
        /// A row matches only when both its input and output key cells carry these lineage IDs, and
        /// a match is returned without being refreshed. Otherwise, rowIndex -1 appends a blank row,
        /// and any other index has its input, output, length and output-column custom property
        /// cells overwritten.
        /// </summary>
        [CLSCompliant(false)]
        public Int32 AddUpdateColumnRow(IDTSInputColumn100 inputColumn, IDTSOutputColumn100 outputColumn, Int32 rowIndex)
        {
            Int32 inputColumnIndex = dgSettings.Columns["InputColumnName"].Index;
            Int32 outputColumnIndex = dgSettings.Columns["OutputColumnName"].Index;
            Int32 inputLineageID = inputColumn.LineageID;
            Int32 outputLineageID = outputColumn.LineageID;

            for (int i = 0; i < dgSettings.Rows.Count; i++)
            {
                DataGridViewRow settingsRow = dgSettings.Rows[i];
                if (settingsRow.Cells[inputColumnIndex].Tag != null && CommonUI.ConvertToInt(settingsRow.Cells[inputColumnIndex].Tag) == inputLineageID)
                    if (settingsRow.Cells[outputColumnIndex].Tag != null && CommonUI.ConvertToInt(settingsRow.Cells[outputColumnIndex].Tag) == outputLineageID)
                        return i;
            }

            if (rowIndex == -1)
                rowIndex = dgSettings.Rows.Add();

            DataGridViewRow row = dgSettings.Rows[rowIndex];
            DataGridViewCell cell = row.Cells[inputColumnIndex];
            cell.Value = inputColumn.Name;
            cell.Tag = inputLineageID;

            cell = row.Cells[outputColumnIndex];
            cell.Value = outputColumn.Name;
            cell.Tag = outputLineageID;

            cell = row.Cells[dgSettings.Columns["OutputColumnDataLength"].Index];
            cell.Value = outputColumn.Length;

            SetCustomProperties(outputColumn.CustomPropertyCollection, row);
            return rowIndex;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes every row whose column 0 Tag equals the ID, walking backwards so a removal does
        /// not shift rows still to be checked; the uncommitted new row is skipped.
        /// </summary>
        public void RemoveRow(Int32 dtsColumnLineageID)
        {
            Int32 inputColumnIndex = 0;

            Debug.Assert(dtsColumnLineageID != -1, "RemoveRow dtsColumnID is -1 and therefore invalid.");

            for (Int32 i = dgSettings.Rows.Count - 1; i >= 0; i--)
            {
                DataGridViewRow settingsRow = dgSettings.Rows[i];
                if (!settingsRow.IsNewRow)
                {
                    Debug.Assert(settingsRow.Cells[inputColumnIndex].Tag != null, "RemoveRow Row Tag is null and therefore invalid.");

                    if (CommonUI.ConvertToInt(settingsRow.Cells[inputColumnIndex].Tag) == dtsColumnLineageID)
                    {
                        // Listeners hear of the row while it still sits at this index.
                        OnDeleteSettingsRow(settingsRow.Index);
                        dgSettings.Rows.Remove(settingsRow);
                    }
                }
            }
        }

        internal void Clear()
        {
            if (dgSettings.Columns.Count > 0) dgSettings.Columns.Clear();
            if (dgSettings.Rows.Count > 0) dgSettings.Rows.Clear();
        }
        #endregion

        #region Data Grid Events
        /// <summary>
        /// Flags the edit first, even during deletion, then reports the current cell's
        /// EditedFormattedValue, the value still pending in the editor, so listeners learn of a
        /// change such as a ticked check box before it is committed.
        /// </summary>
        void dgSettings_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            _dirtyStateNoticed = true;
            if (_deletingRows) return;

            DataGridView dgSettings = (DataGridView)sender;
            DataGridViewCell cell = dgSettings.CurrentCell;

            Int32 rowIndex = cell.RowIndex;
            Object value = cell.EditedFormattedValue;

            DataGridViewColumn column = cell.OwningColumn;
           
            OnChangedSettingsRow(column, rowIndex, value);
        }

        void dgSettings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's grid raises no CurrentCellDirtyStateChanged for a value typed in its own text box,
            // so the value is told here as the edit commits it. A grid that raised it during the edit
            // (.NET's) has told of the value itself, and the flag is cleared when the edit ends.
            DataGridViewTextBoxEditingControl textBox = dgSettings.EditingControl as DataGridViewTextBoxEditingControl;
            if (!_dirtyStateNoticed && textBox != null && textBox.EditingControlValueChanged)
                OnChangedSettingsRow(dgSettings.Columns[e.ColumnIndex], e.RowIndex, dgSettings[e.ColumnIndex, e.RowIndex].Value);
        }

        /// <summary>
        /// A combo box cell with no value gets the first item and the error is cancelled; other
        /// errors are only written to debug output. Because the event is handled, the grid does not
        /// show its own error dialog.
        /// </summary>
        void dgSettings_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (dgSettings.Columns[e.ColumnIndex].CellType.Name == "DataGridViewComboBoxCell")
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dgSettings.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.Value == null)
                {
                    cell.Value = cell.Items[0];
                    e.Cancel = true;
                    return;
                }
            }
            System.Diagnostics.Debug.WriteLine("ERROR - dgSetting_DataError");
        }
        #endregion

        #region Context Menu Click Event
        /// <summary>
        /// Dispatches on the item's Tag, and only "D" acts: the Cut, Copy and Paste tags fall
        /// through, those items being hidden and disabled, and any other tag throws.
        /// </summary>
        void contextMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            String tag = menuItem.Tag.ToString();

            switch (tag)
            {
                case "C": 
                case "V":
                case "X":
                    break;
                case "D":
                    // With MultiSelect off and full-row selection, this collection holds at most
                    // one row.
                    DeleteSettingsRows(dgSettings.SelectedRows);
                    break;
                default :
                    throw new ArgumentOutOfRangeException("contextMenu_Click handler found an invalid tag (" + menuItem.Tag + ")");
            }
        }

        /// <summary>
        /// Each row is announced before removal; a failed removal is shown in a message box, and
        /// the loop goes on with the next row.
        /// </summary>
        void DeleteSettingsRows(DataGridViewSelectedRowCollection selectedRows)
        {
            foreach (DataGridViewRow row in selectedRows)
            {
                // The uncommitted new row is skipped: it is neither reported nor removed.
                if (row.IsNewRow) continue;
                OnDeleteSettingsRow(row.Index);
                
                try 
                {
                    // Keeps the dirty-state handler silent while the row is removed; the finally
                    // block clears the flag whether or not Remove throws.
                    _deletingRows = true;
                    dgSettings.Rows.Remove(row);
                }
                catch (Exception ex)
                {
                    ExceptionMessageBox.Show(this, ex);
                }
                finally
                {
                    _deletingRows = false;
                }
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, grid and context menu. The header style's font is the one AddColumn
        /// measures with. EditOnEnter starts editing as soon as a cell is entered, and
        /// FullRowSelect with MultiSelect off limits the selection to one row. The CellEndEdit
        /// handler clears the dirty-state flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            this.pnlContainer = new Panel();
            this.dgSettings = new DataGridView();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.pnlContainer.SuspendLayout();
            ((ISupportInitialize)(this.dgSettings)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.dgSettings);
            this.pnlContainer.Dock = DockStyle.Fill;
            this.pnlContainer.Location = new Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new Size(588, 365);
            this.pnlContainer.TabIndex = 0;
            // 
            // dgSettings
            // 
            this.dgSettings.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = SystemColors.Info;
            this.dgSettings.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgSettings.BackgroundColor = SystemColors.Window;
            this.dgSettings.BorderStyle = BorderStyle.Fixed3D;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Tahoma", 8F);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.Padding = new Padding(2, 0, 0, 0);
            columnHeadersStyle.SelectionBackColor = SystemColors.ControlDark;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.dgSettings.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgSettings.ColumnHeadersHeight = 20;
            this.dgSettings.ContextMenuStrip = this.contextMenuStrip;
            this.dgSettings.Dock = DockStyle.Fill;
            this.dgSettings.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgSettings.GridColor = SystemColors.Control;
            this.dgSettings.Location = new Point(0, 0);
            this.dgSettings.MultiSelect = false;
            this.dgSettings.Name = "dgSettings";
            this.dgSettings.RowHeadersVisible = false;
            this.dgSettings.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgSettings.Size = new Size(588, 365);
            this.dgSettings.TabIndex = 0;
            // The Delete key removes no row, so no row goes without its column; rows are deleted
            // through the context menu, which tells the listeners.
            this.dgSettings.AllowUserToDeleteRows = false;
            this.dgSettings.CurrentCellDirtyStateChanged += new EventHandler(this.dgSettings_CurrentCellDirtyStateChanged);
            this.dgSettings.DataError += new DataGridViewDataErrorEventHandler(this.dgSettings_DataError);
            this.dgSettings.CellValueChanged += new DataGridViewCellEventHandler(this.dgSettings_CellValueChanged);
            this.dgSettings.CellEndEdit += (sender, e) => _dirtyStateNoticed = false;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.AllowDrop = true;
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.cutToolStripMenuItem,
                this.copyToolStripMenuItem,
                this.pasteToolStripMenuItem,
                this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.ShowImageMargin = false;
            this.contextMenuStrip.Size = new Size(128, 114);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Enabled = false;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new Size(127, 22);
            this.cutToolStripMenuItem.Tag = "X";
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Visible = false;
            this.cutToolStripMenuItem.Click += new EventHandler(this.contextMenu_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(127, 22);
            this.copyToolStripMenuItem.Tag = "C";
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Visible = false;
            this.copyToolStripMenuItem.Click += new EventHandler(this.contextMenu_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new Size(127, 22);
            this.pasteToolStripMenuItem.Tag = "V";
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Visible = false;
            this.pasteToolStripMenuItem.Click += new EventHandler(this.contextMenu_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(127, 22);
            this.deleteToolStripMenuItem.Tag = "D";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.contextMenu_Click);
            // 
            // DtsColumnSettingsControl
            // 
            this.Controls.Add(this.pnlContainer);
            this.Name = "DtsColumnSettingsControl";
            this.Size = new Size(588, 365);
            this.pnlContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.dgSettings)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
