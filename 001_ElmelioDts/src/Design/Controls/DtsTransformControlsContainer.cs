/*
 * Hosts a two-pane SSIS column editor: a list of available columns on top and a settings grid
 * below, kept in step with a pipeline component through its design-time wrapper. SetupControl
 * picks a layout mode, fills both panes from the current input, output or external metadata, and
 * stores the mode that every event handler later branches on. Ticking or unticking a column in the
 * top list calls the wrapper to set usage types, insert, map or delete output columns, then adds
 * or removes grid rows. Editing or deleting a grid row pushes the change back to the component and
 * re-syncs the ticks. ErrorCollectionService and DesignTimeComponent must be set before
 * SetupControl runs and before any event fires.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Elmelio.Dts.Component;
using Elmelio.Dts.Pipeline;
using Elmelio.Dts.Properties;
using System.Runtime.InteropServices;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// Construction is gated by LibraryLicenseProvider through the LicenseManager.Validate call in
	/// the constructor.
	/// </summary>
	[LicenseProvider(typeof(LibraryLicenseProvider))]
	public class DtsTransformControlsContainer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Input whose virtual columns the input-selection modes list and map. It is replaced by
		/// SetupControl and by the input overload of AddColumnsControl.
		/// </summary>
		private IDTSInput100 _input;
		/// <summary>
		/// Output that receives new output columns in the output-properties and external-metadata
		/// modes. It is replaced by SetupControl and by the output overload of AddColumnsControl.
		/// </summary>
		private IDTSOutput100 _output;
		/// <summary>
		/// Every metadata change (usage types, output columns, properties, mappings) goes through
		/// this wrapper. It is never created here, so it must be assigned before any column is
		/// ticked or edited.
		/// </summary>
		private CManagedComponentWrapper _designTimeComponent;
		/// <summary>
		/// Each event handler clears it first, and CommonUI.GetErrorCollectionServiceMessage reads
		/// it to build messages; SetupControl asserts that it is set.
		/// </summary>
		private IErrorCollectionService _errorCollectionService;
		/// <summary>
		/// Every handler branches on this value. While it is UserDefined, which it stays until
		/// SetupControl is called, ticking and deleting make no metadata calls.
		/// </summary>
		private UIComponentType _uicomponentType = UIComponentType.UserDefined;
		/// <summary>
		/// Usage type applied when a ticked input column is mapped. Unticking or deleting a row
		/// resets the column to UT_IGNORED instead.
		/// </summary>
		private DTSUsageType _usageType = DTSUsageType.UT_READONLY;
		/// <summary>
		/// When null, DisplayError falls back to a plain MessageBox.
		/// </summary>
		private ErrorMessage _errorMessage;
		/// <summary>
		/// Composite format strings that take the input column name as argument {0}. For example, a
		/// format of "{0}_Clean" turns input column Name into output column Name_Clean.
		/// </summary>
		private string _newOutputColumnNameFormat = "{0}";
		private string _newOutputColumnDescriptionFormat = "{0}";
		/// <summary>
		/// Name of the output-column custom property that stores the linked input column ID. When
		/// it is empty, no link is written when an output column is inserted.
		/// </summary>
		private string _outputColumnPropertyInputColumnID = "";
		/// <summary>
		/// Minimum width passed for the input-name settings column. SetupInputColumnSelection picks
		/// which of the two constants a mode gets.
		/// </summary>
		private const int InputColumnWidth = 155;
		private const int InputColumnWithPropertiesWidth = 400;
		/// <summary>
		/// Only the output-properties layout reads this flag, to add its Size column.
		/// </summary>
		private bool _includeDataLengthColumn;
		private System.Windows.Forms.SplitContainer splitContainer;
		/// <summary>
		/// Top pane holding one or more column lists. The sync and untick code always addresses the
		/// first list, at index 0.
		/// </summary>
		private DtsColumnsControlContainer dtsColumnsControlContainer;
		/// <summary>
		/// Bottom pane holding the settings grid. The constructor wires its DeleteSettingsRow and
		/// ChangedSettingsRow events.
		/// </summary>
		private DtsColumnSettingsControl dtsColumnSettingsControl;
		private System.ComponentModel.IContainer components = null;

		#region Constructor
		/// <summary>
		/// The license is validated before the child controls are built, so an unlicensed use
		/// throws LicenseException and no panes are created. The two grid events are hooked after
		/// InitializeComponent because the grid control does not exist before it.
		/// </summary>
		public DtsTransformControlsContainer() : base()
		{
			LicenseManager.Validate(typeof(DtsTransformControlsContainer), this);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			dtsColumnSettingsControl.DeleteSettingsRow += new DeleteSettingsRowEventHandler(dtsColumnSettingsControl_DeleteSettingsRow);
			dtsColumnSettingsControl.ChangedSettingsRow +=new ChangedSettingsRowEventHandler(dtsColumnSettingsControl_ChangedSettingsRow);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Design time Instance.
		/// </summary>
		[System.CLSCompliant(false)]
		public CManagedComponentWrapper DesignTimeComponent
		{
			set {_designTimeComponent = value;}
			get {return _designTimeComponent;}
		}

		/// <summary>
		/// Exposes the top pane directly. Lists added through it do not get the tick handler that
		/// AddColumnsControl attaches.
		/// </summary>
		public DtsColumnsControlContainer ColumnsControlContainer
		{
			get { return dtsColumnsControlContainer; }
		}
		
		public DtsColumnSettingsControl ColumnSettings
		{
			get { return dtsColumnSettingsControl; }
		}

		/// <summary>
		/// This is a read only property.  DtsTransformControlsContainer defaults to the UserDefined type until SetupControl
		/// is called, which sets it to another value.
		/// </summary>
		public UIComponentType UIComponentType
		{
			get {return _uicomponentType;}
		}

		/// <summary>
		/// Used when adding a new output column in InputColumnSelectionWithOutputProperties mode.  The output column
		/// name format is a format string where the input column name is substituted in for {0}.  Defaults to {0}.
		/// This is ignored if InputColumnName is modified in the grid.
		/// </summary>
		public string NewOutputColumnNameFormat
		{
			set {_newOutputColumnNameFormat = value;}
			get {return _newOutputColumnNameFormat;}
		}

		/// <summary>
		/// Used when adding a new output column in InputColumnSelectionWithOutputProperties mode.  The output column
		/// description format is a format string where the input column name is substituted in for {0}.  Defaults to {0}.
		/// </summary>
		public string NewOutputColumnDescriptionFormat
		{
			set {_newOutputColumnDescriptionFormat = value;}
			get {return _newOutputColumnDescriptionFormat;}
		}

		/// <summary>
		/// Identifies the output column property where InputColumnSelectionWithOutputProperties sets the input column ID.
		/// When the row is deleted, this property value is used to find and delete the output column.
		/// </summary>
		public string OutputColumnPropertyInputColumnID
		{
			set {_outputColumnPropertyInputColumnID = value;}
			get {return _outputColumnPropertyInputColumnID;}
		}

		/// <summary>
		/// Include data length column when using InputColumnSelectionWithOutputProperties.  Defaults is False.
		/// Only a few data types have lengths (DT_WSTR is one).
		/// </summary>
		public bool IncludeDataLengthColumn
		{
			set {_includeDataLengthColumn = value;}
			get {return _includeDataLengthColumn;}
		}
		
		/// <summary>
		/// This is used to display error messages from the Pipeline to the Visual Studio Tasks window.  It is
		/// a required field.
		/// </summary>
		public IErrorCollectionService ErrorCollectionService
		{
			set {_errorCollectionService = value;}
			get {return _errorCollectionService;}
		}

		/// <summary>
		/// Set this if you prefer to display warnings and errors in a MessageBox instead ofVS.NET Tasks.  An exception to this
		/// is that all exceptions will still be raised via VS.NET Tasks (because some exceptions are good, and others need
		/// to be trapped).
		/// </summary>
		public ErrorMessage ErrorMessage
		{
			set {_errorMessage = value;}
			get {return _errorMessage;}
		}

		/// <summary>
		/// When mapping an input column in InputColumnSelection or InputColumnSelectionWithOutputProperties modes,
		/// this UsageType will be used on the mapping.  The default is UT_READONLY.
		/// </summary>
		[System.CLSCompliant(false)]
		public DTSUsageType UsageType
		{
			set {_usageType = value;}
			get {return _usageType;}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The convenience overloads forward to the four-argument SetupControl, passing null for
		/// the missing input or output and for any extra settings columns.
		/// </summary>
		[System.CLSCompliant(false)]
		public void SetupControl(UIComponentType componentType, IDTSInput100 input)
		{
			SetupControl(componentType, input, null, null);
		}

		[System.CLSCompliant(false)]
		public void SetupControl(UIComponentType componentType, IDTSInput100 input, DataGridViewColumn[] settingsColumns)
		{
			SetupControl(componentType, input, null, settingsColumns);
		}

		[System.CLSCompliant(false)]
		public void SetupControl(UIComponentType componentType, IDTSOutput100 output)
		{
			SetupControl(componentType, null, output, null);
		}

		[System.CLSCompliant(false)]
		public void SetupControl(UIComponentType componentType, IDTSOutput100 output, DataGridViewColumn[] settingsColumns)
		{
			SetupControl(componentType, null, output, settingsColumns);
		}
		
		/// <summary>
		/// Records the mode, input and output, empties both panes, then builds the layout for that
		/// mode. UserDefined stops after the clearing and leaves the panes empty for the caller to
		/// fill. Any exception, including an unknown mode, is shown in a message box and then
		/// rethrown, so the caller sees both the dialog and the exception.
		/// </summary>
		[System.CLSCompliant(false)]
		public void SetupControl(UIComponentType componentType, IDTSInput100 input, IDTSOutput100 output, DataGridViewColumn[] settingsColumns)
		{
			Debug.Assert(_errorCollectionService != null, "Set ErrorCollectionService property before calling SetupControl");
			try
			{
				// The mode is copied to the settings control before any layout is built.
				dtsColumnSettingsControl.UIComponentType = componentType;
				_uicomponentType = componentType;
				_input = input;
				_output = output;
				dtsColumnsControlContainer.RemoveColumnsControl();
				dtsColumnSettingsControl.Clear();
				if (_uicomponentType == UIComponentType.UserDefined)
					return;
				if (_uicomponentType == UIComponentType.InputColumnSelection || 
					_uicomponentType == UIComponentType.InputColumnSelectionWithProperties)
				{
					SetupInputColumnSelection(settingsColumns);
				}
				else if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties )
				{
					SetupInputColumnSelectionWithOutputProperties(settingsColumns);
				}
				else if (_uicomponentType == UIComponentType.SourceWithExternalMetadata)
				{
					SetupSourceWithExternalMetadata(output);
				}
				else 
				{
					throw new ArgumentOutOfRangeException("UIComponentType not recognised for Setup.");
				}
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(this, ex);
				throw;
			}
		}
		
		/// <summary>
		/// Builds the layout for the two input-selection modes. It adds one list of virtual input
		/// columns on top, an input-name selector column, any extra caller columns, and finally one
		/// grid row for each virtual column already in use.
		/// </summary>
		private void SetupInputColumnSelection(DataGridViewColumn[] settingsColumns)
		{
			// InputColumnSelection gets the 400 width; InputColumnSelectionWithProperties keeps
			// 155.
			int columnWidth = DtsTransformControlsContainer.InputColumnWidth;
			if (UIComponentType.InputColumnSelection == _uicomponentType)
				columnWidth = DtsTransformControlsContainer.InputColumnWithPropertiesWidth;
			ClearAll();
			AddColumnsControl("Available Input Columns", _input, UIColumnType.InputVirtualInputColumns);
			// The four-argument AddSettingsColumn passes unique = true, so this selector is built
			// as ColumnSelectorUnique, unlike the one in the output-properties layout.
			AddSettingsColumn("InputColumnName", "Input Columns", columnWidth, new UIColumnNameCollection(_input.GetVirtualInput().VirtualInputColumnCollection));
			if (settingsColumns != null) 
			{
				for (int i =0; i < settingsColumns.Length; i++) 
				{
					AddSettingsColumn(settingsColumns[i]);
				}
			}
			IDTSVirtualInputColumnCollection100 dtsVirtualInputColumnCollection = _input.GetVirtualInput().VirtualInputColumnCollection;
			for (int i= 0; i < dtsVirtualInputColumnCollection.Count; i++) 
			{
				IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInputColumnCollection[i];
				// Only columns already in use (UT_READONLY or UT_READWRITE) are pre-loaded as grid rows;
				// UT_IGNORED virtual columns stay unticked in the upper list.
				if (dtsVirtualInputColumn.UsageType == DTSUsageType.UT_READONLY || 
					dtsVirtualInputColumn.UsageType == DTSUsageType.UT_READWRITE)
				{
					// Plain selection passes the virtual column. The properties mode looks up the
					// real input column by lineage ID and passes it with true, and
					// ChangedSettingsRow later writes that row's custom-property cells to this
					// input column.
					if (_uicomponentType == UIComponentType.InputColumnSelection)
					{
						dtsColumnSettingsControl.AddColumnRow(dtsVirtualInputColumn);
					}
					else 
					{
						IDTSInputColumn100 dtsInputColumn = _input.InputColumnCollection.GetInputColumnByLineageID(dtsVirtualInputColumn.LineageID);
						dtsColumnSettingsControl.AddColumnRow(dtsInputColumn, true);
					} 
				}
			}
		}

		/// <summary>
		/// Builds the output-properties layout: a non-unique input selector, an editable
		/// output-name column, an optional Size column, then the caller's columns. The selector is
		/// non-unique, and the untick handler expects that several rows can name the same input
		/// column.
		/// </summary>
		private void SetupInputColumnSelectionWithOutputProperties(DataGridViewColumn[] settingsColumns)
		{
			ClearAll();
			AddColumnsControl("Available Input Columns", _input, UIColumnType.InputVirtualInputColumns);
			AddSettingsColumn("InputColumnName", "Input Columns", 110, new UIColumnNameCollection(_input.GetVirtualInput().VirtualInputColumnCollection), false);
			AddSettingsColumn("OutputColumnName", "Output Column", DtsColumnSettingsType.TextBoxColumnName, 110);
			if (_includeDataLengthColumn)
				AddSettingsColumn("OutputColumnDataLength", "Size", DtsColumnSettingsType.Number, 60);
			if (settingsColumns != null) 
			{
				for (int i =0; i < settingsColumns.Length; i++) 
				{
					AddSettingsColumn(settingsColumns[i]);
				}
			}

			// Rows are rebuilt by pairing each in-use input column with every output column whose
			// link property holds that input column's ID. An input column linked from two outputs
			// yields two rows, and output columns without the link property get no row.
			IDTSOutputColumnCollection100 dtsOutputColumnCollection = _output.OutputColumnCollection;
			IDTSVirtualInputColumnCollection100 dtsVirtualInputColumnCollection = _input.GetVirtualInput().VirtualInputColumnCollection;
			for (int i= 0; i < dtsVirtualInputColumnCollection.Count; i++) 
			{
				IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInputColumnCollection[i];
				if (dtsVirtualInputColumn.UsageType == DTSUsageType.UT_READONLY || 
					dtsVirtualInputColumn.UsageType == DTSUsageType.UT_READWRITE)
				{
					IDTSInputColumn100 dtsInputColumn = _input.InputColumnCollection.GetInputColumnByLineageID(dtsVirtualInputColumn.LineageID);
					foreach (IDTSOutputColumn100 dtsOutputColumn in dtsOutputColumnCollection) 
					{
						// Output columns that lack the link property are skipped before its value
						// is read and converted.
						if (ComponentHelper.CustomPropertyExists(dtsOutputColumn, _outputColumnPropertyInputColumnID))
							if (dtsInputColumn.ID == System.Convert.ToInt32(dtsOutputColumn.CustomPropertyCollection[_outputColumnPropertyInputColumnID].Value))
						{
							// -1 requests a new row, as the tick handler does.
							// AddUpdateOutputColumn instead passes the index of an existing row.
							dtsColumnSettingsControl.AddUpdateColumnRow(dtsInputColumn, dtsOutputColumn, -1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the source layout from the external metadata: one grid row for each existing
		/// output column, paired with the external column that its ExternalMetadataColumnID points
		/// at. The loop reads the output parameter while the controls use _output; SetupControl
		/// passes the same object to both.
		/// </summary>
		private void SetupSourceWithExternalMetadata(IDTSOutput100 output)
		{
			ClearAll();
			AddColumnsControl("Available External Columns", _output, UIColumnType.OutputExternalMetadataColumns);
			AddSettingsColumn("ExternalColumnName", "External Column", 200, 
				new UIColumnNameCollection(_output.ExternalMetadataColumnCollection));
			AddSettingsColumn("OutputColumnName", "Output Column", DtsColumnSettingsType.TextBoxColumnName, 200);
			for (int i = 0; i < output.OutputColumnCollection.Count; i++) 
			{
				IDTSOutputColumn100 dtsOutputColumn = output.OutputColumnCollection[i];
				IDTSExternalMetadataColumn100 dtsExternalMetadataColumn = output.ExternalMetadataColumnCollection.GetObjectByID(dtsOutputColumn.ExternalMetadataColumnID);
				dtsColumnSettingsControl.AddColumnRow(dtsExternalMetadataColumn, dtsOutputColumn);
			}
		}

		/// <summary>
		/// Removes every column list from the top pane and every row and column from the grid. Each
		/// Setup helper calls it before adding its own columns, so repeated SetupControl calls do
		/// not stack columns.
		/// </summary>
		public void ClearAll()
		{
			dtsColumnsControlContainer.RemoveColumnsControl();
			dtsColumnSettingsControl.Settings.Rows.Clear();
			dtsColumnSettingsControl.Settings.Columns.Clear();
		}
		#endregion

		#region Container Column Controls Methods
		/// <summary>
		/// Adds a titled list to the top pane and routes its tick events to
		/// dtsColumnsForm_ColumnSelection. It also replaces _input, so adding a list for a
		/// different input redirects every later handler to that input.
		/// </summary>
		[System.CLSCompliant(false)]
		public void AddColumnsControl(string title, IDTSInput100 input, UIColumnType columnType)
		{
			_input = input;
			int newColumnsControlIndex = dtsColumnsControlContainer.AddColumnsControl(title);
			// Type, selection handler and input all go to the newly added columns control.
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].ColumnType = columnType;
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].ColumnSelection += new ColumnSelectionEventHandler(dtsColumnsForm_ColumnSelection);
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].Input = input;
		}

		[System.CLSCompliant(false)]
		public void AddColumnsControl(string title, IDTSOutput100 output, UIColumnType columnType)
		{
			// The output counterpart of the method above. It replaces _output, which every later
			// output-side handler uses.
			_output = output;
			int newColumnsControlIndex = dtsColumnsControlContainer.AddColumnsControl(title);
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].ColumnType = columnType;
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].ColumnSelection += new ColumnSelectionEventHandler(dtsColumnsForm_ColumnSelection);
			dtsColumnsControlContainer.ColumnsControlCollection[newColumnsControlIndex].Output = output;
		}
		#endregion

		#region Settings Column Setup Methods
		/// <summary>
		/// Appends a caller-built grid column unchanged. ChangedSettingsRow treats it as a property
		/// column only if its Tag is the string CustomProperty.
		/// </summary>
		public void AddSettingsColumn(DataGridViewColumn settingsColumn)
		{
			dtsColumnSettingsControl.AddColumn(settingsColumn);
		}

		public void AddSettingsColumn(string name, string title, DtsColumnSettingsType columnType, int minWidth)
		{
			AddSettingsColumn(name, title, columnType, minWidth, null);
		}

		/// <summary>
		/// Passes null as the first argument and as the column-name list; items supplies fixed
		/// choices, if there are any.
		/// </summary>
		public void AddSettingsColumn(string name, string title, DtsColumnSettingsType columnType, int minWidth, object[] items)
		{
			dtsColumnSettingsControl.AddColumn(null, name, title, columnType, minWidth, items, null);
		}

		public void AddSettingsColumn(string name, string title, int minWidth, UIColumnNameCollection columnNames)
		{
			AddSettingsColumn(name, title, minWidth, columnNames, true);
		}
		/// <summary>
		/// unique chooses ColumnSelectorUnique over ColumnSelector. Either way, the column gets the
		/// column-name list as its choices.
		/// </summary>
		public void AddSettingsColumn(string name, string title, int minWidth, UIColumnNameCollection columnNames, bool unique)
		{
			if (unique)
				dtsColumnSettingsControl.AddColumn(null, name, title, DtsColumnSettingsType.ColumnSelectorUnique, minWidth, null, columnNames);
			else 
				dtsColumnSettingsControl.AddColumn(null, name, title, DtsColumnSettingsType.ColumnSelector, minWidth, null, columnNames);
		}
		#endregion
	
		#region Methods for handling events

		/// <summary>
		/// Maps an input column and creates its output column for a grid row whose selector has
		/// just been filled in; ChangedSettingsRow calls it. It sets the usage type, appends an
		/// output column named from the two format strings, writes the input column ID into the
		/// link property when one is named, then updates the row at rowIndex. Errors propagate to
		/// the caller, which reports them.
		/// </summary>
		private void AddUpdateOutputColumn(int dtsInputColumnLineageId, int rowIndex)
		{
			IDTSVirtualInput100 dtsVirtualInput = _input.GetVirtualInput();
			IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(dtsInputColumnLineageId);
			IDTSInputColumn100 dtsInputColumn = 
				_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, _usageType);

			// Passing Count as the index appends after the last output column. With 3 output
			// columns, for example, the new one goes in at index 3.
			IDTSOutputColumn100 dtsOutputColumn = _designTimeComponent.InsertOutputColumnAt(_output.ID, _output.OutputColumnCollection.Count, 
				String.Format(_newOutputColumnNameFormat, dtsInputColumn.Name), String.Format(_newOutputColumnDescriptionFormat, dtsInputColumn.Name));
			if (_outputColumnPropertyInputColumnID != null && _outputColumnPropertyInputColumnID.Length > 0)
				_designTimeComponent.SetOutputColumnProperty(_output.ID, dtsOutputColumn.ID, 
					_outputColumnPropertyInputColumnID, dtsInputColumn.ID);
			dtsColumnSettingsControl.AddUpdateColumnRow(dtsInputColumn, dtsOutputColumn, rowIndex);
		}

		/// <summary>
		/// Handles ticks and unticks in the top lists. In each mode a tick makes the matching
		/// metadata change and then adds a grid row, while an untick undoes the metadata and
		/// removes the row. When a component call fails, the handler sets e.Cancel and returns
		/// before the grid is touched.
		/// </summary>
		private void dtsColumnsForm_ColumnSelection(object sender, ColumnSelectionEventArgs e)
		{
			_errorCollectionService.ClearErrors();
			if (e.Selected) 
			{
				if (_uicomponentType == UIComponentType.UserDefined) 
				{	
					// Do nothing - user must define all that happens.
					return; 
				}
				else if (_uicomponentType == UIComponentType.InputColumnSelection || 
					_uicomponentType == UIComponentType.InputColumnSelectionWithProperties) 
				{
					IDTSVirtualInput100 dtsVirtualInput = _input.GetVirtualInput();
					IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(e.DtsColumnLineageID);
					try 
					{
						_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, _usageType);
					}
					catch (Exception ex) 
					{
						// The component's pending error text is shown with the exception, and the
						// tick is cancelled before any row is added.
						ExceptionMessageBox.Show(this, _errorCollectionService.GetErrorMessage(true), ex);
						e.Cancel = true;
						return;
					}
					// A failure while adding the row is shown and rethrown rather than cancelled,
					// and the usage type set above is not reset here.
					try 
					{
						if (_uicomponentType == UIComponentType.InputColumnSelection) 
						{
							dtsColumnSettingsControl.AddColumnRow(dtsVirtualInputColumn);
						}
						else 
						{
							IDTSInputColumn100 dtsInputColumn = _input.InputColumnCollection.GetInputColumnByLineageID(dtsVirtualInputColumn.LineageID);
							dtsColumnSettingsControl.AddColumnRow(dtsInputColumn, true);
						} 
					}
					catch (Exception ex) 
					{
						ExceptionMessageBox.Show(this, ex);
						throw;
					}
				}
				else if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties)
				{
					IDTSVirtualInput100 dtsVirtualInput = _input.GetVirtualInput();
					IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(e.DtsColumnLineageID);
					// Starts as null so that the catch can tell whether SetUsageType succeeded
					// before the failure.
					IDTSInputColumn100 dtsInputColumn = null;
					IDTSOutputColumn100 dtsOutputColumn;
					try 
					{
						dtsInputColumn = 
							_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, _usageType);

						// Usage type and output column are created in one try; if inserting the
						// output fails, the input column is set back to unused.
						dtsOutputColumn = _designTimeComponent.InsertOutputColumnAt(_output.ID, _output.OutputColumnCollection.Count, 
							String.Format(_newOutputColumnNameFormat, dtsInputColumn.Name), String.Format(_newOutputColumnDescriptionFormat, dtsInputColumn.Name));
					}
					catch (Exception ex) 
					{
						this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
						if (dtsInputColumn != null)
							_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, DTSUsageType.UT_IGNORED);
						e.Cancel = true;
						return;
					}
					// A failure here cancels the selection, and the output column just inserted
					// and the input column's usage are undone with it.
					if (_outputColumnPropertyInputColumnID != null && _outputColumnPropertyInputColumnID.Length > 0) 
					{
						try 
						{
							_designTimeComponent.SetOutputColumnProperty(_output.ID, dtsOutputColumn.ID, 
								_outputColumnPropertyInputColumnID, dtsInputColumn.ID);
						}
						catch (Exception ex) 
						{
							this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
							_designTimeComponent.DeleteOutputColumn(_output.ID, dtsOutputColumn.ID);
							_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, DTSUsageType.UT_IGNORED);
							e.Cancel = true;
							return;
						}
					}
					// The row is added only after every component call above has succeeded; -1
					// asks for a new row.
					dtsColumnSettingsControl.AddUpdateColumnRow(dtsInputColumn, dtsOutputColumn, -1);
				}
				else if (_uicomponentType == UIComponentType.SourceWithExternalMetadata) 
				{
					// In this mode the event's lineage ID is used as an external metadata column
					// ID.
					IDTSOutputColumn100 dtsOutputColumn;
					IDTSExternalMetadataColumn100 dtsExternalMetadataColumn = 
						_output.ExternalMetadataColumnCollection.GetObjectByID(e.DtsColumnLineageID);
					try 
					{
						// The new output column takes the external column's name and an empty
						// description, then its data type, length, precision, scale and code page,
						// and is finally mapped to it. For example, an external DT_WSTR column of
						// length 50 requests a DT_WSTR output column of length 50.
						dtsOutputColumn = _designTimeComponent.InsertOutputColumnAt(_output.ID, _output.OutputColumnCollection.Count, 
							dtsExternalMetadataColumn.Name, "");

						_designTimeComponent.SetOutputColumnDataTypeProperties(_output.ID, 
							dtsOutputColumn.ID, 
							dtsExternalMetadataColumn.DataType,
							dtsExternalMetadataColumn.Length,
							dtsExternalMetadataColumn.Precision,
							dtsExternalMetadataColumn.Scale,
							dtsExternalMetadataColumn.CodePage);
						_designTimeComponent.MapOutputColumn(_output.ID, dtsOutputColumn.ID, dtsExternalMetadataColumn.ID, true);
					}
					catch (Exception ex) 
					{
						this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
						e.Cancel = true;
						return;
					}
					// As in the input modes, a grid failure is shown and rethrown rather than
					// cancelled, and the output column stays inserted.
					try 
					{
						dtsColumnSettingsControl.AddColumnRow(dtsExternalMetadataColumn, dtsOutputColumn);
					} 
					catch (Exception ex) 
					{
						ExceptionMessageBox.Show(this, ex);
						throw;
					}
				}
			} 
			else 
			{
				if (_uicomponentType == UIComponentType.UserDefined) 
				{	
					// Do nothing - user must define all that happens.
				}
				else if (_uicomponentType == UIComponentType.InputColumnSelection || 
					_uicomponentType == UIComponentType.InputColumnSelectionWithProperties ||
					_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties) 
				{
					// Only this mode can have several rows for one input column, so the user is
					// warned before all of them go. Answering No cancels the untick.
					if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties)
					{
						int inputNameColumnIndex = dtsColumnSettingsControl.Settings.Columns["InputColumnName"].Index;
						int inputNameColumnCount = 0;
						// Counts the rows whose selector Tag equals the unticked lineage ID,
						// skipping the new-row placeholder. The check runs inside the loop, so the
						// prompt appears as soon as a second match is found; for example, two rows
						// both set to lineage 42 trigger it at the second row, and the loop stops
						// either way.
						foreach (DataGridViewRow settingsRow in dtsColumnSettingsControl.Settings.Rows)
						{
							if (! settingsRow.IsNewRow)
								if (CommonUI.ConvertToInt(settingsRow.Cells[inputNameColumnIndex].Tag) == e.DtsColumnLineageID)
									inputNameColumnCount += 1;
							if (inputNameColumnCount > 1) 
							{
								String msg = String.Format(Elmelio.Dts.Properties.Resources.MultipleMappedOutputColumn, e.ColumnName);
								// Button2, No, is the default, so pressing Enter keeps the
								// columns.
								DialogResult msgResult = MessageBox.Show(this, msg, "Delete Columns", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
								if (msgResult == DialogResult.No) 
								{
									e.Cancel = true;
									return;
								}
								break;
							}
						}
					}
					IDTSVirtualInput100 dtsVirtualInput = _input.GetVirtualInput();
					IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(e.DtsColumnLineageID);
					try 
					{
						// The input column is set UT_IGNORED only after the user confirmed, and the
						// grid row is removed only when that succeeds.
						_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, DTSUsageType.UT_IGNORED);
					}
					catch (Exception ex) 
					{
						this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
						e.Cancel = true;
						return;
					}
					dtsColumnSettingsControl.RemoveRow(CommonUI.ConvertToInt(e.DtsColumnLineageID));
				}
				else if (_uicomponentType == UIComponentType.SourceWithExternalMetadata) 
				{
					IDTSExternalMetadataColumn100 dtsExternalMetadataColumn = 
						_output.ExternalMetadataColumnCollection.GetObjectByID(e.DtsColumnLineageID);
					// Only the first output column mapped to the external column is deleted,
					// because the loop breaks after it. If none matches, nothing is deleted, but
					// the row is still removed below.
					foreach (IDTSOutputColumn100 dtsOutputColumn100 in _output.OutputColumnCollection) 
					{
						if (dtsOutputColumn100.ExternalMetadataColumnID == dtsExternalMetadataColumn.ID) 
						{
							try 
							{
								// Errors are cleared again just before the delete, so the message
								// reflects only that call.
								_errorCollectionService.ClearErrors();
								_designTimeComponent.DeleteOutputColumn(_output.ID, dtsOutputColumn100.ID);
							}
							catch (Exception ex) 
							{
								this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
								e.Cancel = true;
								return;
							}
							break;
						}
					}
					dtsColumnSettingsControl.RemoveRow(CommonUI.ConvertToInt(e.DtsColumnLineageID));
				}
			}
		}
		
		/// <summary>
		/// Runs after a grid cell changes. A selector change first re-syncs every tick in the first
		/// top list to whether a grid row references that column; in the output-properties mode it
		/// then creates output columns for rows that lack one. After that, the mode-specific blocks
		/// push the edited value to the component as input column properties, output names,
		/// lengths, custom properties or source output names. The blocks are independent ifs, so
		/// one change can pass through several of them.
		/// </summary>
		private void dtsColumnSettingsControl_ChangedSettingsRow(object sender, ChangedSettingsRowEventArgs e)
		{
			_errorCollectionService.ClearErrors();
			// Returns quietly if the sender is not the DataGridView itself.
			DataGridView settings = sender as DataGridView;
			if (settings == null)
				return;
			DataGridViewRow row = settings.Rows[e.RowIndex];
			DataGridViewCell changedCell = row.Cells[e.Column.Index];
			if (e.Column is DataGridViewColumnSelectorColumn)
			{
				int settingsInputColumnNameIndex = GetColumnIndex(settings);
				// Only the first list is synced. Each of its real rows is ticked when some grid
				// row's selector Tag equals the list row's Tag; for example, if grid rows hold
				// lineage IDs 7 and 9, the list rows tagged 7 and 9 become ticked and all others
				// unticked.
				foreach (DataGridViewRow rowColumn in dtsColumnsControlContainer.ColumnsControlCollection[0].Rows)
				{
					if (!rowColumn.IsNewRow) 
					{
						Debug.Assert(rowColumn.Tag != null, "rowColumn Tag is Null");
						bool inputColumnSelected = false;
						foreach (DataGridViewRow rowSettings in settings.Rows) 
						{
							// Convert.ToInt32 turns a null Tag into 0, so an empty selector
							// matches no list row with a nonzero Tag.
							int settingsRowInputColumnID = Convert.ToInt32(rowSettings.Cells[settingsInputColumnNameIndex].Tag);
							if (settingsRowInputColumnID == CommonUI.ConvertToInt(rowColumn.Tag)) 
							{
								inputColumnSelected = true;
								break;
							}
						}
						if (dtsColumnsControlContainer.ColumnsControlCollection[0].RowSelected(rowColumn.Index) != inputColumnSelected) 
						{
							dtsColumnsControlContainer.ColumnsControlCollection[0].SetRowSelectedByIndex(rowColumn.Index, inputColumnSelected);
						}
					}
				}
				if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties)
				{
					int outputNameColumnIndex = settings.Columns["OutputColumnName"].Index;
					// Grid rows whose output-name Tag is 0 have no output column yet. Each such
					// row gets one built from the input column chosen in its own selector.
					foreach (DataGridViewRow rowSettings in settings.Rows) 
					{
						// A null Tag also converts to 0, so rows with an empty output-name Tag
						// count as lacking an output column.
						int itemNewId = Convert.ToInt32(rowSettings.Cells[outputNameColumnIndex].Tag);
						if ((! rowSettings.IsNewRow) && (itemNewId == 0)) 
						{
							int settingsInputColumnID = Convert.ToInt32(rowSettings.Cells[settingsInputColumnNameIndex].Tag);
							try 
							{
								_errorCollectionService.ClearErrors();
								this.AddUpdateOutputColumn(settingsInputColumnID, rowSettings.Index);
							}
							catch (Exception ex) 
							{
								this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
								// Returns on the first failure, so later rows stay without output
								// columns until the next selector change.
								return;
							}
						}
					}
				}
			}

			// Properties mode: every settings column tagged CustomProperty is written to the
			// changed row's input column, as an input column property named after the grid column.
			// Cell 0 is read as that input column's lineage ID.
			if (_uicomponentType == UIComponentType.InputColumnSelectionWithProperties) 
			{
				if (e.RowIndex >= 0)
				{
					if (row.Cells[0].Tag != null) 
					{
						int lineageID = Convert.ToInt32(row.Cells[0].Tag);
						IDTSInputColumn100 inputColumn;
						try 
						{
							inputColumn = _input.InputColumnCollection.GetInputColumnByLineageID(lineageID);
						}
						catch (COMException cEx)
						{
							// this can happen when the input is being deleted.
							Debug.Assert(false, cEx.ToString());
							return; 
						}
						foreach (DataGridViewColumn column in settings.Columns) 
						{
							if (column.Tag != null && column.Tag.ToString() == "CustomProperty") //Is this a second coloumn that isn't used to specify the input column? 
							{
								DataGridViewCell value = settings.Rows[e.RowIndex].Cells[column.Index];
								try 
								{
									_errorCollectionService.ClearErrors();
									// Operation cells hold their value separately, so it is
									// converted to the cell's ValueType before it is set; other
									// cells pass Value as it is.
									if (column is DataGridViewOperationColumn) 
									{
										DataGridViewOperationCell operationValue = (DataGridViewOperationCell) value;
										_designTimeComponent.SetInputColumnProperty(_input.ID, 
											inputColumn.ID, 
											column.Name, 
											Convert.ChangeType(operationValue.OperationValue, operationValue.ValueType));
									}
									else
									{
										_designTimeComponent.SetInputColumnProperty(_input.ID, inputColumn.ID, column.Name, value.Value);
									}
								}
								catch (Exception ex) 
								{
									this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
									// Stops at the first failing property, so later properties in
									// the row are not written for this change.
									return; 
								}
							}
						}
					}
					else 
					{
						Debug.Assert(false, "Null Tag");
					}
				}					
			}
			
			if (_uicomponentType == UIComponentType.SourceWithExternalMetadata)
				this.ChangedSettings_SourceWithExternalMetadata(e, settings);

			// Output-properties mode: cell 1 is read as the output column's lineage ID. This
			// matches the order in which setup adds the columns, input name first and then output
			// name.
			if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties)
			{
				// Renames the output column directly on the metadata object rather than through
				// the wrapper. Empty names, and rows whose ID is 0 because they have no output
				// column, are skipped.
				if (e.Column is DataGridViewTextBoxColumnNameColumn && e.Column.Name == "OutputColumnName") 
				{
					int outputColumnID = Convert.ToInt32(row.Cells[1].Tag);
					if (outputColumnID > 0)
						if (e.Value != null && e.Value.ToString().Length > 0) 
					{
						IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetOutputColumnByLineageID(outputColumnID);
						dtsOutputColumn.Name = changedCell.Value.ToString();
					}
				}
				else if (e.Column is DataGridViewColumnSelectorColumn) 
				{
					foreach (DataGridViewCell cell in settings.Rows[e.RowIndex].Cells) 
					{
						if (cell.OwningColumn is DataGridViewTextBoxColumnNameColumn)
						{
							if (cell.Value == null)
								cell.Value = e.Value;
						}
						else if (cell.OwningColumn is DataGridViewNumberColumn && cell.OwningColumn.Name == "OutputColumnDataLength")
						{
							if (row.Cells[1].Tag != null)
							{
								int outputColumnID = Convert.ToInt32(row.Cells[1].Tag);
								IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetOutputColumnByLineageID(outputColumnID);
								cell.Value = dtsOutputColumn.Length;
							}
							else
							{
								Debug.Assert(false, "Null Tag");
							}
						}
					}
				}
				else if (e.Column is DataGridViewNumberColumn && e.Column.Name == "OutputColumnDataLength")
				{
					int outputColumnID = Convert.ToInt32(row.Cells[1].Tag);
					if (outputColumnID > 0) 
					{
						IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetOutputColumnByLineageID(outputColumnID);
						try 
						{
							_errorCollectionService.ClearErrors();
							_designTimeComponent.SetOutputColumnDataTypeProperties(_output.ID, dtsOutputColumn.ID, dtsOutputColumn.DataType, 
								Convert.ToInt32(changedCell.Value), dtsOutputColumn.Precision, dtsOutputColumn.Scale, dtsOutputColumn.CodePage);
						}
						catch (Exception ex) 
						{
							this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
							return;
						}
					}
				}
				// In this mode custom-property columns are written to the row's output column,
				// whereas the properties mode writes them to the input column.
				if (e.Column.Tag != null && e.Column.Tag.ToString() == "CustomProperty") //Is this a second coloumn that isn't used to specify the input column? 
				{
					int outputColumnID = Convert.ToInt32(row.Cells[1].Tag);
					if (outputColumnID > 0) 
					{
						IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetOutputColumnByLineageID(outputColumnID);
						try 
						{
							_errorCollectionService.ClearErrors();
							if (e.Column is DataGridViewOperationColumn) 
							{
								DataGridViewOperationCell operationValue = (DataGridViewOperationCell) changedCell;
								_designTimeComponent.SetOutputColumnProperty(_output.ID, dtsOutputColumn.ID, 
									e.Column.Name, 
									Convert.ChangeType(operationValue.OperationValue, operationValue.ValueType));
							}
							else
							{
								_designTimeComponent.SetOutputColumnProperty(_output.ID, dtsOutputColumn.ID, 
									e.Column.Name, 
									changedCell.Value);
							}
						}
						catch (Exception ex) 
						{
							this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
							return; 
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the grid index of the column that names a row's source column:
		/// ExternalColumnName in the source mode and InputColumnName otherwise. The layout built by
		/// setup must contain that column.
		/// </summary>
		private int GetColumnIndex(DataGridView settings)
		{
			int settingsInputColumnNameIndex;
			if (_uicomponentType == UIComponentType.SourceWithExternalMetadata)
				settingsInputColumnNameIndex = settings.Columns["ExternalColumnName"].Index;
			else
				settingsInputColumnNameIndex = settings.Columns["InputColumnName"].Index;
			return settingsInputColumnNameIndex;
		}

		/// <summary>
		/// Source mode: a name edit renames the output column at the same position as the grid row,
		/// so the grid rows must stay in output column order; for example, editing row 2 renames
		/// OutputColumnCollection[2]. Rows past the last output column and empty names are ignored.
		/// A selector change always overwrites the name cell, whereas the output-properties mode
		/// fills only empty names.
		/// </summary>
		private void ChangedSettings_SourceWithExternalMetadata(ChangedSettingsRowEventArgs e, DataGridView settings)
		{
			if (e.Column is DataGridViewTextBoxColumnNameColumn) 
			{
				if (e.Value != null && e.Value.ToString().Length > 0 && e.RowIndex < _output.OutputColumnCollection.Count) 
				{
					IDTSOutputColumn100 outputColumn = _output.OutputColumnCollection[e.RowIndex];
					try 
					{
						_errorCollectionService.ClearErrors();
						IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetObjectByID(outputColumn.ID);
						dtsOutputColumn.Name = e.Value.ToString();
					}
					catch (Exception ex) 
					{
						this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
					}
				}
			} 

			else if (e.Column is DataGridViewColumnSelectorColumn) 
			{
				foreach (DataGridViewCell cell in settings.Rows[e.RowIndex].Cells) 
				{
					if (cell.OwningColumn is DataGridViewTextBoxColumnNameColumn)
					{
						cell.Value = e.Value;
					}
				}
			}
		}

		/// <summary>
		/// Handles a grid row deletion: it undoes the metadata behind the row, then unticks the
		/// matching entry in the first top list. Each failure returns before the untick. In
		/// UserDefined mode no metadata is touched, but the untick still runs with lineage ID 0.
		/// </summary>
		private void dtsColumnSettingsControl_DeleteSettingsRow(object sender, DeleteSettingsRowEventArgs e)
		{
			_errorCollectionService.ClearErrors();
			DataGridView settings = sender as DataGridView;
			if (settings == null)
				return;
			int deleteColumnLineageId = 0;
			bool deleteColumnsControl = true;
			DataGridViewRow deletedRow = settings.Rows[e.RowIndex];
			if (_uicomponentType == UIComponentType.UserDefined) {
				// all needs to be coded by the using component
			} 
			else if (_uicomponentType == UIComponentType.InputColumnSelection || 
				_uicomponentType == UIComponentType.InputColumnSelectionWithProperties) 
			{
				int settingsInputColumnNameIndex = GetColumnIndex(settings);
				int inputColumnLineageID = Convert.ToInt32(deletedRow.Cells[settingsInputColumnNameIndex].Tag);
				try 
				{
					IDTSVirtualInput100 dtsVirtualInput = _input.GetVirtualInput();
					IDTSVirtualInputColumn100 dtsVirtualInputColumn = dtsVirtualInput.VirtualInputColumnCollection.GetVirtualInputColumnByLineageID(inputColumnLineageID);
					_designTimeComponent.SetUsageType(_input.ID, dtsVirtualInput, dtsVirtualInputColumn.LineageID, DTSUsageType.UT_IGNORED);
				}
				catch (Exception ex) 
				{
					this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
					return;
				}
				deleteColumnLineageId = inputColumnLineageID;
			}
			else if (_uicomponentType == UIComponentType.SourceWithExternalMetadata) 
			{
				int configColumnNameIndex = GetColumnIndex(settings);
				object cellValue = deletedRow.Cells[configColumnNameIndex].Tag;
				// A row with no selected external column, or whose external column is not found,
				// returns without any metadata change or untick.
				if (cellValue == null)
					return;
				int externalMetadataColumnLineageID = Convert.ToInt32(cellValue);
				IDTSExternalMetadataColumn100 dtsExternalMetadataColumn = _output.ExternalMetadataColumnCollection.GetObjectByID(externalMetadataColumnLineageID);
				if (dtsExternalMetadataColumn == null)
					return;
				foreach (IDTSOutputColumn100 dtsOutputColumn100 in _output.OutputColumnCollection) 
				{
					if (dtsOutputColumn100.ExternalMetadataColumnID == dtsExternalMetadataColumn.ID) 
					{
						try 
						{
							_designTimeComponent.DeleteOutputColumn(_output.ID, dtsOutputColumn100.ID);
						}
						catch (Exception ex) 
						{
							this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
							return;
						}
						break;
					}
				}
				deleteColumnLineageId = externalMetadataColumnLineageID;
			}
			else if (_uicomponentType == UIComponentType.InputColumnSelectionWithOutputProperties)
			{
				// The helper sets both out values: whether to untick, and which lineage ID to
				// untick.
				this.DeleteSettingsRowInputColumnSelectionWithOutputProperties(settings, deletedRow, out deleteColumnsControl, out deleteColumnLineageId);
			}
			// disable the container column setting
			if (deleteColumnsControl)
				dtsColumnsControlContainer.ColumnsControlCollection[0].SetRowSelectedByLineageID(deleteColumnLineageId, false);
		}

		/// <summary>
		/// Deletes the output column behind the row and decides whether to untick its input column
		/// in the top list. The tick is cleared only when no remaining output column still links to
		/// the same input column ID; if input column 5 feeds outputs A and B, deleting A's row
		/// leaves B linked to 5, so the tick stays. A row without an output column (Tag 0) simply
		/// unticks. Unlike the other deletion paths, this one leaves the input column's usage type
		/// unchanged.
		/// </summary>
		private void DeleteSettingsRowInputColumnSelectionWithOutputProperties(DataGridView settings, DataGridViewRow deletedRow, out bool deleteColumnsControl, out int deleteColumnLineageId)
		{
			int settingsInputColumnNameIndex = settings.Columns["InputColumnName"].Index;
			int settingsOutputColumnNameIndex = settings.Columns["OutputColumnName"].Index;
			Debug.Assert(deletedRow.Cells[settingsInputColumnNameIndex].Tag != null, "deletedRow.Cells[inputNameColumnIndex].Tag is null, not good.");
			deleteColumnsControl = true;
			deleteColumnLineageId = Convert.ToInt32(deletedRow.Cells[settingsInputColumnNameIndex].Tag);
			int outputColumnLineageID = Convert.ToInt32(deletedRow.Cells[settingsOutputColumnNameIndex].Tag);
			if (outputColumnLineageID == 0) {
				// never got an output column assigned to it so we can just return.
			}
			else 
			{
				IDTSOutputColumn100 dtsOutputColumn = _output.OutputColumnCollection.GetOutputColumnByLineageID(outputColumnLineageID);
				
				// key to removing input columns properly is to not remove the column from the component 
				// until all rows in the settings control know about the input column have been removed.
				deleteColumnsControl = true;
				// Stays -1 when the deleted output column has no link property. In that case only
				// another output whose link holds -1 would keep the tick.
				int TestInputColumnID = -1;
				// The link value is read before the delete, while the column is still in the
				// collection.
				if (ComponentHelper.CustomPropertyExists(dtsOutputColumn, _outputColumnPropertyInputColumnID))
					TestInputColumnID = Convert.ToInt32(dtsOutputColumn.CustomPropertyCollection[_outputColumnPropertyInputColumnID].Value);
				try 
				{
					_designTimeComponent.DeleteOutputColumn(_output.ID, dtsOutputColumn.ID);
				}
				catch (Exception ex)
				{
					this.DisplayError(CommonUI.GetErrorCollectionServiceMessage(_errorCollectionService, ex));
					// Returning here keeps the out values assigned above, so the caller still
					// unticks the input column.
					return;
				}
				foreach (IDTSOutputColumn100 dtsOutputColumn2 in _output.OutputColumnCollection) 
				{
					if (ComponentHelper.CustomPropertyExists(dtsOutputColumn2, _outputColumnPropertyInputColumnID))
						if (Convert.ToInt32(dtsOutputColumn2.CustomPropertyCollection[_outputColumnPropertyInputColumnID].Value) == TestInputColumnID) 
					{
						deleteColumnsControl = false;
					}
				}
			}
		}

		#endregion

		#region Private Methods
		
		/// <summary>
		/// Sends the message to the ErrorMessage sink when one is set; otherwise it shows a
		/// MessageBox with no owner.
		/// </summary>
		private void DisplayError(string message)
		{
			if (_errorMessage == null)
				MessageBox.Show(message); 
			else 
				_errorMessage.SetError(message);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Disposes the components held by the designer. The base Control disposal releases the
		/// child controls in Controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a horizontal split with the column lists in the top panel, 216 pixels high, and
		/// the settings grid in the bottom panel, each docked to fill. Layout is suspended while
		/// the children are added.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.dtsColumnsControlContainer = new DtsColumnsControlContainer();
			this.dtsColumnSettingsControl = new DtsColumnSettingsControl();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.dtsColumnsControlContainer);
			this.splitContainer.Panel2.Controls.Add(this.dtsColumnSettingsControl);
			this.splitContainer.Size = new System.Drawing.Size(412, 466);
			this.splitContainer.SplitterDistance = 216;
			this.splitContainer.TabIndex = 1;
			this.splitContainer.Text = "splitContainer1";
			// 
			// dtsColumnsControlContainer
			// 
			this.dtsColumnsControlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtsColumnsControlContainer.Location = new System.Drawing.Point(0, 0);
			this.dtsColumnsControlContainer.Name = "dtsColumnsControlContainer";
			this.dtsColumnsControlContainer.Size = new System.Drawing.Size(412, 216);
			this.dtsColumnsControlContainer.TabIndex = 0;
			// 
			// dtsColumnSettingsControl
			// 
			this.dtsColumnSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtsColumnSettingsControl.Location = new System.Drawing.Point(0, 0);
			this.dtsColumnSettingsControl.Name = "dtsColumnSettingsControl";
			this.dtsColumnSettingsControl.Size = new System.Drawing.Size(412, 246);
			this.dtsColumnSettingsControl.TabIndex = 0;
			// 
			// DtsTransformControlsContainer
			// 
			this.Controls.Add(this.splitContainer);
			this.Name = "DtsTransformControlsContainer";
			this.Size = new System.Drawing.Size(412, 466);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
