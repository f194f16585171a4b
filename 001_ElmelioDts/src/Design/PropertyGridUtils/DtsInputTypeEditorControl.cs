/*
 * A drop-down list editor that lets a user pick an Integration Services connection or variable by
 * name, or start creating a new one, for a task edited in a property grid. The host sets the
 * services, task host, filters and defaults first, then assigns InputType, which fills the list
 * with connections or variables and passes the current Text as the item to reselect. Choosing an
 * item closes the editor service's drop-down. Choosing the leading "<New ...>" entry runs the
 * creation dialog of the connection or variable service and then refills the list with the new
 * item selected. Both fill paths clear Items and rebuild them from the current task or package
 * state on every call.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;
using Elmelio.Dts.Properties;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region DtsInputTypeEditorControl
    /// <summary>
    /// Derives from ListBox rather than a combo box. The border is removed in the constructor and
    /// CloseDropDown is called on each selection change, so the list is shown inside the editor
    /// service's drop-down.
    /// </summary>
    class DtsInputTypeEditorControl : ListBox
    {
        #region ListBox

        #region private variables

        /// <summary>
        /// Needed before any selection change, because OnSelectedValueChanged calls CloseDropDown
        /// on it without checking for null.
        /// </summary>
        private IWindowsFormsEditorService _windowsFormsEditorService = null;
        private IDtsConnectionService _dtsConnectionService = null;
        private IDtsVariableService _dtsVariableService = null;
        /// <summary>
        /// Used three ways: as the source of variables for the variable list, as the owner passed
        /// to the variable prompt, and, when no connection service is set, as the start of the walk
        /// up to the package for connections.
        /// </summary>
        private TaskHost _taskHost = null;
        /// <summary>
        /// Creation name used three ways: as the filter for GetConnectionsOfType, as the argument
        /// to CreateConnection, and as the value compared with CreationName in the package
        /// fallback.
        /// </summary>
        private string _connectionType;
        private bool _showSystemVariables = false;
        /// <summary>
        /// Null or empty means no type filtering. Otherwise only variables whose DataType equals an
        /// entry are listed.
        /// </summary>
        private TypeCode[] _typeFilter = null;
        private string _defaultName = null;
        private string _defaultNamespace = null;
        private Type _defaultType = null;
        /// <summary>
        /// Name suggested to the user when prompting for a new variable and no DefaultName is set.
        /// </summary>
        private string _defaultVariableName = "Variable";

        /// <summary>
        /// Sentinel entries recognised by plain string comparison of the selected text. A real
        /// connection or variable whose name equals one of these texts would be handled as the
        /// create command.
        /// </summary>
        private string newConnectionTag = "<New connection...>";
        private string newVariableTag = "<New variable...>";

        /// <summary>
        /// Chooses between Variable.QualifiedName and Variable.Name for every listed item and for
        /// the item selected after creation. Selection is matched against these strings, so Text
        /// must use the same form.
        /// </summary>
        private bool _qualifiedNames = true;
        /// <summary>
        /// Only affects the variable list, and only when a variable service is also set. The
        /// connection list gets its tag whenever a connection service is present.
        /// </summary>
        private bool _allowNewVariables = true;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region constructor/destructor

        public DtsInputTypeEditorControl()
        {
            // Throws LicenseException when no valid license is granted, before any component
            // setup.
            LicenseManager.Validate(typeof(DtsInputTypeEditorControl), this);
            InitializeComponent();

            BorderStyle = BorderStyle.None;
        }
        #endregion

        #region public properties

        [Description("Indicates if the drop-down includes the \"<New variable...>\" item.")]
        [Category("Integration Services")]
        public bool AllowNewVariables
        {
            get { return _allowNewVariables; }
            set { _allowNewVariables = value; }
        }

        public string ConnectionType
        {
            set { _connectionType = value; }
        }

        public string DefaultName
        {
            get { return _defaultName; }
            set { _defaultName = value; }
        }

        public string DefaultNamespace
        {
            get { return _defaultNamespace; }
            set { _defaultNamespace = value; }
        }

        public Type DefaultType
        {
            get { return _defaultType; }
            set { _defaultType = value; }
        }

        public string DefaultVariableName
        {
            set { _defaultVariableName = value; }
        }

        public IDtsConnectionService DtsConnectionService
        {
            get { return _dtsConnectionService; }
            set { _dtsConnectionService = value; }
        }

        public IDtsVariableService DtsVariableService
        {
            get { return _dtsVariableService; }
            set { _dtsVariableService = value; }
        }

        /// <summary>
        /// A write-only trigger rather than stored state: 0 fills the connection list, 1 the
        /// variable list, and any other value changes nothing. The services, TaskHost and filters
        /// must be assigned before this, since the list is built at this moment.
        /// </summary>
        public int InputType
        {
            set
            {
                if (value == 0)          // connection
                {
                    PopulateConnectionsCombo(this.Text);
                }
                else if (value == 1)     // variable
                {
                    PopulateVariablesCombo(this.Text);
                }
            }
        }

        [Description("Use variable QualifiedNames, as opposed to Name.")]
        [Category("Integration Services")]
        public bool QualifiedNames
        {
            get { return _qualifiedNames; }
            set { _qualifiedNames = value; }
        }

        [Description("Show variables from the System namespace as well as User variables.")]
        [Category("Integration Services")]
        public bool ShowSystemVariables
        {
            get { return _showSystemVariables; }
            set { _showSystemVariables = value; }
        }

        public TaskHost TaskHost
        {
            set { _taskHost = value; }
        }

        public TypeCode[] TypeFilter
        {
            get { return _typeFilter; }
            set { _typeFilter = value; }
        }

        public IWindowsFormsEditorService WindowsFormsEditorService
        {
            get { return _windowsFormsEditorService; }
            set { _windowsFormsEditorService = value; }
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Only index 0 needs special handling, because the create tag, when present, is always the
        /// first item.
        /// </summary>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);

            _windowsFormsEditorService.CloseDropDown();

            // Index 0 holds the create tag when one was added, but it is an ordinary item
            // otherwise. The text is therefore compared with both tags before anything is created.
            if (this.SelectedIndex == 0)
            {
                string selected = this.Text;     // we are gunna override the selected item so keep value handy
                this.SelectedItem = "";          // to prevent loop

                if (selected == newVariableTag)
                    CreateNewVariable();
                else if (selected == newConnectionTag)
                    CreateNewConnection();
                else
                    this.SelectedItem = selected;  // restore it...
            }
        }


        #endregion

        #region private methods

        private void CreateNewConnection()
        {
            // The returned list holds the connections created by the dialog. An empty list means
            // none were created, and when several are returned only the first one is selected.
            ArrayList connections = _dtsConnectionService.CreateConnection(_connectionType);
            if (connections.Count > 0)
            {
                ConnectionManager connection = (ConnectionManager)connections[0];
                PopulateConnectionsCombo(connection.Name);
            }
            else
            {
                // Nothing was created, so the selection is cleared rather than left on the create
                // tag.
                this.SelectedItem = null;
            }
        }

        private void CreateNewVariable()
        {
            // The suggested name falls back from DefaultName to DefaultVariableName. For example,
            // with DefaultName null and no setter call, the prompt suggests "Variable". A null
            // return clears the selection.
            Variable newVar = DtsVariableService.PromptAndCreateVariable(this, _taskHost, _defaultName ?? _defaultVariableName, _defaultNamespace, _defaultType);

            if (newVar == null)
            {
                this.SelectedIndex = -1;
            }
            else
            {
                // The type check only warns, and the variable is kept either way. On a mismatch
                // the rebuilt list filters it out, so its name is not among the listed items.
                if (_typeFilter != null && _typeFilter.Length > 0)
                {
                    bool match = false;
                    foreach (TypeCode type in _typeFilter)
                    {
                        if (newVar.DataType == type)
                        {
                            match = true;
                            break;
                        }
                    }
                    if (!match)
                        MessageBox.Show(this, Resources.WarningVariableTypeFilterMisMatch, "Invalid Variable Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                PopulateVariablesCombo(GetVariableName(newVar));
            }
        }

        /// <summary>
        /// With a connection service, the list is the create tag plus that service's connections of
        /// the configured type. Without one, it falls back to reading the package's connections
        /// directly, with no create tag. The list stays empty if neither source is available.
        /// </summary>
        private void PopulateConnectionsCombo(string selectedItem)
        {
            Items.Clear();

            if (_dtsConnectionService != null)
            {
                Items.Add(newConnectionTag);
                foreach (ConnectionManager conn in _dtsConnectionService.GetConnectionsOfType(this._connectionType))
                {
                    Items.Add(conn.Name);
                }
            }
            else if (_taskHost != null)
            {
                // Walks up the Parent chain to the outermost container. For example, a task in a
                // Sequence in a Package stops at the Package, whose Parent is null.
                DtsContainer myParent = _taskHost.Parent;
                while (myParent != null && myParent.Parent != null)
                    myParent = myParent.Parent;

                // If the top container is not a Package, the list is left empty.
                Package myPackage = myParent as Package;

                if (myPackage != null)
                {
                    ConnectionEnumerator enumerator = myPackage.Connections.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        ConnectionManager conn = (ConnectionManager)enumerator.Current;

                        if (conn.CreationName == _connectionType)
                            Items.Add(conn.Name);
                    }
                }
            }

            this.SelectedItem = selectedItem;
        }

        private string GetVariableName(Variable variable)
        {
            if (_qualifiedNames)
                return variable.QualifiedName;
            else
                return variable.Name;
        }

        /// <summary>
        /// There is no fallback here as there is for connections: the variables always come from
        /// TaskHost, which must be set. System variables appear only when ShowSystemVariables is
        /// true.
        /// </summary>
        private void PopulateVariablesCombo(string selectedItem)
        {
            Items.Clear();
            TaskHost taskHost = this._taskHost;

            if (_dtsVariableService != null && _allowNewVariables)
                Items.Add(newVariableTag);

            VariableEnumerator varEnumerator = taskHost.Variables.GetEnumerator();
            while (varEnumerator.MoveNext())
            {
                Variable var = varEnumerator.Current;

                // show system variables if directed...
                if ((_showSystemVariables && var.SystemVariable) || !var.SystemVariable)
                {
                    // A variable is added once for each filter entry equal to its DataType. For
                    // example, filter {Int32, String} adds an Int32 variable once and a Boolean
                    // variable not at all.
                    if (_typeFilter != null && _typeFilter.Length > 0)
                    {
                        foreach (TypeCode type in _typeFilter)
                        {
                            if (var.DataType == type)
                                Items.Add(GetVariableName(var));
                        }
                    }
                    // otherwise add all variables...
                    else
                    {
                        Items.Add(GetVariableName(var));
                    }
                }
            }
            this.SelectedItem = selectedItem;
        }

        #endregion
        #endregion
        #region not used - but still needed!

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is created in InitializeComponent and is disposed only on an explicit
            // Dispose call, not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
    #endregion
}
