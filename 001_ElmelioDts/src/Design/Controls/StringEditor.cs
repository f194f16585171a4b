/*
 * Edits a string in a modal dialog: the constructor fills the text box from the given value, and
 * only the OK click copies the text back into _value, which StringValue returns.
 */
using System;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Modal multi-line text editor for a string property. StringValue is the edited text after
    /// OK and the original text otherwise.
    /// </summary>
    public sealed class StringEditor : Form
    {
        private string _value;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        public StringEditor(string value)
        {
            // Must run first, because it creates textBoxValue, which is filled just below.
            InitializeComponent();

            _value = value;
            textBoxValue.Text = value;
        }

        public string StringValue
        {
            get { return _value; }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Cancel has no handler, so _value keeps the constructor's text when the dialog is
            // cancelled or closed.
            _value = textBoxValue.Text;
        }

        private void InitializeComponent()
        {
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.textBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxValue.AcceptsReturn = true;
            this.textBoxValue.Location = new System.Drawing.Point(8, 8);
            this.textBoxValue.Multiline = true;
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxValue.Size = new System.Drawing.Size(376, 216);
            this.textBoxValue.TabIndex = 0;
            this.textBoxValue.WordWrap = false;

            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(228, 232);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);

            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(309, 232);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(392, 263);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "StringEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "String Editor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
