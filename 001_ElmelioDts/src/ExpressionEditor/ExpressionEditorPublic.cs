/*
 * Edits one property's SSIS expression in a modal dialog. The constructor shows the property's
 * name and type and fills the variable list from the given Variables collection. Double-clicking a
 * variable splices a reference to it into the text, and Evaluate runs the current text through
 * ExpressionEvaluator against the stored VariableDispenser. The caller reads Expression once
 * ShowDialog returns.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Elmelio.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.ExpressionEditor
{
    /// <summary>
    /// Modal expression builder for one property: the expression text, the variables to insert
    /// (double-click one to insert @[Namespace::Name] at the caret) and Evaluate, which shows the
    /// value or the evaluator's error. Expression is the edited text after OK.
    /// </summary>
    public sealed class ExpressionEditorPublic : Form
    {
        #region Fields
        /// <summary>
        /// Only Evaluate uses this, to resolve the variables an expression reads.
        /// </summary>
        private VariableDispenser _variableDispenser;
        /// <summary>
        /// May be null; the label then says unknown type and Evaluate adds no type note.
        /// </summary>
        private Type _propertyType;
        private Label labelProperty;
        private Label labelVariables;
        private ListBox listBoxVariables;
        private Label labelExpression;
        private TextBox textBoxExpression;
        private Button buttonEvaluate;
        private TextBox textBoxResult;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        #region Constructor
        public ExpressionEditorPublic(Variables variables, VariableDispenser variableDispenser, Type propertyType, string propertyName, string expression)
        {
            InitializeComponent();

            _variableDispenser = variableDispenser;
            _propertyType = propertyType;
            // For propertyName "Timeout" and typeof(int), the label reads "Property: Timeout
            // (Int32)".
            labelProperty.Text = string.Format("Property: {0} ({1})", propertyName, propertyType == null ? "unknown type" : propertyType.Name);
            textBoxExpression.Text = expression;

            // Each item is a qualified name such as User::Count, which the double-click handler
            // wraps in @[...].
            VariableEnumerator enumerator = variables.GetEnumerator();
            while (enumerator.MoveNext())
            {
                listBoxVariables.Items.Add(enumerator.Current.QualifiedName);
            }
        }
        #endregion

        #region Properties
        public string Expression
        {
            // Read live from the box, so it also returns the edited text after Cancel; callers
            // must check the dialog result.
            get { return textBoxExpression.Text; }
        }
        #endregion

        #region EventHandlers
        private void listBoxVariables_DoubleClick(object sender, EventArgs e)
        {
            if (listBoxVariables.SelectedItem == null)
                return;

            // Setting SelectedText replaces any selection or inserts at the caret, so selecting
            // User::Count inserts @[User::Count]. Focus is returned so typing can go on.
            textBoxExpression.SelectedText = "@[" + listBoxVariables.SelectedItem + "]";
            textBoxExpression.Focus();
        }

        /// <summary>
        /// Shows the value, noting when its type is not the property's, or the error message.
        /// </summary>
        private void buttonEvaluate_Click(object sender, EventArgs e)
        {
            ExpressionEvaluator evaluator = new ExpressionEvaluator();
            evaluator.Expression = textBoxExpression.Text;
            try
            {
                object result = evaluator.Evaluate(_variableDispenser);
                // Invariant culture keeps numbers independent of the user's locale, and a null
                // result shows as empty text.
                textBoxResult.Text = Convert.ToString(result, CultureInfo.InvariantCulture);
                // Only an exact type match passes: an Int32 result for an Int64 property shows "5
                // (a Int32 value; the property needs Int64)".
                if (result != null && _propertyType != null && result.GetType() != _propertyType)
                    textBoxResult.Text += string.Format(" (a {0} value; the property needs {1})", result.GetType().Name, _propertyType.Name);
            }
            catch (Exception ex)
            {
                // Parse and evaluation errors are shown here, and the dialog stays open.
                textBoxResult.Text = ex.Message;
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// OK and Cancel carry DialogResult values, so either one closes the dialog without a
        /// handler. Enter and Esc reach them through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProperty = new Label();
            this.labelVariables = new Label();
            this.listBoxVariables = new ListBox();
            this.labelExpression = new Label();
            this.textBoxExpression = new TextBox();
            this.buttonEvaluate = new Button();
            this.textBoxResult = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            this.labelProperty.SetBounds(8, 8, 504, 18);
            this.labelProperty.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelProperty.Name = "labelProperty";

            this.labelVariables.SetBounds(8, 32, 180, 18);
            this.labelVariables.Name = "labelVariables";
            this.labelVariables.Text = "Double-click to insert:";

            this.listBoxVariables.SetBounds(8, 52, 180, 262);
            this.listBoxVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxVariables.Name = "listBoxVariables";
            this.listBoxVariables.TabIndex = 1;
            this.listBoxVariables.DoubleClick += new EventHandler(this.listBoxVariables_DoubleClick);

            this.labelExpression.SetBounds(196, 32, 316, 18);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Text = "Expression:";

            this.textBoxExpression.SetBounds(196, 52, 316, 190);
            this.textBoxExpression.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxExpression.Multiline = true;
            this.textBoxExpression.ScrollBars = ScrollBars.Vertical;
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.TabIndex = 0;

            this.buttonEvaluate.SetBounds(196, 250, 120, 25);
            this.buttonEvaluate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonEvaluate.Name = "buttonEvaluate";
            this.buttonEvaluate.TabIndex = 2;
            this.buttonEvaluate.Text = "Evaluate";
            this.buttonEvaluate.Click += new EventHandler(this.buttonEvaluate_Click);

            this.textBoxResult.SetBounds(196, 282, 316, 32);
            this.textBoxResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxResult.Multiline = true;
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.TabStop = false;

            this.buttonOK.SetBounds(356, 324, 75, 25);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";

            this.buttonCancel.SetBounds(437, 324, 75, 25);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 357);
            this.Controls.AddRange(new Control[] { this.labelProperty, this.labelVariables, this.listBoxVariables, this.labelExpression, this.textBoxExpression, this.buttonEvaluate, this.textBoxResult, this.buttonOK, this.buttonCancel });
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ExpressionEditorPublic";
            this.Text = "Expression Builder";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
