using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A DataGridView cell that implements a modal editor
    /// </summary>
    public sealed class DataGridViewTextBoxModalEditCell : DataGridViewTextBoxCell 
    { 

        /// <summary>
        /// Sets the attributes of the editing control
        /// </summary>
        /// <param name="rowIndex">int</param>
        /// <param name="initialFormattedValue">object</param>
        /// <param name="dataGridViewCellStyle">DataGridViewCellStyle</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) { 
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle); 
            DataGridViewTextBoxModalEditEditingControl ctl = DataGridView.EditingControl as DataGridViewTextBoxModalEditEditingControl;
            // Both casts assume this cell lives in a DataGridViewTextBoxModalEditColumn and the
            // grid created the matching editing control.
            DataGridViewTextBoxModalEditColumn col = DataGridView.Columns[ColumnIndex] as DataGridViewTextBoxModalEditColumn;
            
            ctl.EditorDialog = col.EditorDialog;
            ctl.ColumnHeaderText = col.HeaderText;
            
            // A null value is replaced with an empty string so ToString below always has an object
            // to call.
            if (this.Value == null)
            {
                this.Value = "";
            }
            ctl.Text = this.Value.ToString(); 
        } 

        /// <summary>
        /// Removes the button that launches the modal editor from the Grid cell.
        /// </summary>
        public override void DetachEditingControl() { 
            DataGridViewTextBoxModalEditEditingControl dte = DataGridView.EditingControl as DataGridViewTextBoxModalEditEditingControl;
            // The edit button was added to the editing panel, not to the text box, so it must be
            // removed from the parent by its name before detaching; otherwise a new button would
            // pile up on each edit.
            Control editButton = dte.Parent.Controls["EditButton"];
            dte.Parent.Controls.RemoveByKey("EditButton");
            if (editButton != null) editButton.Dispose();
            base.DetachEditingControl(); 
        }

        /// <summary>
        /// Returns the type of the editing control
        /// </summary>
        /// <value></value>
        public override Type EditType {
            // Return the type of the editing contol that the cell uses.
            get { return typeof(DataGridViewTextBoxModalEditEditingControl); }
        } 
    } 

    /// <summary>
    /// A DataGridView column that implements a modal editor
    /// </summary>
    public sealed class DataGridViewTextBoxModalEditColumn : DataGridViewColumn
    {
        private Type _editorDialog;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTextBoxModalEditColumn"/> class.
        /// </summary>
        public DataGridViewTextBoxModalEditColumn() : base(new DataGridViewTextBoxModalEditCell()) {}

        /// <summary>
        /// Gets or sets the cell template.
        /// </summary>
        /// <value></value>
        public override DataGridViewCell CellTemplate {
            get { return base.CellTemplate; }
            set {
                // Only a DataGridViewTextBoxModalEditCell, or a type derived from it, is
                // accepted; a null value is allowed through.
                if (value != null && 
                    !typeof(DataGridViewTextBoxModalEditCell).IsAssignableFrom(value.GetType())) {
                    throw new InvalidCastException("CellTemplate invalid property. This must be of type DataGridViewTextBoxModalEditCell");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets the editor dialog class that implements the modal editor.
        /// </summary>
        /// <value>The editor dialog.</value>
        public Type EditorDialog
        {
            get { return _editorDialog; }
            set { _editorDialog = value; }
        }
    }

    /// <summary>
    /// The editing control and implements the modal editor to edit the grid cell
    /// </summary>
    [ToolboxItem(false)]
    public sealed class DataGridViewTextBoxModalEditEditingControl : DataGridViewTextBoxEditingControl 
    { 
        private Type _editorDialog;
        private Button _editButton;
        private string _columnHeaderText;

        private void EditButton_Click(object sender, EventArgs e)
        {
            // The dialog type must implement IKUIColumnEditorDialog and have a public
            // parameterless constructor, or the cast or creation throws.
            IKUIColumnEditorDialog d = (IKUIColumnEditorDialog)Activator.CreateInstance(_editorDialog);
            // The dialog gets the current text and the header text and its return value replaces
            // the cell text.
            Text = d.Edit(Text,_columnHeaderText);
            d.Dispose();
        }

        /// <summary>
        /// adds and styles the modal edit button to the cell
        /// </summary>
        /// <param name="selectAll">bool</param>
        public override void PrepareEditingControlForEdit(bool selectAll)
        {
            // A new button is created each time editing starts; DetachEditingControl removes it by
            // the name set below.
            _editButton = new Button();
            _editButton.Name = "EditButton";
            _editButton.Text = "...";
            _editButton.Click += new EventHandler(EditButton_Click);
            
            SizeControls();
            
            this.Parent.Controls.Add(_editButton);
            _editButton.Dock = DockStyle.Right;
            // The handler keeps the button square and the text box narrowed whenever the control
            // is resized.
            this.SizeChanged -= new EventHandler(EditingControl_SizeChanged);
            this.SizeChanged += new EventHandler(EditingControl_SizeChanged);
        }

        private void SizeControls()
        {
            int height = this.Parent.Height;
            // The text box is narrowed by one square button, with side equal to the panel height,
            // plus padding and margins; for a panel 200 wide and 20 high with no padding or margin
            // the text box becomes 180.
            this.Width = this.Parent.Width - (height + this.Parent.Padding.Horizontal + this.Margin.Horizontal);
            _editButton.Size = new System.Drawing.Size(height, height); 
        } 

        private void EditingControl_SizeChanged(object sender, EventArgs e)
        {
            SizeControls();
        }

        /// <summary>
        /// Gets or sets the Editor dialog Type that is created to edit the cell value
        /// The dialog class MUST implement IKUIColumnEditorDialog
        /// </summary>
        /// <value>The type of the editor dialog.</value>
        public Type EditorDialog
        {
            get { return _editorDialog; }
            set { _editorDialog = value; }
        }

        /// <summary>
        /// This is used to put the column header text into the title bar of the modal editor dialog box
        /// </summary>
        /// <value>The column header text.</value>
        internal string ColumnHeaderText
        {
            get { return _columnHeaderText; }
            set { _columnHeaderText = value; }
        }
    }
}
