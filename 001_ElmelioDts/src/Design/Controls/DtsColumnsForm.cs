/*
 * Shows a child form that lists the columns of one data flow input or output in a two-column grid,
 * with a check box and a name in each row, and lets the user tick which columns are selected. The
 * caller sets ColumnType first and then Input or Output. That setter rebuilds the rows from the
 * pipeline metadata, then resizes the form and centres it inside its parent. Each row's Tag holds
 * the column ID that the ColumnSelection event reports along with the trimmed name. A click raises
 * the event before the check changes, so a handler can cancel it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Design.Controls
{
    [LicenseProviderAttribute(typeof(Elmelio.Dts.Component.LibraryLicenseProvider))]
    public partial class DtsColumnsForm : Form
    {
        /// <summary>
        /// Cell 0 of each row is the check box and cell 1 the name with a leading space; every row
        /// method indexes cells by these positions.
        /// </summary>
        private DataGridView dgColumns;
        private DataGridViewCheckBoxColumn columnCheckSelection; 
        private DataGridViewTextBoxColumn columnNameText;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Gap in pixels between this form and its parent's edges: SetSize subtracts it twice per
        /// axis, and PositionControl uses it as the top offset.
        /// </summary>
        const int Control_Margin = 12;

        private IDTSInput100 _input;
        private IDTSOutput100 _output;
        /// <summary>
        /// Decides which of Input and Output may be set and which filler SetUIColumns runs, so it
        /// must be assigned before either property.
        /// </summary>
        private UIColumnType _columnType;

        internal DtsColumnsForm(DtsColumnsControlContainer parent)
        {
            // LicenseManager.Validate throws LicenseException when no valid license is granted, so
            // construction stops before any control is built.
            LicenseManager.Validate(typeof(DtsColumnsForm), this);
            InitializeComponent();
            // A Form can only be parented inside another control when it is not top-level, so
            // TopLevel is cleared before Parent is assigned; the reverse order throws.
            TopLevel = false;
            Visible = true;
            Parent = parent;
        }

        /// <summary>
        /// Raised for selection changes made by a click or by SetRowSelectedByIndex; only on the
        /// click path does setting Cancel keep the old check state.
        /// </summary>
        public event ColumnSelectionEventHandler ColumnSelection;

        protected virtual void OnColumnSelection(bool selected, int rowIndex, out bool cancel)
        {
            // Reads the ID that the filler stored in the row's Tag and strips the space the
            // fillers put before each name, so handlers get the plain column name.
            int lineageId = CommonUI.ConvertToInt(dgColumns.Rows[rowIndex].Tag);          
            string name = dgColumns.Rows[rowIndex].Cells[1].Value.ToString().TrimStart(null);
            // With no subscribers the change is never cancelled.
            cancel = false;

            if (ColumnSelection != null)
            {
                ColumnSelectionEventArgs e = new ColumnSelectionEventArgs(selected, lineageId, name);
                ColumnSelection(this, e);
                cancel = e.Cancel;
            }
        }

        public UIColumnType ColumnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        [CLSCompliant(false)]
        public IDTSInput100 Input
        {
            get    {  return _input;  }
            set
            {
                // Only the two input column types accept an input. The output is cleared so the
                // form describes one side at a time, then the rows are rebuilt and the form is
                // resized to fit them.
                if (_columnType == UIColumnType.InputVirtualInputColumns || _columnType == UIColumnType.InputExternalMetadataColumns)
                {
                    _output = null;
                    _input = value;
                    SetUIColumns();
                    SetSize();
                }
                else
                {
                    throw new InvalidOperationException("Input property cannot be set due to conflict with ColumnTypes property");
                }
            }
        }

        [CLSCompliant(false)]
        public IDTSOutput100 Output
        {
            get    {   return _output;  }
            set
            {
                // Any ColumnType other than OutputExternalMetadataColumns throws here; changing
                // ColumnType later does not rebuild the rows.
                if (_columnType == UIColumnType.OutputExternalMetadataColumns)
                {
                    _input = null;
                    _output = value;
                    SetUIColumns();
                    SetSize();
                }
                else
                    throw new InvalidOperationException("Output property cannot be set due to conflict with ColumnTypes property");
            }
        }

        public DataGridViewRowCollection Rows
        {
            get { return dgColumns.Rows; }
        }

        public int RowCount
        {
            get { return dgColumns.RowCount; }
        }

        private void SetUIColumns()
        {
            // Clearing first makes repeated assignments replace the rows rather than append to
            // them; a ColumnType outside the three cases leaves the grid empty.
            dgColumns.Rows.Clear();

            switch (_columnType)
            {
                case UIColumnType.InputExternalMetadataColumns:
                    SetInputExternalMetadataColumns();
                    break;
                case UIColumnType.InputVirtualInputColumns:
                    SetInputVirtualInputColumns();
                    break;
                case UIColumnType.OutputExternalMetadataColumns:
                    SetOutputExternalMetadataColumns();
                    break;
            }
        }

        private void SetInputVirtualInputColumns()
        {
            // A virtual input column shows checked when its usage type is read-only or read-write,
            // and unchecked for any other usage type.
            IDTSVirtualInputColumnCollection100 virtualInputColumnCollection = _input.GetVirtualInput().VirtualInputColumnCollection;
            int rowIndex;

            for (int i = 0; i < virtualInputColumnCollection.Count; i++)
            {
                IDTSVirtualInputColumn100 vc = virtualInputColumnCollection[i];

                if (vc.UsageType == DTSUsageType.UT_READWRITE || vc.UsageType == DTSUsageType.UT_READONLY)
                    rowIndex = dgColumns.Rows.Add(CheckState.Checked, " " + vc.Name);
                else
                    rowIndex = dgColumns.Rows.Add(CheckState.Unchecked, " " + vc.Name);

                dgColumns.Rows[rowIndex].Cells[1].ToolTipText = CommonUI.GetColumnToolTipText(vc);
                // OnColumnSelection and SetRowSelectedByLineageID find rows by this lineage ID.
                dgColumns.Rows[rowIndex].Tag = vc.LineageID;

                DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)dgColumns.Rows[rowIndex].Cells[0];
                // The column allows three states, but each cell is limited to two, so a row filled
                // here is only ever checked or unchecked.
                cb.ThreeState = false;
            }
        }

        private void SetOutputExternalMetadataColumns()
        {
            // An external column shows checked when some output column refers to it through
            // ExternalMetadataColumnID; with 10 output columns and 10 external columns this is up
            // to 100 comparisons.
            for (int i = 0; i < _output.ExternalMetadataColumnCollection.Count; i++)
            {
                IDTSExternalMetadataColumn100 emc = _output.ExternalMetadataColumnCollection[i];
                bool found = false;

                foreach (IDTSOutputColumn100 outputColumn in _output.OutputColumnCollection)
                {
                    if (outputColumn.ExternalMetadataColumnID == emc.ID)
                    {
                        found = true;
                        break;
                    }
                }

                int rowIndex;

                if (found)
                    rowIndex = dgColumns.Rows.Add(CheckState.Checked, " " + emc.Name);
                else
                    rowIndex = dgColumns.Rows.Add(CheckState.Unchecked, " " + emc.Name);

                dgColumns.Rows[rowIndex].Cells[1].ToolTipText = CommonUI.GetColumnToolTipText(emc);
                // Here Tag holds the external metadata column ID rather than a lineage ID, so
                // SetRowSelectedByLineageID matches these rows on that ID.
                dgColumns.Rows[rowIndex].Tag = emc.ID;

                DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)dgColumns.Rows[rowIndex].Cells[0];
                cb.ThreeState = false;
            }
        }

        public bool RowSelected(int index)
        {
            DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)(dgColumns.Rows[index].Cells[0]);
            // Cell values are CheckState members because of the column's TrueValue and FalseValue,
            // so Checked converts to true and Unchecked to false.
            return Convert.ToBoolean(cb.Value);
        }

        public void SetRowSelectedByIndex(int index, bool selected)
        {
            DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)(dgColumns.Rows[index].Cells[0]);

            if (selected)
                cb.Value = CheckState.Checked;
            else
                cb.Value = CheckState.Unchecked;

            // The check is set before the event is raised, and the cancel flag is discarded, so a
            // handler here is only notified.
            OnColumnSelection(selected, index, out _);
        }

        public void SetRowSelectedByLineageID(int lineageId, bool selected)
        {
            DataGridViewRow dataGridViewRow = null;

            // Stops at the first row whose Tag equals the ID. If no row matches, the method
            // returns with nothing changed, and in either case no ColumnSelection event is raised.
            foreach (DataGridViewRow row in dgColumns.Rows)
            {
                if (row.Tag != null && Convert.ToInt32(row.Tag) == lineageId)
                {
                    dataGridViewRow = row;
                    break;
                }
            }

            if (dataGridViewRow == null) return;

            DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)(dataGridViewRow.Cells[0]);

            if (selected)
                cb.Value = CheckState.Checked;
            else
                cb.Value = CheckState.Unchecked;
        }

        public void PositionControl()
        {
            // With a 400-pixel parent and a 200-pixel form, x = 100 and y = 12; a form wider than
            // its parent gets a negative x.
            int x = (this.Parent.Width - this.Width) / 2;
            int y = Control_Margin;
            this.Location = new Point(x, y);
        }

        public void SetSize()
        {
            // Starts from the non-client height (caption and borders), then adds header, row and
            // divider heights to fit all rows without scrolling.
            int height = this.Height - this.ClientSize.Height;

            height += dgColumns.ColumnHeadersHeight;

            foreach (DataGridViewRow rwDataGridView in dgColumns.Rows)
            {
                height += rwDataGridView.Height;
                height += rwDataGridView.DividerHeight;
            }

            // With a 300 by 200 parent, the form may be at most 276 by 176.
            int maxWidth = this.Parent.Width - 2 * Control_Margin;
            int maxHeight = this.Parent.Height - 2 * Control_Margin;

            int width = this.Width - this.ClientSize.Width;

            foreach (DataGridViewColumn cl in dgColumns.Columns)
            {
                width += cl.Width;
            }

            // With two columns this adds one divider width, the single divider between them.
            width += columnCheckSelection.DividerWidth * (dgColumns.Columns.Count - 1);

            width += this.Padding.Horizontal + dgColumns.Padding.Horizontal + dgColumns.Margin.Horizontal;
            height += this.Padding.Vertical + dgColumns.Padding.Vertical + dgColumns.Margin.Vertical;

            // Adds the grid's offset from the top of the client area.
            height += dgColumns.Top;

            // With a 20-pixel caption, an 18-pixel header and 10 rows of 20, the total is 238,
            // which is over 176, so the height becomes 176 and the width grows by a vertical
            // scroll bar.
            if (height > maxHeight)
            {
                width += SystemInformation.VerticalScrollBarWidth;
                height = maxHeight;
            }

            // This runs after the height check, so the scroll-bar width added there can push the
            // form over the width limit; the scroll-bar height is added only if it still fits.
            if (width > maxWidth)
            {
                if (SystemInformation.HorizontalScrollBarHeight + height < maxHeight)
                    height += SystemInformation.HorizontalScrollBarHeight;
                else
                    height = maxHeight;

                width = maxWidth;
            }

            this.Size = new Size(width, height);

            // The form is re-centred after each resize because x depends on the new width.
            PositionControl();

        }

        private void dgColumns_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row (index -1) and on the name column are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex != 0) return;

            DataGridView dgv = (DataGridView)sender;
            DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // The cast relies on the column storing CheckState values; an Indeterminate cell is
            // left unchanged.
            CheckState selected = (CheckState)cb.Value;
            if (selected == CheckState.Indeterminate) return;

            CheckState newState;
            bool newSelected;

            if (selected == CheckState.Unchecked)
            {
                newState = CheckState.Checked;
                newSelected = true;
            }
            else
            {
                newState = CheckState.Unchecked;
                newSelected = false;
            }

            // Because the grid is edited only programmatically, a click never toggles the box by
            // itself; the new state is written only if no handler cancelled.
            OnColumnSelection(newSelected, e.RowIndex, out bool cancel);

            if (cancel == false) dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = newState;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The check box column stores CheckState values through TrueValue and FalseValue, which
        /// RowSelected and the click handler depend on, and EditProgrammatically stops clicks from
        /// editing cells directly.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            dgColumns = new DataGridView();
            columnCheckSelection = new DataGridViewCheckBoxColumn();
            columnNameText = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(dgColumns)).BeginInit();
            SuspendLayout();
            // 
            // dgColumns
            // 
            dgColumns.AllowUserToAddRows = false;
            dgColumns.AllowUserToDeleteRows = false;
            dgColumns.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.Info;
            dgColumns.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dgColumns.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgColumns.BackgroundColor = SystemColors.Window;
            dgColumns.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new Padding(2, 0, 0, 0);
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.ControlDark;
            dgColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgColumns.ColumnHeadersHeight = 18;
            dgColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgColumns.Columns.AddRange(new DataGridViewColumn[] { columnCheckSelection, columnNameText });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            dgColumns.DefaultCellStyle = dataGridViewCellStyle3;
            dgColumns.Dock = DockStyle.Fill;
            dgColumns.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgColumns.Font = new Font("Tahoma", 8F);
            dgColumns.GridColor = SystemColors.Control;
            dgColumns.Location = new Point(0, 0);
            dgColumns.Name = "dgColumns";
            dataGridViewCellStyle4.BackColor = Color.MidnightBlue;
            dataGridViewCellStyle4.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle4.ForeColor = Color.WhiteSmoke;
            dataGridViewCellStyle4.Padding = new Padding(2, 0, 0, 0);
            dgColumns.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dgColumns.RowHeadersVisible = false;
            dgColumns.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgColumns.RowTemplate.Height = 20;
            dgColumns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgColumns.ShowEditingIcon = false;
            dgColumns.Size = new Size(115, 152);
            dgColumns.TabIndex = 5;
            dgColumns.CellClick += dgColumns_CellClick;
            // 
            // columnCheckSelection
            // 
            columnCheckSelection.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnCheckSelection.DefaultCellStyle = dataGridViewCellStyle5;
            columnCheckSelection.FalseValue = CheckState.Unchecked;
            columnCheckSelection.FlatStyle = FlatStyle.System;
            columnCheckSelection.HeaderText = "";
            columnCheckSelection.Name = "ColumnSelection";
            columnCheckSelection.SortMode = DataGridViewColumnSortMode.Automatic;
            columnCheckSelection.ThreeState = true;
            columnCheckSelection.TrueValue = CheckState.Checked;
            columnCheckSelection.Width = 55;
            // 
            // columnNameText
            // 
            columnNameText.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            columnNameText.HeaderText = "Name";
            columnNameText.Name = "NameColumn";
            columnNameText.Resizable = DataGridViewTriState.True;
            columnNameText.Width = 61;
            // 
            // DtsColumnsForm
            // 
            ClientSize = new Size(115, 152);
            ControlBox = false;
            Controls.Add(dgColumns);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(100, 160);
            Name = "DtsColumnsForm";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "DtsColumnsForm";
            ((System.ComponentModel.ISupportInitialize)(dgColumns)).EndInit();
            ResumeLayout(false);

        }
    }
}
