#define DEBUG

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A DataGridView cell that selects a column by name.
    /// </summary>
    public sealed class DataGridViewColumnSelectorCell : DataGridViewTextBoxCell
    {
        private int _lineageId;

        /// <summary>
        /// Initializes the various attributes of the cell.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            Debug.WriteLine("InitializeEditingControl");
            // Mono's text-box cell would put its own text box in as the grid's editing control; there
            // the grid has already placed this cell's control, so the base call runs elsewhere only.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewColumnSelectorEditingControl ctl = DataGridView.EditingControl as DataGridViewColumnSelectorEditingControl;
            if (ctl == null)
                throw new ArgumentNullException("EditingControl");

            DataGridViewColumnSelectorColumn col = DataGridView.Columns[ColumnIndex] as DataGridViewColumnSelectorColumn;
            if (col == null)
                throw new ArgumentNullException("Column");

            ctl.ColumnNames = col.ColumnNames;
            ctl.FlatStyle = col.FlatStyle;
            // The unique setting is copied before the drop-down style is chosen below, since that
            // choice depends on it.
            ctl.UniqueColumnSelection = col.UniqueColumnSelection;
            ctl.EditingControlColumnIndex = col.Index;
            
            // Change the drop down style depending on the option selected.
            if (ctl.UniqueColumnSelection)
                ctl.DropDownStyle = ComboBoxStyle.DropDownList;
            else
            {
                // With repeats allowed the user may type, and typing is completed from the list
                // items.
                ctl.AutoCompleteMode = AutoCompleteMode.Append;
                ctl.AutoCompleteSource = AutoCompleteSource.ListItems;
               }

            if (this.Value == null)
            {
                this.Value = "";
            }
            // In a DropDownList the name is only kept aside until the list is filled, when it is
            // selected.
            ctl.SelectedColumnName = this.Value.ToString(); 
        }
        
        /// <summary>
        /// the type of the cell
        /// </summary>
        /// <value></value>
        public override Type EditType
        {
            get { return typeof(DataGridViewColumnSelectorEditingControl); }
        }

        /// <summary>
        /// The type of the object the cell value should be
        /// </summary>
        /// <value></value>
        public override Type ValueType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Set intial value of cells to empty
        /// </summary>
        /// <value></value>
        public override object DefaultNewRowValue
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets or sets the column id.
        /// This is the column identifier within the DTS data flow pipeline.
        /// </summary>
        /// <value>The lineage id.</value>
        public int LineageId
        {
            get { return _lineageId; }
            set { _lineageId = value; }
        }
    }

    /// <summary>
    /// Defines a column for selecting a DTS column from a list of column names.
    /// </summary>
    public sealed class DataGridViewColumnSelectorColumn : DataGridViewColumn
    {
        private UIColumnNameCollection _columnNames;
        private FlatStyle _flatStyle = FlatStyle.Standard;
        private bool _uniqueColumnSelection = true;

        /// <summary>
        /// Initializes a new instance of <see cref="DataGridViewColumnSelectorColumn"/>..
        /// </summary>
        public DataGridViewColumnSelectorColumn(UIColumnNameCollection columnNames)
            : base(new DataGridViewColumnSelectorCell())
        {
            _columnNames = columnNames;
        }

        /// <summary>
        /// Gets the column names available to the cell.
        /// </summary>
        /// <value>The column names.</value>
        public UIColumnNameCollection ColumnNames
        {
            get
            {
                return _columnNames;
            }
        }

		/// <summary>
		/// True - will limit the column selection to not only the input unselected column but 
		/// also to columns that are not used in any of the grid cells.
		/// False = groups of columns with same name but different lineage ids can be selected for use
		/// </summary>
        public bool UniqueColumnSelection
        {
            get { return _uniqueColumnSelection; }
            set { _uniqueColumnSelection = value; }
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
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Only a DataGridViewColumnSelectorCell, or a type derived from it, is accepted;
                // null passes through.
                if (value != null &&
                    !typeof(DataGridViewColumnSelectorCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("CellTemplate invalid property. This must be of type DataGridViewColumnSelectorCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// The editing control that offers the column names in a combobox.
    /// </summary>
    /// <remarks>
    /// The carriage return is turned off with DataGridViewColumnSelectorEditingControl.RepositionEditingControlOnValueChange
    /// </remarks>
    [ToolboxItem(false)]
    public sealed class DataGridViewColumnSelectorEditingControl : ComboBox, IDataGridViewEditingControl
    {
        private DataGridView _dataGridView;
        private bool _valueChanged = false;
        private int _rowIndex;
        private int _columnIndex;
        private bool _uniqueColumnSelection = true;

        /// <summary>
        /// private variable that holds the current collection of reference columns to select from for this control/row
        /// </summary>
        private UIColumnNameCollection _columnNames;

        /// <summary>
        /// and another collection that holds the altered list of columns to select from if Unique column selection (eg tablelookup or lookup components)
        /// is enabled
        /// </summary>
        private UIColumnNameCollection _currentColumnNames;

        /// <summary>
        /// Gets or sets the names of the columns for the control to select from.
        /// </summary>
        /// <value>The column names.</value>
        public UIColumnNameCollection ColumnNames
        {
            get { return _columnNames; }
            set { _columnNames = value; }
        }

		/// <summary>
		/// True - will limit the column selection to not only the input unselected column but 
		/// also to columns that are not used in any of the grid cells.
		/// False = groups of columns with same name but different lineage ids can be selected for use
		/// </summary>
        public bool UniqueColumnSelection
        {
            get { return _uniqueColumnSelection; }
            set { _uniqueColumnSelection = value; }
        }

		/// <summary>
		/// the index of the column in the gridview
		/// </summary>
		public int EditingControlColumnIndex
		{
			get {return _columnIndex;}
			set {_columnIndex = value;}
		}

		/// <summary>
		/// sets or resets the column name in the displayed combobox
		/// </summary>
		public string SelectedColumnName
		{
            get
            {
                // In DropDown style the typed text is the value; in DropDownList the selected item
                // is, falling back to the kept name while the list is still empty.
                if (this.DropDownStyle == ComboBoxStyle.DropDown)
                    return this.Text;
                else if (this.Items.Count > 0)
                    return this.SelectedItem as string;
                else
                    return _selectedColumnName;
            }
            set
            {
                if (this.DropDownStyle == ComboBoxStyle.DropDown)
                    this.Text = value;
                else
                    _selectedColumnName = value;
            }
		}

        private string _selectedColumnName;

		#region protected
		
		/// <summary>
		/// modifies the width of the dropdown so that the maximum text width is shown in it
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDropDown(EventArgs e)
		{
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
			if (this.Width<maxWidth) DropDownWidth=maxWidth;
			base.OnDropDown(e);
		}

		/// <summary>
		/// if the selection is changed notify the column that the current cell is dirty
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			Debug.WriteLine("OnSelectedIndexChanged" + _rowIndex + "  " + this.SelectedIndex);
			_valueChanged = true;
			base.OnSelectedIndexChanged(e);
			// The lineage id of the chosen column is stored in the cell's Tag; this relies on
			// _currentColumnNames matching the combo box items by position. A SelectedIndex of -1
			// changes no cell.
			if (this.SelectedIndex < 0) return;
			_dataGridView.Rows[_rowIndex].Cells[_columnIndex].Tag = _currentColumnNames[this.SelectedIndex].ID;
			// Marks the cell dirty so the grid commits the new name. A grid that does not take the
			// notice (Mono's only repaints the cell) gets its CurrentCellDirtyStateChanged raised here.
			_dataGridView.NotifyCurrentCellDirty(true);
			if (!_dataGridView.IsCurrentCellDirty)
				typeof(DataGridView).GetMethod("OnCurrentCellDirtyStateChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_dataGridView, new object[] { EventArgs.Empty });
		} 
		#endregion protected

		#region IDataGridViewEditingControl Members

		void IDataGridViewEditingControl.ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font=dataGridViewCellStyle.Font;
			BackColor=dataGridViewCellStyle.BackColor;
			ForeColor=dataGridViewCellStyle.ForeColor;
		}

		/// <summary>
		/// sets and gets references to the data grid view holding the editing control
		/// </summary>
		DataGridView IDataGridViewEditingControl.EditingControlDataGridView
		{
			get {return _dataGridView;}
			set {_dataGridView = value;}
		}

		/// <summary>
		/// this sets the text value visible to the user (formatted)
		/// </summary>
		object IDataGridViewEditingControl.EditingControlFormattedValue
		{
			get {return Text;}
			set {Text = value.ToString();}
		}
		
		/// <summary>
		/// sets and gets the editing control row index of the cell
		/// </summary>
		int IDataGridViewEditingControl.EditingControlRowIndex
		{
			get {return _rowIndex;}
			set {_rowIndex = value;}
		}

		/// <summary>
		/// uses the internal value changed property to save if the cell has changed value
		/// </summary>
		bool IDataGridViewEditingControl.EditingControlValueChanged
		{
			get	{return _valueChanged;}
			set {_valueChanged = value;}
		}

		/// <summary>
		/// returns if the control will accept certain keystrokes
		/// </summary>
		/// <param name="keyData"></param>
		/// <param name="dataGridViewWantsInputKey"></param>
		/// <returns></returns>
		bool IDataGridViewEditingControl.EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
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
		/// get's the cursor type for the cell
		/// </summary>
		Cursor IDataGridViewEditingControl.EditingPanelCursor
		{
			get { return this.Cursor;}
		}

		/// <summary>
		/// returns the formatted value of the cell
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		object IDataGridViewEditingControl.GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return Text;
		}

		/// <summary>
		/// This will populate the combobx with the current columns that can be selected, if UniqueColumnSelection is true
		/// it will create a list with the available columns by iterating the gridview for the currently selected columns
		/// </summary>
		/// <param name="selectAll"></param>
		void IDataGridViewEditingControl.PrepareEditingControlForEdit(bool selectAll)
		{
            Items.Clear();
            // The filtered list is rebuilt on each edit so its positions line up with the items
            // added below.
            _currentColumnNames = new UIColumnNameCollection();
            if (_uniqueColumnSelection)
			{
                foreach (UIColumnName l in _columnNames)
				{
					bool inUse=false;
					foreach(DataGridViewRow r in _dataGridView.Rows)
					{
                        // The selected rows are skipped, so the row being edited does not hide its
                        // own current column.
                        if (r.Selected == false)
                            {
						if (r.Cells[_columnIndex].Tag != null)
						{
					    		// A column is in use when another row's Tag holds its lineage id;
					    		// such columns are left out so each one is picked at most once.
					    		if (CommonUI.ConvertToInt(r.Cells[_columnIndex].Tag) == l.ID)
					    		{
					    			inUse=true;	
					    			break;
					    		}
					    	}
						}				
					}
					if (!inUse) 
					{
                        Items.Add(l.Name);
                        _currentColumnNames.Add(new UIColumnName(l.Name, l.ID));
					}
				}
				// The kept name is selected after filling; if it was filtered out or is empty,
				// nothing is selected.
				SelectedItem=_selectedColumnName;
			}
			else
			{
				// With repeats allowed, every column is offered, and columns sharing a name stay
				// separate by lineage id.
				foreach(UIColumnName l in _columnNames)
				{
					Items.Add(l.Name);
				    _currentColumnNames.Add(new UIColumnName(l.Name, l.ID));
				}
			}
		}
		
		/// <summary>
		/// disable the carriagereturn!!
		/// </summary>
		bool IDataGridViewEditingControl.RepositionEditingControlOnValueChange
		{
			// Returning false keeps the editing control where it is when the value changes.
			get { return false;}
		}
		#endregion
    }
}
