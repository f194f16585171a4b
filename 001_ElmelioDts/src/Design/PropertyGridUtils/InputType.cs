/*
 * Lets property-grid properties be edited as a direct value, a package variable or a connection.
 * InputTypeAttribute is placed on a property and records which input kinds it allows, the
 * connection type to list, the dialog title and file filter for direct input, and the filters and
 * defaults for variables. DtsInputTypeEditor reads that attribute from the property descriptor, or
 * falls back to its protected Editor* fields, and works out the current input type. It then either
 * opens a file, folder or string dialog, or drops down a reused DtsInputTypeEditorControl wired to
 * the task host and the connection and variable services. The grid calls GetEditStyle to choose
 * between no button, a modal button and a drop-down, and calls EditValue when the user clicks.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.Drawing.Design;
using System.ComponentModel;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
	/// <summary>
	/// Holds only configuration and checks nothing; any field a constructor does not set stays null
	/// or default, and the option stays Mixed unless a constructor changes it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)] 
	public sealed class InputTypeAttribute : Attribute
	{		
		/// <summary>
		/// Name of a property on the edited object whose value gives the current input type;
		/// GetInputType reads it by reflection whenever it is non-null.
		/// </summary>
		private string _inputTypePropertyName;

		/// <summary>
		/// Handed to the drop-down control so it can list connections of this type.
		/// </summary>
		private string _connectionType;
		private string _connectionTypeDisplayName;

		/// <summary>
		/// Chooses which dialog EditValue opens for direct input; None gives no edit button at all.
		/// </summary>
		private DirectInputType _directInputType;
		private string _directInputDescription;
		private string _directInputFileFilter;

		/// <summary>
		/// Type codes the variable list is limited to; passed to the editor control as TypeFilter.
		/// </summary>
		private TypeCode[] _variableTypeFilter;
		private string _defaultVariableNamespace;
		private string _defaultVariableName;
		private Type _defaultVariableType;

		/// <summary>
		/// Only consulted by GetInputType when InputTypePropertyName is null.
		/// </summary>
		private InputTypeOption _inputTypeOptions = InputTypeOption.Mixed;

		public InputTypeAttribute(InputTypeOption inputTypeOptions)
		{
			_inputTypeOptions = inputTypeOptions;
		}

		/// <summary>
		/// Restricts variables to one type. For example, typeof(int) gives the filter {
		/// TypeCode.Int32 } and makes Int32 the type for new variables.
		/// </summary>
		public InputTypeAttribute(Type variableTypeFilter)
		{
			_inputTypeOptions = InputTypeOption.Variable;
			_variableTypeFilter = new TypeCode[] { Type.GetTypeCode(variableTypeFilter) };
			_defaultVariableType = variableTypeFilter;

		}

		public InputTypeAttribute(TypeCode[] variableTypeFilter, Type defaultVariableType)
		{
			_inputTypeOptions = InputTypeOption.Variable;
			_variableTypeFilter = variableTypeFilter;
			_defaultVariableType = defaultVariableType;

		}

		public InputTypeAttribute(TypeCode[] variableTypeFilter, string defaultVariableName,
			string defaultVariableNamespace, Type defaultVariableType)
		{
			_inputTypeOptions = InputTypeOption.Variable;
			_variableTypeFilter = variableTypeFilter;
			_defaultVariableName = defaultVariableName;
			_defaultVariableNamespace = defaultVariableNamespace;
			_defaultVariableType = defaultVariableType;

		}

		/// <summary>
		/// Direct input only. The title and filter stay null, so EditValue keeps the dialog's own
		/// title and uses the all-files filter.
		/// </summary>
		public InputTypeAttribute(DirectInputType directInputType)
		{
			_inputTypeOptions = InputTypeOption.Direct;
			_directInputType = directInputType;
		}


		/// <summary>
		/// Constructor for Mixed input owner property
		/// </summary>
		/// <param name="inputTypePropertyName">Property name of owner property</param>
		public InputTypeAttribute(string inputTypePropertyName)
		{
			// One string selects Mixed, while the two-string overload below selects Connection, so
			// the argument count alone decides the mode.
			_inputTypeOptions = InputTypeOption.Mixed;
			_inputTypePropertyName = inputTypePropertyName;
		}

		/// <summary>
		/// Constructor for Mixed input owner property and connection
		/// </summary>
		/// <param name="inputTypePropertyName">Property name of owner property</param>
		/// <param name="connectionType">Eg., "FLATFILE"</param>
		/// <param name="connectionTypeDisplayName">Eg., "Flat File Connections"</param>
		public InputTypeAttribute(string inputTypePropertyName, string connectionType, 
			string connectionTypeDisplayName)
		{
			_inputTypeOptions = InputTypeOption.Mixed;
			_inputTypePropertyName = inputTypePropertyName;
			_connectionType = connectionType;
			_connectionTypeDisplayName = connectionTypeDisplayName;
		}

		/// <summary>
		/// Constructor for Connection only input
		/// </summary>
		/// <param name="connectionType">Eg., "FLATFILE"</param>
		/// <param name="connectionTypeDisplayName">Eg., "Flat File Connections"</param>
		public InputTypeAttribute(string connectionType, 
			string connectionTypeDisplayName)
		{
			// Connection only, with no owner property, so GetInputType returns this option itself
			// as the input type.
			_inputTypeOptions = InputTypeOption.Connection;
			_connectionType = connectionType;
			_connectionTypeDisplayName = connectionTypeDisplayName;
		}

		/// <summary>
		/// Constructor for Mixed input owner property, connection, and DirectInput
		/// </summary>
		/// <param name="inputTypePropertyName">Property name of owner property</param>
		/// <param name="connectionType">Eg., "FLATFILE"</param>
		/// <param name="connectionTypeDisplayName">Eg., "Flat File Connections"</param>
		/// <param name="directType">DirectInputType value</param>
		public InputTypeAttribute(string inputTypePropertyName, string connectionType, 
			string connectionTypeDisplayName, 
			DirectInputType directType)
		{
			_inputTypeOptions = InputTypeOption.Mixed;
			_inputTypePropertyName = inputTypePropertyName;
			_connectionType = connectionType;
			_connectionTypeDisplayName = connectionTypeDisplayName;
			_directInputType = directType;
		}

		/// <summary>
		/// Constructor for Mixed input owner property, connection, and DirectInput
		/// </summary>
		/// <param name="inputTypePropertyName">Property name of owner property</param>
		/// <param name="connectionType">Eg., "FLATFILE"</param>
		/// <param name="connectionTypeDisplayName">Eg., "Flat File Connections"</param>
		/// <param name="directType">DirectInputType value</param>
		/// <param name="directInputDialogTitle">Dialog description (e.g. title bar)</param>
		public InputTypeAttribute(string inputTypePropertyName, string connectionType, string connectionTypeDisplayName, 
			DirectInputType directType, string directInputDialogTitle)
		{
			_inputTypeOptions = InputTypeOption.Mixed;
			_inputTypePropertyName = inputTypePropertyName;
			_connectionType = connectionType;
			_connectionTypeDisplayName = connectionTypeDisplayName;
			_directInputType = directType;
			_directInputDescription = directInputDialogTitle;
		}

		/// <summary>
		/// Constructor for Mixed input owner property, connection, and DirectInput
		/// </summary>
		/// <param name="inputTypePropertyName">Property name of owner property</param>
		/// <param name="connectionType">Eg., "FLATFILE"</param>
		/// <param name="connectionTypeDisplayName">Eg., "Flat File Connections"</param>
		/// <param name="directType">DirectInputType value</param>
		/// <param name="directInputDialogTitle">Dialog title text</param>
		/// <param name="directInputFileFilter">File filter for FileOpen (only)</param>
		public InputTypeAttribute(string inputTypePropertyName, string connectionType, string connectionTypeDisplayName, 
			DirectInputType directType, string directInputDialogTitle, string directInputFileFilter)
		{
			_inputTypeOptions = InputTypeOption.Mixed;
			_inputTypePropertyName = inputTypePropertyName;
			_connectionType = connectionType;
			_connectionTypeDisplayName = connectionTypeDisplayName;
			_directInputType = directType;
			_directInputDescription = directInputDialogTitle;
			_directInputFileFilter = directInputFileFilter;
		}

		/// <summary>
		/// GetInputType converts this to int when no owner property is named.
		/// </summary>
		internal InputTypeOption InputTypeOptions
		{
			get
			{
				return _inputTypeOptions;
			}
		}

		public string InputTypePropertyName
		{
			get
			{
				return _inputTypePropertyName;
			}
		}

		public string ConnectionType
		{
			get
			{
				return _connectionType;
			}
		}

		public string ConnectionTypeDisplayName
		{
			get
			{
				return _connectionTypeDisplayName;
			}
		}


		public DirectInputType DirectInputType
		{
			get
			{
				return _directInputType;
			}
		}

		public string DirectInputDescription
		{
			get
			{
				return _directInputDescription;
			}
		}


		public string DirectInputFileFilter
		{
			get
			{
				return _directInputFileFilter;
			}
		}


		/// <summary>
		/// Settable, so a named argument in the attribute usage can replace the filter after a
		/// constructor has run.
		/// </summary>
		public TypeCode[] VariableTypeFilter
		{
			get
			{
				return _variableTypeFilter;
			}
			set
			{
				_variableTypeFilter = value;
			}
		}



		public string DefaultVariableName
		{
			get
			{
				return _defaultVariableName;
			}
			set
			{
				_defaultVariableName = value;
			}
		}



		public string DefaultVariableNamespace
		{
			get
			{
				return _defaultVariableNamespace;
			}
			set
			{
				_defaultVariableNamespace = value;
			}
		}



		public Type DefaultVariableType
		{
			get
			{
				return _defaultVariableType;
			}
			set
			{
				_defaultVariableType = value;
			}
		}

	}

	/// <summary>
	/// State is kept across calls: the drop-down control is built once, and the attribute is cached
	/// after its first lookup.
	/// </summary>
	public class DtsInputTypeEditor : UITypeEditor, IDisposable
	{
		/// <summary>
		/// Created on the first variable or connection edit and reused by later ones; Dispose
		/// releases it.
		/// </summary>
		private DtsInputTypeEditorControl _editorControl; 

		/// <summary>
		/// Either passed to the internal constructor or found once on the property descriptor by
		/// GetInputTypeAttribute. While it is null, the protected Editor* fields supply the values.
		/// </summary>
		private InputTypeAttribute _inputTypeAttribute = null;

		// Default Pipeline property names, if 'InputTypeAttribute' is not supplied with the correct property values.
		protected string PipelineComponentInputTypeProperty = null;
		protected string EditorConnectionTypeDisplayName = null;
		protected string EditorConnectionType = null;
		protected string EditorDirectInputDialogTitle = null;
		protected string EditorDirectInputFileFilter = null;

		/// <summary>
		/// Fallback direct type used when no attribute is found; left at None, it makes
		/// GetEditStyle return None for direct input.
		/// </summary>
		protected DirectInputType EditorDirectInputType = DirectInputType.None;


		/// <summary>
		/// Used when the caller already holds the attribute, so no descriptor lookup is needed.
		/// </summary>
		internal DtsInputTypeEditor(InputTypeAttribute inputTypeAttribute)
		{
			_inputTypeAttribute = inputTypeAttribute;

			PipelineComponentInputTypeProperty = null;
			EditorConnectionTypeDisplayName = null;
			EditorConnectionType = null;
			EditorDirectInputDialogTitle = null;
			EditorDirectInputFileFilter = null;
		}


		// Used by Pipeline components
		public DtsInputTypeEditor() 
		{
			PipelineComponentInputTypeProperty = null;
			EditorConnectionTypeDisplayName = null;
			EditorConnectionType = null;
			EditorDirectInputDialogTitle = null;
			EditorDirectInputFileFilter = null;
		}


		/// <summary>
		/// The LinkDemand requires any caller linking to this method to hold full trust.
		/// </summary>
		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{

			// GetInputType's int is read as a ControlInputType. DirectInput with
			// DirectInputType.None gives no button, any other direct type gives a modal button,
			// and every other input type gives a drop-down.
			ControlInputType ct = (ControlInputType)GetInputType(context);

			if (ct == ControlInputType.DirectInput)
			{
				if (GetDirectInputType(context) == DirectInputType.None)
				{
					return UITypeEditorEditStyle.None;
				}
				else
				{
					return UITypeEditorEditStyle.Modal;
				}
			}
			else
			{
				return UITypeEditorEditStyle.DropDown;
			}
 
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The task host and both services come from the grid object when it supplies them; any
			// service still null afterwards is requested from the provider.
			TaskHost th = null;
			Microsoft.SqlServer.Dts.Runtime.Design.IDtsConnectionService icsvc = null;
			Microsoft.SqlServer.Dts.Runtime.Design.IDtsVariableService ivsvc = null;

			// Deal with Language, Expression and Script task
			DtsUIPropertyGridObjectBase cod = context.Instance as DtsUIPropertyGridObjectBase;
			if (cod != null)
			{
				th = cod.TaskHost;
				icsvc = cod.ConnectionService;
				ivsvc = cod.VariableService;
			}
			else
			{
				// All other tasks via reflection
				object bo = GetBrowsableObject(context);
				// A browsable object that is neither a TaskHost nor a PipelineDesignTimeObject
				// leaves th null, which leads to the exception below.
				th = bo as TaskHost;

                if (th == null)
                {
                    if(bo is Microsoft.DataTransformationServices.PipelineDesignTimeObject dt)
                    {
                        th = dt.PipelineTask;
                    }
                }
                    

                if (th == null)
					throw new InvalidOperationException("Invalid context instance for Elmelio control.");
			}

			// Requested only when the grid object did not supply one; the "as" cast leaves it null
			// if the provider returns nothing usable.
			if (icsvc == null)
				icsvc = provider.GetService(typeof(Microsoft.SqlServer.Dts.Runtime.Design.IDtsConnectionService)) as
					Microsoft.SqlServer.Dts.Runtime.Design.IDtsConnectionService;

			if (ivsvc == null)
				ivsvc = provider.GetService(typeof(Microsoft.SqlServer.Dts.Runtime.Design.IDtsVariableService)) as 
					Microsoft.SqlServer.Dts.Runtime.Design.IDtsVariableService;

			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			
			// Type of input field
			int it = GetInputType(context);
			// Direct input opens a dialog; every other input type goes to the drop-down control
			// further down.
			if ((ControlInputType)it == ControlInputType.DirectInput)
			{
				// Direct input...
				DirectInputType dt = GetDirectInputType(context);
				// These three direct types share the OpenFileDialog; only OpenFiles lets the user
				// pick several files.
				if ((dt == DirectInputType.OpenFile) || (dt == DirectInputType.OpenFileFolder) ||
					(dt == DirectInputType.OpenFiles) )
				{
					OpenFileDialog f = new OpenFileDialog();
						
					if ((dt == DirectInputType.OpenFiles))
						f.Multiselect = true;
					else
						f.Multiselect = false;

					// A null or empty description leaves the dialog's own default title.
					string Description = GetDirectInputDescription(context);
					if (Description != null)
						if (Description.Length > 0)
							f.Title = Description;

					string Filter = GetDirectInputFileFilter(context);
					// Only a null filter falls back to all files; an empty string from the
					// attribute is passed through as it is.
					if (Filter == null)
					{
						Filter = "All Files (*.*)|*.*";
					}
					f.Filter = Filter;

					DialogResult r;
					// Only a value that names an existing file prefills the dialog's file name and
					// start folder; any other text is ignored.
					if (value != null)
					{
						string val = value.ToString();
						if (File.Exists(val))
						{
							f.FileName = Path.GetFileName(val);
							f.InitialDirectory = Path.GetDirectoryName(val);
						}
					}

					r = f.ShowDialog();
					// Cancel falls through to the end of the direct-input branch, which returns
					// the old value unchanged.
					if (r == DialogResult.OK)
					{
						// Selected paths are joined with ';' and the trailing separator is
						// trimmed, so a.txt and b.txt become "a.txt;b.txt".
						if (f.Multiselect)
						{
							if (f.FileNames.Length == 0)
								return null;
							
							string r2 = "";
							foreach(string v in f.FileNames)
							{
								r2 += v + ";";
							}
							return r2.TrimEnd(new char[] {';'});
						}
						return f.FileName;
					}
				}
				else if (dt == DirectInputType.OpenFolder || dt == DirectInputType.UiPathEditor)
				{
					// A null value gives an empty starting path, so no folder is preselected.
					string val = "";
					if (value != null)
						val = value.ToString();
						
					FolderBrowserDialog f = new FolderBrowserDialog ();
					f.ShowNewFolderButton = true;
						
					string Description = GetDirectInputDescription(context);
					if (Description != null)
						if (Description.Length > 0)
							f.Description = Description;

					f.SelectedPath = val;

					// Cancel leaves the old value, which is returned after the branch.
					if (f.ShowDialog() == DialogResult.OK)
						return f.SelectedPath;

				}
				else if (dt == DirectInputType.String)
				{
					// The value is cast, not converted, so it must be a string or null.
					// StringValue is returned whatever ShowDialog reports.
					string v = (string)value;
					Elmelio.Dts.Design.Controls.StringEditor f = new Elmelio.Dts.Design.Controls.StringEditor(v);

					using (f) f.ShowDialog();
					return f.StringValue;
						
				}
				else if (dt == DirectInputType.TSql) 
				{
					// TSql uses the same plain string editor as String.
					string v = (string)value;
					Elmelio.Dts.Design.Controls.StringEditor f = new Elmelio.Dts.Design.Controls.StringEditor(v);
						
					using (f) f.ShowDialog();
					return f.StringValue;
				}
				// Reached by cancelled file and folder dialogs and by direct types not handled
				// above; the current value is kept.
				return value;
			}
			else
			{
				// Variable/Connection
				if (_editorControl == null)
				{
					// Built only once, so everything it shows is reset below before each
					// drop-down.
					_editorControl = new DtsInputTypeEditorControl();
				}

				// The reused control drops an earlier edit's choice, so a null value starts empty.
				_editorControl.SelectedIndex = -1;
				if (value != null)
				{
					_editorControl.Text = value.ToString();
				}
				else
					_editorControl.Text = "";
					
				// The connection type comes from the attribute, or from EditorConnectionType when
				// no attribute is found.
				_editorControl.ConnectionType = GetConnectionType(context);	
				_editorControl.DtsConnectionService = icsvc;
				_editorControl.DtsVariableService = ivsvc;
				_editorControl.TaskHost = th;
				_editorControl.WindowsFormsEditorService = edSvc;

				// New variables, defaults and the type filter are only set when an attribute is
				// known; without one, this method leaves these settings untouched.
				if (_inputTypeAttribute != null)
				{
					_editorControl.AllowNewVariables = true;
					_editorControl.DefaultName = _inputTypeAttribute.DefaultVariableName;
					_editorControl.DefaultNamespace = _inputTypeAttribute.DefaultVariableNamespace;
					_editorControl.QualifiedNames = true;
					_editorControl.DefaultType = _inputTypeAttribute.DefaultVariableType;
					_editorControl.TypeFilter = _inputTypeAttribute.VariableTypeFilter;
				}
					
				// This is the same int from GetInputType that chose this branch.
				_editorControl.InputType = it;

				// Pop it open
				edSvc.DropDownControl(_editorControl);
				// DropDownControl returns when the drop-down closes. The control's Text is then
				// returned as the new value, even if the user changed nothing.
				return _editorControl.Text;
			}
		}


		/// <summary>
		/// Lets the user resize the variable or connection drop-down.
		/// </summary>
		public override bool IsDropDownResizable
		{
			get
			{
				return true;
			}
		}


		/// <summary>
		/// Looks up a public property named BrowsableObject by reflection. If the instance has no
		/// such property, the instance itself is returned, so callers may receive either a
		/// wrapper's inner object or the original.
		/// </summary>
		private static object GetBrowsableObject(ITypeDescriptorContext context)
		{
			object instance = context.Instance;
			Type instanceType = instance.GetType();
			PropertyInfo boIdentier = instanceType.GetProperty("BrowsableObject");
			if (boIdentier == null)
				return instance;
			
			return boIdentier.GetValue(instance,null);
		}

        /// <summary>
        /// Lets GetInputType run the pipeline read through BeginInvoke and EndInvoke when it is not
        /// on an MTA thread.
        /// </summary>
        private delegate int GetPipelineComponentInputTypePropertyDelegate(Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100 componentMetaData);

        /// <summary>
        /// Converts the named custom property's Value with Convert.ToInt32, so a null Value yields
        /// 0.
        /// </summary>
        private int GetPipelineComponentInputTypeProperty(Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100 componentMetaData)
        {
            return Convert.ToInt32(componentMetaData.CustomPropertyCollection[PipelineComponentInputTypeProperty].Value);
        }



        /// <summary>
        /// The result is cached after the first successful lookup, so a later call with another
        /// context still returns the first attribute found. A null context before caching returns
        /// null.
        /// </summary>
        private InputTypeAttribute GetInputTypeAttribute(ITypeDescriptorContext context)
		{
			if (_inputTypeAttribute == null)
				if (context != null)
					_inputTypeAttribute = context.PropertyDescriptor.Attributes[typeof(InputTypeAttribute)] as InputTypeAttribute;
			return _inputTypeAttribute;
		}

		/// <summary>
		/// Returns the input kind as an int. Objects derived from DtsUIPropertyGridObjectBase take
		/// it from the attribute. Any other instance takes it from the pipeline component's custom
		/// property named by PipelineComponentInputTypeProperty, and gets None when that name is
		/// null or empty.
		/// </summary>
		protected int GetInputType(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{

				// Deal with Language Script task
				DtsUIPropertyGridObjectBase pgo = context.Instance as DtsUIPropertyGridObjectBase;
				if (pgo == null)
				{

					// All other tasks via reflection

					if (string.IsNullOrEmpty(PipelineComponentInputTypeProperty))
						return (int)ControlInputType.None;
					else
					{
						// The browsable object's DtsComponentMetadata property is read by
						// reflection; if its value is not pipeline metadata, the result is None.
						object bo = GetBrowsableObject(context);
						Type t = bo.GetType();
						PropertyInfo bp = t.GetProperty("DtsComponentMetadata");
						Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100 componentMetaData = bp.GetValue(bo,null) as
							Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100;

						if (componentMetaData == null)
							return (int)ControlInputType.None;

						// On an MTA thread the custom property is read directly. Otherwise the
						// delegate runs the same read via BeginInvoke, and EndInvoke blocks until
						// the read finishes.
						if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.MTA)
						{
							return Convert.ToInt32(componentMetaData.CustomPropertyCollection[PipelineComponentInputTypeProperty].Value);
						}
						else
						{
							// We are on the UI thread; it could crash .Net...
							GetPipelineComponentInputTypePropertyDelegate  d = new GetPipelineComponentInputTypePropertyDelegate (GetPipelineComponentInputTypeProperty);
							IAsyncResult r = d.BeginInvoke(componentMetaData, null, null);
                            return Convert.ToInt32(d.EndInvoke(r));

						}
					}
				}
				else
				{
					// Language task
					InputTypeAttribute ita = GetInputTypeAttribute(context);
					if (ita == null)
						return (int)ControlInputType.None;

					// A named owner property holds the current choice, so a Mixed property changes
					// its input type whenever that property's value changes; the value goes
					// through Convert.ToInt32.
					if (ita.InputTypePropertyName != null)
					{
						PropertyInfo p = pgo.GetType().GetProperty(ita.InputTypePropertyName);
						return Convert.ToInt32(p.GetValue(pgo, null));
					}
					else
					{
						// Without an owner property, the fixed option set by the constructor is
						// the input type.
						return Convert.ToInt32(ita.InputTypeOptions);
					}
				}
			}
			else
			{
				return (int)ControlInputType.None;
			}

		}

		/// <summary>
		/// The Get* helpers from here on share one pattern. They return the attribute's value when
		/// an attribute is found and the matching Editor* field when none is. With no context or
		/// instance, they return null or None.
		/// </summary>
		private string GetConnectionType(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				InputTypeAttribute ita = GetInputTypeAttribute(context);
				if (ita == null)
					return EditorConnectionType;
				else
					return ita.ConnectionType;
			}
			else
			{
				return null;
			}
		}


		protected string GetConnectionTypeDisplayName(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				InputTypeAttribute ita = GetInputTypeAttribute(context);
				if (ita == null)
					return EditorConnectionTypeDisplayName;
				else
					return ita.ConnectionTypeDisplayName;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// GetEditStyle also calls this, so the EditorDirectInputType fallback decides whether a
		/// button is shown at all.
		/// </summary>
		protected DirectInputType GetDirectInputType(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				InputTypeAttribute ita = GetInputTypeAttribute(context);
				if (ita == null)
					return EditorDirectInputType;
				else
					return ita.DirectInputType;
			}
			else
			{
				return DirectInputType.None;
			}


		}

		protected string GetDirectInputFileFilter(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				InputTypeAttribute ita = GetInputTypeAttribute(context);
				if (ita == null)
					return EditorDirectInputFileFilter;
				else
					return ita.DirectInputFileFilter;
			}
			else
			{
				return null;
			}
		}

		private string GetDirectInputDescription(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				InputTypeAttribute ita = GetInputTypeAttribute(context);
				if (ita == null)
					return EditorDirectInputDialogTitle;
				else
					return ita.DirectInputDescription;
			}
			else
			{
				return null;
			}


		}

		/// <summary>
		/// Releases the drop-down control, if one was built.
		/// </summary>
		public void Dispose()
		{
			if (_editorControl != null)
				_editorControl.Dispose();
		}

	}
}
