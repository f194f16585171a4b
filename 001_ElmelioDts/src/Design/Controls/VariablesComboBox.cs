using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;

namespace Elmelio.Dts.Design.Controls
{
    [LicenseProvider(typeof(Elmelio.Dts.Component.LibraryLicenseProvider))]
    public sealed class VariablesComboBox : ComboBox
    {
        #region Private links
        private const string NewVariableTag = "<New variable...>";
        private bool _allowNewVariables;
        private bool _persistComponentChanges;
        private bool _qualifiedNames = true;
        private bool _showSystemVariables;
        private TypeCode[] _typeFilter;
        private string _defaultName;
        private string _defaultNamespace;
        private Type _defaultType;
        private Variables _variables;
        private IDtsVariableService _variableService;
        private IErrorCollectionService _errorCollectionService;
        private CManagedComponentWrapper _managedComponentWrapper;
        private string _propertyName;
        #endregion

        #region ctr
        public VariablesComboBox() : base()
        {
            // Validate the license
            LicenseManager.Validate(typeof(VariablesComboBox), this);

            DropDownStyle = ComboBoxStyle.DropDownList;

            InitializeComponent();
            DrawMode = DrawMode.OwnerDrawFixed;
        }
        #endregion

        /// <summary>
        /// This is the internal populate method.
        /// </summary>
        private void Populate(Variable selectedVariable)
        {
            // Clearing first means each call rebuilds the list from scratch. When
            // AllowNewVariables is on, the new-variable entry always sits at index 0, which
            // OnSelectedIndexChanged relies on.
            Items.Clear();
            if (_allowNewVariables)
                Items.Add(new VariableItem(NewVariableTag, ItemType.New));

            // The enumerator is cast to VariableEnumerator to reach the typed Variable through
            // Current.
            VariableEnumerator enumerator = (VariableEnumerator)_variables.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Variable variable = enumerator.Current;

                // User variables are always listed. System variables are listed only when
                // ShowSystemVariables is true.
                if (_showSystemVariables && variable.SystemVariable || !variable.SystemVariable)
                {
                    VariableItem variableItem = null;

                    if (_typeFilter != null && _typeFilter.Length > 0)
                    {
                        // There is no break here. A TypeCode that appears twice in the filter only
                        // rebuilds the same item, so the variable is still added once.
                        foreach (TypeCode typeCode in _typeFilter)
                            if (variable.DataType == typeCode)
                                variableItem = GetVariableItem(variable);
                    }
                    else
                    {
                        variableItem = GetVariableItem(variable);
                    }

                    if (variableItem != null)
                    {
                        Items.Add(variableItem);
                        // Selection compares by reference against the Variable from the
                        // collection. Setting SelectedItem raises SelectedIndexChanged, so with
                        // PersistComponentChanges a matched variable is written back to the
                        // component property during population.
                        if (selectedVariable == variable)
                            SelectedItem = variableItem;
                    }
                }
            }
        }

        #region Public API
        /// <summary>
        /// Populate method if using the VariablesComboBox on its own.
        /// </summary>
        public void Populate(Variables variables, IServiceProvider serviceProvider)
        {
            _variables = variables;
            // Both services are looked up by type and may come back null. The variable service is
            // used when a new variable is created, and the error service when the property is set.
            _variableService = serviceProvider.GetService(typeof(IDtsVariableService)) as IDtsVariableService;
            _errorCollectionService = serviceProvider.GetService(typeof(IErrorCollectionService)) as IErrorCollectionService;

            Populate(string.Empty);
        }

        /// <summary>
        /// Populate method for use in a Managed Pipeline Component specifically as the last 3 arguments are specific
        /// to Managed Pipeline Components and then extract the value of the specified compnent property to pre-select
        /// it in the drop-down list.
        /// </summary>
        [CLSCompliant(false)]
        public void Populate(Variables variables, IServiceProvider serviceProvider,
            IDTSComponentMetaData100 componentMetaData, CManagedComponentWrapper managedComponentWrapper,
            string propertyName)
        {
            _variables = variables;
            _variableService = serviceProvider.GetService(typeof(IDtsVariableService)) as IDtsVariableService;
            _errorCollectionService = serviceProvider.GetService(typeof(IErrorCollectionService)) as IErrorCollectionService;
            _managedComponentWrapper = managedComponentWrapper;
            _propertyName = propertyName;

            string variableName = null;
            // The stored property value is read only when a metadata object, a wrapper and a
            // non-empty property name are all given. Otherwise nothing is pre-selected.
            if (componentMetaData != null && managedComponentWrapper != null
                && propertyName != null && propertyName.Length > 0)
            {
                // Indexing the collection by a property name that does not exist is left to the
                // pipeline API. A null value leaves variableName null.
                object customPropertyValue = componentMetaData.CustomPropertyCollection[propertyName].Value;
                if (customPropertyValue != null)
                    variableName = customPropertyValue.ToString();
            }

            // The stored value is matched in the form the box displays and writes.
            Populate(variableName);
        }

        /// <summary>
        /// Matching is against the displayed name, qualified or not as QualifiedNames says. There
        /// is no break, so if two variables share the name, the last one wins. If nothing matches,
        /// the list is still rebuilt with nothing selected.
        /// </summary>
        private void Populate(string variableName)
        {
            Variable selectedVariable = null;
            for (int index = 0; index < _variables.Count; index++)
            {
                if (GetVariableName(_variables[index]) == variableName)
                    selectedVariable = _variables[index];
            }
            Populate(selectedVariable);
        }


        /// <summary>
        /// Public method to repopulate the combo box and fire the SelectedIndexChanged event.
        /// </summary>
        public void RePopulate() { Populate(Text); }
        #endregion

        #region Public properties
        /// <summary>
        /// If true, the '<New variable>' option is presented to the user meaning they can
        /// add a new variable at that point. If False, then the behaviour is the same as a
        /// normal ComboBox.
        /// </summary>
        [Description("Display <new variable> option in list and allow creation of new variables."), Category("Integration Services")]
        public bool AllowNewVariables { get { return _allowNewVariables; } set { _allowNewVariables = value; } }

        /// <summary>
        /// The default name for new variables presented in the new variable dialog.
        /// </summary>
        [Description("Default variable name, as shown in new variable dialog."), Category("Integration Services")]
        public string DefaultName { get { return _defaultName; } set { _defaultName = value; } }

        /// <summary>
        /// The default namespace for new variables presented in the new variable dialog.
        /// </summary>
        [Description("Default variable namespace, as shown in new variable dialog."), Category("Integration Services")]
        public string DefaultNamespace { get { return _defaultNamespace; } set { _defaultNamespace = value; } }

        /// <summary>
        /// The default type for new variables presented in the new variable dialog.
        /// </summary>
        [Description("Default variable ."), Category("Integration Services")]
        public Type DefaultType { get { return _defaultType; } set { _defaultType = value; } }

        /// <summary>
        /// When True, then the code will automatically try to persist the change - used when
        /// the VariablesComboBox is left to work on its own.
        /// </summary>
        [Description("Automatically persist changes to base component."), Category("Integration Services")]
        public bool PersistComponentChanges { get { return _persistComponentChanges; } set { _persistComponentChanges = value; } }

        /// <summary>
        /// When True, then the code will automatically use QualifiedNames, not Names.
        /// </summary>
        [Description("Use variable QualifiedNames, as opposed to Name."), Category("Integration Services")]
        public bool QualifiedNames { get { return _qualifiedNames; } set { _qualifiedNames = value; } }

        /// <summary>
        /// When True, then the combobox will include system variables in its list of items.
        /// </summary>
        [Description("Show variables from the System namespace as well as User variables."), Category("Integration Services")]
        public bool ShowSystemVariables { get { return _showSystemVariables; } set { _showSystemVariables = value; } }

        /// <summary>
        /// Variable <see cref="TypeCode"/> filter. By default it will show all variables found in the
        /// <see cref="Variables"/> collection unless allowed <see cref="TypeCode"/> are 
        /// specified in this filter.
        /// </summary>
        [Description("Type filter for new variables."), Category("Integration Services")]
        public TypeCode[] TypeFilter { get { return _typeFilter; } set { _typeFilter = value; } }
        #endregion

        #region Public Set method
        public void SetComponentProperty()
        {
            // The wrapper and property name are set only by the five-argument Populate. After the
            // two-argument overload, this does nothing.
            if (_managedComponentWrapper != null && _propertyName != null)
            {
                // Errors are cleared first, so the message gathered on failure belongs to this
                // call alone.
                _errorCollectionService.ClearErrors();
                try
                {
                    // The displayed text is stored, which is a qualified name or a plain name
                    // depending on QualifiedNames. When nothing is selected, this is whatever Text
                    // holds at that moment.
                    _managedComponentWrapper.SetComponentProperty(_propertyName, Text);
                }
                catch (Exception ex)
                {
                    OnSetComponentPropertyError(_errorCollectionService.GetErrorMessage(true), ex);
                }
            }
        }
        #endregion
        #region Overridden events
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Index 0 is the new-variable entry only when AllowNewVariables is on. Without it,
            // index 0 is an ordinary variable.
            if (_allowNewVariables)
                if (SelectedIndex == 0)
                    AddNewVariable();

            // This runs after AddNewVariable, so the property receives the newly selected
            // variable, or the cleared text if creation was cancelled. Without
            // PersistComponentChanges the owner calls SetComponentProperty when it commits.
            if (_persistComponentChanges)
                SetComponentProperty();

            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            Graphics g = Graphics.FromHwnd(Handle);
            // The dropdown is widened only, and never made narrower than the control. For example,
            // a 150-pixel control whose longest item measures 212 pixels gets DropDownWidth 212.
            int maxWidth = Width;
            for (int i = 0; i < Items.Count; i++)
            {
                SizeF s = g.MeasureString(Items[i].ToString(), Font);
                if (Convert.ToInt32(s.Width) > maxWidth)
                    maxWidth = Convert.ToInt32(s.Width);

            }
            g.Dispose();
            if (Width < maxWidth)
                DropDownWidth = maxWidth;

            // The width is set before the base call so the list opens at the new width.
            base.OnDropDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color itemForeColor = e.ForeColor;

            // Disabled items get grey text and no highlighted background.
            if ((e.State & DrawItemState.Disabled) == DrawItemState.Disabled)
                itemForeColor = SystemColors.GrayText;
            else
                e.DrawBackground();

            e.DrawFocusRectangle();

            // A negative index is the edit portion with no list item, so the current Text is drawn
            // as-is.
            if (e.Index < 0)
            {
                using (Brush textBrush = new SolidBrush(itemForeColor))
                    e.Graphics.DrawString(Text, e.Font, textBrush, e.Bounds.Left, e.Bounds.Top);
            }
            else
            {
                VariableItem variableItem = Items[e.Index] as VariableItem;
                // Items that are not VariableItem are not drawn.
                if (variableItem == null)
                    return;

                Icon icon;

                if (variableItem.ItemType == ItemType.New)
                    icon = Properties.Resources.VariableNew;
                else if (variableItem.ItemType == ItemType.System)
                    icon = Properties.Resources.SystemVariable;
                else
                    icon = Properties.Resources.Variable;

                // The icon is skipped when disabled, but the text is still offset by icon.Width so
                // it lines up with enabled rows.
                if ((e.State & DrawItemState.Disabled) != DrawItemState.Disabled)
                    e.Graphics.DrawIcon(icon, e.Bounds.Left, e.Bounds.Top);

                using (Brush textBrush = new SolidBrush(itemForeColor))
                    e.Graphics.DrawString(variableItem.DisplayName, e.Font, textBrush, e.Bounds.Left + icon.Width, e.Bounds.Top); ;
            }

            base.OnDrawItem(e);
        }
        #endregion

        private enum ItemType { New, System, User }

        private string GetVariableName(Variable variable)
        {
            if (_qualifiedNames)
                return variable.QualifiedName;

            else
                return variable.Name;
        }
        private VariableItem GetVariableItem(Variable variable)
        {
            if (variable.SystemVariable)
                return new VariableItem(GetVariableName(variable), ItemType.System);
            else
                return new VariableItem(GetVariableName(variable), ItemType.User);
        }

        /// <summary>
        /// This is the list entry. ToString returns the display text so that Text, SelectedItem and
        /// width measurement all use the same string.
        /// </summary>
        class VariableItem
        {
            internal string DisplayName;
            internal ItemType ItemType;

            internal VariableItem(string displayName, ItemType itemType)
            {
                DisplayName = displayName;
                ItemType = itemType;
            }

            public override string ToString() { return DisplayName; }
        }

        private void AddNewVariable()
        {
            // Namespace is added in as default.
            string variableName = _defaultName;
            string variableNamespace = _defaultNamespace;
            Type variableTypeDefault = _defaultType;
            Variable newVariable = _variableService.PromptAndCreateVariable(this, null,
                variableName, variableNamespace, variableTypeDefault);
            if (newVariable == null)
            {
                // A cancelled dialog clears the selection. This raises SelectedIndexChanged again
                // with index -1.
                SelectedIndex = -1;
            }
            else
            {
                if (_typeFilter != null && _typeFilter.Length > 0)
                {
                    bool found = false;
                    foreach (TypeCode type in _typeFilter)
                    {
                        if (newVariable.DataType == type)
                        {
                            found = true;
                            break;
                        }
                    }
                    // A variable whose type is outside the filter has still been created in the
                    // package. The warning only reports it, and the rebuilt list filters it out,
                    // so it is neither shown nor selected.
                    if (!found)
                        MessageBox.Show(this, Properties.Resources.WarningVariableTypeFilterMisMatch,
                            "Invalid Variable Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Rebuilding re-adds the new-variable entry and selects the created variable if it
                // passes the filter.
                Populate(newVariable);
            }
        }

        #region SetComponentProperty Event and Method

        public event SetComponentPropertyErrorEventHandler SetComponentPropertyError;

        internal void OnSetComponentPropertyError(string errorDescription, Exception exception)
        {
            // When nobody handles the event, the error is shown in a message box instead.
            if (SetComponentPropertyError != null)
            {
                SetComponentPropertyErrorEventArgs e2 =
                    new SetComponentPropertyErrorEventArgs(errorDescription, exception);
                SetComponentPropertyError(this, e2);
            }
            else
            {
                ExceptionMessageBox.Show(this, _errorCollectionService.GetErrorMessage(true), exception);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
