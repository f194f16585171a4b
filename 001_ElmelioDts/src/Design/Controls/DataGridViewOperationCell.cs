using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// A DataGridView cell that edits an operation value.
	/// </summary>
	public sealed class DataGridViewOperationCell :DataGridViewTextBoxCell 
	{	
		/// <summary>
		/// this holds the value of the cell, ie the operation
		/// </summary>
		private object _operationValue; 
		
		/// <summary>
		/// Initializes a new instance of <see cref="DataGridViewOperationCell"/>.
		/// </summary>	
		public DataGridViewOperationCell() 
		{
		}

		/// <summary>
		/// Sets the attributes of the control.
		/// </summary>
		/// <param name="rowIndex">int</param>
		/// <param name="initialFormattedValue">object</param>
		/// <param name="dataGridViewCellStyle">DataGridViewCellStyle</param>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, 
			DataGridViewCellStyle dataGridViewCellStyle) 
		{
				// Mono's text-box cell would put its own text box in as the grid's editing control;
				// there the grid has already placed this cell's control.
				if (Type.GetType("Mono.Runtime") == null)
					base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
				DataGridViewOperationEditingControl ctl = DataGridView.EditingControl as DataGridViewOperationEditingControl;
				DataGridViewOperationColumn col = DataGridView.Columns[ColumnIndex] as DataGridViewOperationColumn;
				// Casts assume the cell sits in a DataGridViewOperationColumn and the grid built
				// the operation editing control.
				ctl.Operations = col.Operations;
				ctl.FlatStyle = col.FlatStyle;
				if (this.Value == null)
				{
					this.Value="";
				}
				ctl.Text = this.Value.ToString();
				// The stored operation value is passed on so the combo box can preselect the
				// matching entry when editing starts.
				ctl.OperationValue = OperationValue;
		}
			
		/// <summary>
		/// Returns the type of the Cell
		/// </summary>
		/// <value></value>
		public override Type EditType {
			// Return the type of the editing contol that the cell uses.
			get { return typeof(DataGridViewOperationEditingControl); }
		}
		
		/// <summary>
		/// Returns the value type of the cell
		/// </summary>
		/// <value></value>
		public override Type ValueType
		{
			// The cell's value is the description text; the operation value itself is held in
			// OperationValue.
			get { return typeof(string);}
		}
		
		/// <summary>
		/// initialise a new row with an empty entry
		/// </summary>
		/// <value></value>
		public override object DefaultNewRowValue
		{
			get {return "";}
		}

		/// <summary>
		/// the value of the cell
		/// </summary>
		public object OperationValue
		{
			get 
			{
				return _operationValue;
			}
			set 
			{
				// The cell keeps the chosen operation value apart from its displayed text, which
				// stays a string.
				_operationValue = value;
			}
		}
	}

    /// <summary>
    /// Defines a column within a DataGridView that displays
    /// comparison of values.
    /// </summary>
    public sealed class DataGridViewOperationColumn : DataGridViewColumn 
    {
        private OperationCollection _operations;
        private FlatStyle _flatStyle = FlatStyle.Standard;

        /// <summary>
        /// Initializes a new instance of <see cref="DataGridViewOperationColumn"/>.
        /// </summary>
			public DataGridViewOperationColumn() : base(new DataGridViewOperationCell()) 
		{}

		/// <summary>
		/// Gets or sets the operators available to the cell.
		/// </summary>
		/// <value>The operations.</value>
		public OperationCollection Operations
		{
			get {return _operations;}
			set {_operations = value;}
		}

		/// <summary>
		/// Gets or sets the flat style.
		/// </summary>
		/// <value>The flat style.</value>
		public FlatStyle FlatStyle
		{
            get { return _flatStyle; }
            set { _flatStyle = value; }
        }

        /// <summary>
        /// Gets or sets the cell template.
        /// </summary>
        /// <value></value>
        public override DataGridViewCell CellTemplate {
            get { return base.CellTemplate; }
            set {
                // Only a DataGridViewOperationCell, or a type derived from it, is accepted; null
                // passes through.
                if (value != null && 
                    !typeof(DataGridViewOperationCell).IsAssignableFrom(value.GetType())) {
                    throw new InvalidCastException("CellTemplate invalid property. This must be of type DataGridViewOperationCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// The editing control that offers the operations in a combobox.
    /// </summary>
    /// <remarks>
    /// The carriage return is turned off with RepositionEditingControlOnValueChange
    /// </remarks>
    [ToolboxItem(false)]
    public sealed class DataGridViewOperationEditingControl :ComboBox, IDataGridViewEditingControl
    {
		/// <summary>
		/// gets/sets the collection of operators to offer in the combobox
		/// </summary>
		/// <value></value>
    	public OperationCollection Operations
		{
			get { return _operations;}
			set {_operations = value;}
		}

		/// <summary>
		/// private storage variable for the initial value of the cell
		/// </summary>
		private object _operationValue;

		/// <summary>
		/// gets and sets the initial value of the cell
		/// </summary>
		public object OperationValue
		{
			get 
			{
				return _operationValue;
			}
			set 
			{
				_operationValue = value;
			}
		}

		/// <summary>
		/// private storage variable for the data grid view this control resides in
		/// </summary>
		private DataGridView _dataGridView;

		/// <summary>
		/// private variable to remember if the value in the control has changed
		/// </summary>
		private bool _valueChanged=false;

		/// <summary>
		/// private variabel to hold the row index of the cell/control
		/// </summary>
		private int _rowIndex;
		
		/// <summary>
		/// private variable that holds the collection of operations to select from for this control/row
		/// </summary>
		private OperationCollection _operations;

        /// <summary>
        /// Initializes a new instance of <see cref="DataGridViewOperationEditingControl"/>.
        /// </summary>
        public DataGridViewOperationEditingControl(){}

        /// <summary>
        /// Initializes a new instance of <see cref="DataGridViewOperationEditingControl"/> with the specified OperationCollection.
        /// </summary>
        /// <param name="operations">OperationCollection</param>
        public DataGridViewOperationEditingControl(OperationCollection operations)
        {
            _operations = operations;
        }

		#region protected
		
		/// <summary>
		/// Modifies the width of the dropdown so that the maximum text width is shown in it.
		/// </summary>
		/// <remarks>The graphics object is required so the ActiveWindow handle is used</remarks>
		/// <param name="e">EventArgs</param>
		protected override void OnDropDown(EventArgs e)
		{
			// Measuring needs a Graphics tied to this control's window so the widths match the
			// font as drawn.
			Graphics ctlGraphic = Graphics.FromHwnd(this.Handle);
			//Calculte the required size of the drpdown and set that property and not the width which is restricted the original parent combo box
			int maxWidth=this.Width;
			int i=0;
			for(i=0;i<Items.Count;i++)
			{
				SizeF sizef=ctlGraphic.MeasureString(Items[i].ToString(),this.Font);
				if (Convert.ToInt32(sizef.Width) > maxWidth) maxWidth = Convert.ToInt32(sizef.Width);				
			}
			ctlGraphic.Dispose();
			// Only the dropdown list is widened, never the box itself, and only when an item is
			// wider than the box.
			if (this.Width<maxWidth) DropDownWidth=maxWidth;
			base.OnDropDown(e);
		}

		/// <summary>
		/// if the selection is changed notify the column that the current cell is dirty
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// The current cell is taken to be an operation cell, and the combo box items are in
			// the same order as the operations, so the selected index picks the matching
			// operation.
			// A SelectedIndex of -1 has no matching operation and changes no cell.
			if (this.SelectedIndex < 0) return;
			DataGridViewOperationCell cell = (DataGridViewOperationCell)_dataGridView.CurrentCell;
			cell.OperationValue=_operations[this.SelectedIndex].Value;
			base.OnSelectedIndexChanged (e);
			// Marking the cell dirty makes the grid commit the new text. A grid that does not take
			// the notice (Mono's only repaints the cell) gets its CurrentCellDirtyStateChanged raised here.
			_dataGridView.NotifyCurrentCellDirty(true);
			if (!_dataGridView.IsCurrentCellDirty)
				typeof(DataGridView).GetMethod("OnCurrentCellDirtyStateChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_dataGridView, new object[] { EventArgs.Empty });
		} 
		#endregion protected

		#region IDataGridViewEditingControl Members

		/// <summary>
		/// Applies the cell style. implement this to get fancy
		/// </summary>
		/// <param name="dataGridViewCellStyle">DataGridViewCellStyle</param>
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font=dataGridViewCellStyle.Font;
			BackColor=dataGridViewCellStyle.BackColor;
			ForeColor=dataGridViewCellStyle.ForeColor;
		}

		/// <summary>
		/// gets and sets the editing control cursor
		/// </summary>
		public Cursor EditingControlCursor
		{
			get {return Cursor;}
			set {Cursor=value;}
		}

		/// <summary>
		/// sets and gets references to the data grid view holding the editing control
		/// </summary>
		public DataGridView EditingControlDataGridView
		{
			get {return _dataGridView;}
			set {_dataGridView = value;}
		}
        		
		/// <summary>
		/// this sets the text value visible to the user (formatted)
		/// </summary>
		public object EditingControlFormattedValue
		{
			get {return Text;}
			// A null value throws here.
			set {Text = value.ToString();}
		}

		/// <summary>
		/// get and set the row index of this cell
		/// </summary>
		public int EditingControlRowIndex
		{
			get {return _rowIndex;}
			set {_rowIndex = value;}
		}

		/// <summary>
		/// remember if the value has been changed
		/// </summary>
		public bool EditingControlValueChanged
		{
			get	{return _valueChanged;}
			set {_valueChanged = value;}
		}

		/// <summary>
		/// return if the control wants input keys
		/// </summary>
		/// <param name="keyData">Keys</param>
		/// <param name="dataGridViewWantsInputKey">bool</param>
		/// <returns></returns>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// Only the navigation keys stay with the combo box; every other key goes to the grid.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left :
				case Keys.Right :
				case Keys.Home :
				case Keys.End :
				case Keys.Up :
				case Keys.Down :
				case Keys.PageUp :
				case Keys.PageDown :
					return true;
			}
			return false;
		}

		/// <summary>
		/// return the cursor style
		/// </summary>
		public Cursor EditingPanelCursor
		{
			get { return Cursors.Default;}
		}

		/// <summary>
		/// get the formatted value for the cell
		/// </summary>
		/// <param name="context">DataGridViewDataErrorContexts</param>
		/// <returns></returns>
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		/// <summary>
		/// This will populate the combobox with the operations and select the one matching the cell's current value
		/// </summary>
		/// <param name="selectAll">bool</param>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
            // The list is rebuilt on every edit so it reflects the column's current operations.
            Items.Clear();
			foreach(OperationClass o in _operations)
			{
                int index = Items.Add(o.Description);
                // The matching entry is selected by value equality with the operation value set at
                // initialise time; if none matches, nothing is selected.
                if (o.Value.Equals(_operationValue))
				{
					SelectedIndex=index;
				}
			}
		}

		/// <summary>
		/// Disable the carriage return
		/// </summary>
		/// <value></value>
		public bool RepositionEditingControlOnValueChange
		{
			// Returning false keeps the editing control where it is when the value changes.
			get { return false;}
		} 
		#endregion
    }
}
