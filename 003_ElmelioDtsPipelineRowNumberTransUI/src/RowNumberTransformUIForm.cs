/*
 * Edits three custom properties of the row number component. Initialize loads Seed and Increment
 * from metadata into two spin boxes and hands the variables to VariablesComboBox. The OK handler
 * writes all three back through the design-time instance made in Initialize, so Initialize must
 * run before the dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Elmelio.Dts.Design.Controls;

namespace Elmelio.Dts.Pipeline.RowNumberTransform
{
    /// <summary>
    /// Editor form of the row number step: Seed and Increment as whole numbers and the output
    /// variable (Int32, or a new one). OK writes them through the design-time component; Cancel
    /// writes nothing.
    /// </summary>
    public class RowNumberTransformUIForm : Form
    {
        /// <summary>
        /// These must match the component's custom property names, since both the reads and the
        /// writes use them.
        /// </summary>
        private const string SeedProperty = "Seed";
        private const string IncrementProperty = "Increment";
        private const string OutputVariableProperty = "OutputVariable";

        private Label seedLabel;
        private NumericUpDown seedNumericUpDown;
        private Label incrementLabel;
        private NumericUpDown incrementNumericUpDown;
        private Label outputVariableLabel;
        private VariablesComboBox variablesComboBox;
        private FormFooterBar formFooterBar;
        /// <summary>
        /// Created by Instantiate in Initialize and used by the OK handler.
        /// </summary>
        private CManagedComponentWrapper _designTimeComponent;

        public RowNumberTransformUIForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the component's stored Seed, Increment and output variable; variables are the
        /// package's, offered in the list.
        /// </summary>
        [CLSCompliant(false)]
        public void Initialize(IDTSComponentMetaData100 componentMetaData, IServiceProvider serviceProvider, Variables variables)
        {
            _designTimeComponent = componentMetaData.Instantiate();
            // Convert.ToInt32 accepts any convertible stored type, and the spin box range spans
            // all of Int32.
            seedNumericUpDown.Value = Convert.ToInt32(componentMetaData.CustomPropertyCollection[SeedProperty].Value);
            incrementNumericUpDown.Value = Convert.ToInt32(componentMetaData.CustomPropertyCollection[IncrementProperty].Value);
            variablesComboBox.Populate(variables, serviceProvider, componentMetaData, _designTimeComponent, OutputVariableProperty);
        }

        private void formFooterBar_OKButtonClick(object sender, EventArgs e)
        {
            // The decimal values are cast back to int; the spin boxes' Int32 Minimum and Maximum
            // keep them in range.
            _designTimeComponent.SetComponentProperty(SeedProperty, (int)seedNumericUpDown.Value);
            _designTimeComponent.SetComponentProperty(IncrementProperty, (int)incrementNumericUpDown.Value);
            // VariablesComboBox writes the OutputVariable property that was named in Populate.
            variablesComboBox.SetComponentProperty();
        }

        /// <summary>
        /// Both spin boxes span the whole Int32 range to match the int casts in the OK handler. The
        /// variable list only offers Int32 variables through TypeFilter.
        /// </summary>
        private void InitializeComponent()
        {
            this.seedLabel = new Label();
            this.seedNumericUpDown = new NumericUpDown();
            this.incrementLabel = new Label();
            this.incrementNumericUpDown = new NumericUpDown();
            this.outputVariableLabel = new Label();
            this.variablesComboBox = new VariablesComboBox();
            this.formFooterBar = new FormFooterBar();
            ((System.ComponentModel.ISupportInitialize)(this.seedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.incrementNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // seedLabel
            // 
            this.seedLabel.AutoSize = true;
            this.seedLabel.Location = new Point(12, 17);
            this.seedLabel.Name = "seedLabel";
            this.seedLabel.TabIndex = 0;
            this.seedLabel.Text = "&Seed:";
            // 
            // seedNumericUpDown
            // 
            this.seedNumericUpDown.Location = new Point(140, 15);
            this.seedNumericUpDown.Maximum = int.MaxValue;
            this.seedNumericUpDown.Minimum = int.MinValue;
            this.seedNumericUpDown.Name = "seedNumericUpDown";
            this.seedNumericUpDown.Size = new Size(120, 20);
            this.seedNumericUpDown.TabIndex = 1;
            // 
            // incrementLabel
            // 
            this.incrementLabel.AutoSize = true;
            this.incrementLabel.Location = new Point(12, 47);
            this.incrementLabel.Name = "incrementLabel";
            this.incrementLabel.TabIndex = 2;
            this.incrementLabel.Text = "&Increment:";
            // 
            // incrementNumericUpDown
            // 
            this.incrementNumericUpDown.Location = new Point(140, 45);
            this.incrementNumericUpDown.Maximum = int.MaxValue;
            this.incrementNumericUpDown.Minimum = int.MinValue;
            this.incrementNumericUpDown.Name = "incrementNumericUpDown";
            this.incrementNumericUpDown.Size = new Size(120, 20);
            this.incrementNumericUpDown.TabIndex = 3;
            // 
            // outputVariableLabel
            // 
            this.outputVariableLabel.AutoSize = true;
            this.outputVariableLabel.Location = new Point(12, 78);
            this.outputVariableLabel.Name = "outputVariableLabel";
            this.outputVariableLabel.TabIndex = 4;
            this.outputVariableLabel.Text = "Output &variable:";
            // 
            // variablesComboBox
            // 
            this.variablesComboBox.AllowNewVariables = true;
            this.variablesComboBox.DefaultName = "RowNumber";
            this.variablesComboBox.DefaultNamespace = "User";
            this.variablesComboBox.DefaultType = typeof(int);
            this.variablesComboBox.Location = new Point(140, 75);
            this.variablesComboBox.Name = "variablesComboBox";
            this.variablesComboBox.Size = new Size(250, 21);
            this.variablesComboBox.TabIndex = 5;
            this.variablesComboBox.TypeFilter = new TypeCode[] { TypeCode.Int32 };
            // 
            // formFooterBar
            // 
            this.formFooterBar.Dock = DockStyle.Bottom;
            this.formFooterBar.Name = "formFooterBar";
            this.formFooterBar.TabIndex = 6;
            this.formFooterBar.OKButtonClick += new EventHandler(this.formFooterBar_OKButtonClick);
            // 
            // RowNumberTransformUIForm
            // 
            this.ClientSize = new Size(563, 205);
            this.Controls.Add(this.seedLabel);
            this.Controls.Add(this.seedNumericUpDown);
            this.Controls.Add(this.incrementLabel);
            this.Controls.Add(this.incrementNumericUpDown);
            this.Controls.Add(this.outputVariableLabel);
            this.Controls.Add(this.variablesComboBox);
            this.Controls.Add(this.formFooterBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RowNumberTransformUIForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Row Number Transformation Editor";
            ((System.ComponentModel.ISupportInitialize)(this.seedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.incrementNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
