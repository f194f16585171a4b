/*
 * Shows one grid row per input or output of a component that uses error or truncation
 * dispositions, with a combo box of DTSRowDisposition values for each kind. Initialize fills the
 * rows and the list in the same order. The OK click reads the grid back by row index and writes
 * the values to the metadata objects, while Cancel writes nothing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Elmelio.Dts.Pipeline;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Edits the error and truncation row dispositions of the inputs and outputs of a component
    /// that use them (ComponentHelper.GetErrorDispositionInputsAndOutputs); OK writes them back.
    /// </summary>
    public class ErrorRowDispositionsEditor : Form
    {
        /// <summary>
        /// Row i of the grid stands for item i of this list. The user can neither add nor delete
        /// rows, so the indices stay aligned.
        /// </summary>
        private ArrayList _inputsAndOutputs = new ArrayList();
        private DataGridView dgDispositions;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewComboBoxColumn columnErrorDisposition;
        private DataGridViewComboBoxColumn columnTruncationDisposition;
        private Button buttonOK;
        private Button buttonCancel;

        public ErrorRowDispositionsEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One row per input or output using dispositions, inputs first.
        /// </summary>
        [CLSCompliant(false)]
        public void Initialize(IDTSComponentMetaData100 componentMetaData)
        {
            _inputsAndOutputs = ComponentHelper.GetErrorDispositionInputsAndOutputs(componentMetaData);
            // Cleared first so that calling Initialize again does not add the rows twice.
            dgDispositions.Rows.Clear();
            foreach (object inputOrOutput in _inputsAndOutputs)
            {
                IDTSInput100 input = inputOrOutput as IDTSInput100;
                if (input != null)
                {
                    // The cells take the enum values themselves, which match the combo items and
                    // the ValueType set in InitializeComponent.
                    dgDispositions.Rows.Add(input.Name, input.ErrorRowDisposition, input.TruncationRowDisposition);
                }
                else
                {
                    IDTSOutput100 output = (IDTSOutput100)inputOrOutput;
                    dgDispositions.Rows.Add(output.Name, output.ErrorRowDisposition, output.TruncationRowDisposition);
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its chosen value is read below.
            dgDispositions.EndEdit();
            for (int i = 0; i < _inputsAndOutputs.Count; i++)
            {
                DTSRowDisposition errorDisposition = (DTSRowDisposition)dgDispositions.Rows[i].Cells[1].Value;
                DTSRowDisposition truncationDisposition = (DTSRowDisposition)dgDispositions.Rows[i].Cells[2].Value;
                IDTSInput100 input = _inputsAndOutputs[i] as IDTSInput100;
                if (input != null)
                {
                    input.ErrorRowDisposition = errorDisposition;
                    input.TruncationRowDisposition = truncationDisposition;
                }
                else
                {
                    IDTSOutput100 output = (IDTSOutput100)_inputsAndOutputs[i];
                    output.ErrorRowDisposition = errorDisposition;
                    output.TruncationRowDisposition = truncationDisposition;
                }
            }
        }

        private void InitializeComponent()
        {
            object[] dispositions = new ArrayList(Enum.GetValues(typeof(DTSRowDisposition))).ToArray();
            this.dgDispositions = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnErrorDisposition = new DataGridViewComboBoxColumn();
            this.columnTruncationDisposition = new DataGridViewComboBoxColumn();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgDispositions)).BeginInit();
            this.SuspendLayout();
            // 
            // columns
            // 
            this.columnName.HeaderText = "Input or Output";
            this.columnName.ReadOnly = true;
            this.columnName.Width = 160;
            this.columnErrorDisposition.HeaderText = "Error";
            this.columnErrorDisposition.Items.AddRange(dispositions);
            this.columnErrorDisposition.ValueType = typeof(DTSRowDisposition);
            this.columnErrorDisposition.Width = 130;
            this.columnTruncationDisposition.HeaderText = "Truncation";
            this.columnTruncationDisposition.Items.AddRange(dispositions);
            this.columnTruncationDisposition.ValueType = typeof(DTSRowDisposition);
            this.columnTruncationDisposition.Width = 130;
            // 
            // dgDispositions
            // 
            this.dgDispositions.AllowUserToAddRows = false;
            this.dgDispositions.AllowUserToDeleteRows = false;
            this.dgDispositions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgDispositions.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnErrorDisposition, this.columnTruncationDisposition });
            this.dgDispositions.Location = new Point(12, 12);
            this.dgDispositions.Name = "dgDispositions";
            this.dgDispositions.RowHeadersVisible = false;
            this.dgDispositions.Size = new Size(440, 190);
            this.dgDispositions.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(292, 214);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(76, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(376, 214);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(76, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // ErrorRowDispositionsEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(464, 251);
            this.Controls.Add(this.dgDispositions);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ErrorRowDispositionsEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Configure Error Dispositions";
            ((System.ComponentModel.ISupportInitialize)(this.dgDispositions)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
