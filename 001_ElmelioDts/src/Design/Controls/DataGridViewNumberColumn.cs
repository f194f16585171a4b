/*
 * Holds a grid column whose cells store int values and edit through a text box that blocks any
 * keystroke that would not leave a parsable int. The column seeds its template with the number
 * cell, and the CellTemplate setter rejects other cell types, so cloned cells keep pointing at the
 * filtering editing control. Operations and FlatStyle are only stored here.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace Elmelio.Dts.Design.Controls
{
    public sealed class DataGridViewNumberCell : DataGridViewTextBoxCell
    {
        public DataGridViewNumberCell()
            : base()
        {
        }
        public override System.Type EditType
        {
            // Return the type of the editing control that DataGridViewNumberCell uses.
            get { return typeof(DataGridViewNumberEditingControl); }
        }
        /// <summary>
        /// The grid converts edited text to this type when it commits a cell value.
        /// </summary>
        public override System.Type ValueType
        {
            // Return the type of the value that DataGridViewNumberCell contains.
            get { return typeof(int); }
        }
    }
    public sealed class DataGridViewNumberColumn : DataGridViewColumn
    {
        private OperationCollection _operations;
        private FlatStyle _flatStyle = FlatStyle.Standard;
        /// <summary>
        /// New rows clone this cell as their template.
        /// </summary>
        public DataGridViewNumberColumn()
            : base(new DataGridViewNumberCell())
        {
        }
        public OperationCollection Operations
        {
            get { return _operations; }
            set { _operations = value; }
        }
        public FlatStyle FlatStyle
        {
            get
            {
                return _flatStyle;
            }
            set
            {
                _flatStyle = value;
            }
        }
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a DataGridViewNumberCell.
                if (value != null &&
                    !typeof(DataGridViewNumberCell).IsAssignableFrom(value.GetType()))
                {
                    throw new System.InvalidCastException("CellTemplate invalid property. This must be of type DataGridViewNumberCell");
                }
                // A null template passes the check and is stored as is.
                base.CellTemplate = value;
            }
        }
    }
    [ToolboxItem(false)]
    public sealed class DataGridViewNumberEditingControl : DataGridViewTextBoxEditingControl
    {
        public DataGridViewNumberEditingControl()
            : base()
        {
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The KeyPress event is raised first, so subscribers see every key before the filter
            // below sets Handled.
            base.OnKeyPress(e);
            // These four control character codes skip the numeric check and reach the text box
            // unchanged.
            if (((int)e.KeyChar == 3) ||
                ((int)e.KeyChar == 22) ||
                ((int)e.KeyChar == 24) ||
                ((int)e.KeyChar == 8))
                return;
            if (char.IsNumber(e.KeyChar))
            {
                // Builds the text as it would be after the key replaces the selection, e.g. "12"
                // with the caret at 0 and '5' typed gives "512".
                string s = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.KeyChar.ToString());
                int intVal;
                // Text that overflows int is rejected, e.g. "2147483647" plus a trailing '1' does
                // not parse, so the key is dropped.
                if (!int.TryParse(s, out intVal))
                    e.Handled = true;
            }
            else
            {
                // Every other character, including '-', is dropped, so only non-negative values
                // can be typed.
                e.Handled = true;
            }
        }
    } 
}
