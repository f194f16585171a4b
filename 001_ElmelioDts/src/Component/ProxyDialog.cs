/*
 * Builds a fixed-size dialog in code that asks for a proxy address and port and for proxy
 * credentials. Each public property reads or writes its control directly, so a caller sets values
 * before ShowDialog to prefill the fields and reads them after it returns. UpdateEnabled keeps the
 * address and port enabled only while the override box is checked, and the credential fields only
 * while the default-credentials box is not. It runs whenever either box's CheckedChanged fires,
 * and once when construction ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Component
{
    /// <summary>
    /// Asks for the proxy server and credentials that online activation uses. The caller reads the
    /// settings back only when the dialog closes with OK.
    /// </summary>
    public class ProxyDialog : Form
    {
        #region Private fields

        private CheckBox _checkBoxOverrideProxy;
        private TextBox _textBoxAddress;
        private NumericUpDown _numericPort;
        private CheckBox _checkBoxDefaultCredentials;
        private TextBox _textBoxUsername;
        private TextBox _textBoxPassword;
        private TextBox _textBoxDomain;

        #endregion
        #region Constructor

        public ProxyDialog()
        {
            Text = "Proxy Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 250);

            // Rows step down by 28 pixels from top 12. AddTextBox puts each caption label 2 pixels
            // lower than its box so the text lines up.
            _checkBoxOverrideProxy = AddCheckBox("&Use this proxy server:", 12);
            _textBoxAddress = AddTextBox("&Address:", 40);
            // The port box is placed by hand because AddTextBox only makes text boxes; its label
            // at 70 against the box at 68 keeps the same 2-pixel offset. Maximum is raised to
            // 65535, the highest TCP port, and Minimum stays at the control's default of 0.
            _numericPort = new NumericUpDown();
            _numericPort.Maximum = 65535;
            _numericPort.SetBounds(110, 68, 80, 20);
            AddLabel("P&ort:", 70);
            Controls.Add(_numericPort);
            _checkBoxDefaultCredentials = AddCheckBox("Use my &default credentials", 100);
            _textBoxUsername = AddTextBox("User &name:", 128);
            _textBoxPassword = AddTextBox("&Password:", 156);
            _textBoxPassword.UseSystemPasswordChar = true;
            _textBoxDomain = AddTextBox("Do&main:", 184);

            Button buttonOk = new Button();
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.SetBounds(162, 216, 75, 23);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(243, 216, 75, 23);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            // Enter presses OK and Esc presses Cancel, and each button's DialogResult closes the
            // dialog with that result.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            _checkBoxOverrideProxy.CheckedChanged += delegate { UpdateEnabled(); };
            _checkBoxDefaultCredentials.CheckedChanged += delegate { UpdateEnabled(); };
            // Sets the starting state: both boxes begin unchecked, so the address and port start
            // disabled and the credential fields start enabled.
            UpdateEnabled();
        }

        #endregion
        #region Properties

        public bool OverrideProxy
        {
            get { return _checkBoxOverrideProxy.Checked; }
            set { _checkBoxOverrideProxy.Checked = value; }
        }

        public string Address
        {
            get { return _textBoxAddress.Text; }
            set { _textBoxAddress.Text = value; }
        }

        public int Port
        {
            // The control keeps no decimal places, so the decimal value casts to a whole port
            // number.
            get { return (int)_numericPort.Value; }
            // NumericUpDown.Value throws outside Minimum to Maximum, so the value is clamped
            // first: 70000 becomes 65535 and -1 becomes 0.
            set { _numericPort.Value = Math.Max(0, Math.Min(65535, value)); }
        }

        public bool UseDefaultCredentials
        {
            get { return _checkBoxDefaultCredentials.Checked; }
            set { _checkBoxDefaultCredentials.Checked = value; }
        }

        public string ProxyUsername
        {
            get { return _textBoxUsername.Text; }
            set { _textBoxUsername.Text = value; }
        }

        public string ProxyPassword
        {
            get { return _textBoxPassword.Text; }
            set { _textBoxPassword.Text = value; }
        }

        public string ProxyDomain
        {
            get { return _textBoxDomain.Text; }
            set { _textBoxDomain.Text = value; }
        }

        #endregion
        #region Layout

        private CheckBox AddCheckBox(string text, int top)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Text = text;
            checkBox.SetBounds(12, top, 300, 20);
            Controls.Add(checkBox);
            return checkBox;
        }

        private TextBox AddTextBox(string label, int top)
        {
            AddLabel(label, top + 2);
            TextBox textBox = new TextBox();
            textBox.SetBounds(110, top, 208, 20);
            Controls.Add(textBox);
            return textBox;
        }

        private void AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(28, top, 80, 18);
            Controls.Add(label);
        }

        /// <summary>
        /// Address and port apply only to an own proxy; the credential fields only when the default
        /// credentials are not used.
        /// </summary>
        private void UpdateEnabled()
        {
            _textBoxAddress.Enabled = _numericPort.Enabled = _checkBoxOverrideProxy.Checked;
            _textBoxUsername.Enabled = _textBoxPassword.Enabled = _textBoxDomain.Enabled = !_checkBoxDefaultCredentials.Checked;
        }

        #endregion
    }
}
