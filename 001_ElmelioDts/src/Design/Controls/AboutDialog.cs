using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// The dialog <see cref="AboutButton"/> opens: product, version, copyright, description, icon and
    /// licence text, and a link to online product information when asked for.
    /// </summary>
    public class AboutDialog : Form
    {
        #region Private fields

        private Uri _linkUrl;

        #endregion

        public AboutDialog(string product, string copyright, string version, string description, Uri linkUrl,
            bool showOnlineInformation, string onlineTitle, Icon icon, string licenseText)
        {
            _linkUrl = linkUrl;

            Text = "About " + product;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 320);
            // Without an icon the form keeps its default icon, while the picture box below falls
            // back to the system application icon.
            if (icon != null)
                Icon = icon;

            PictureBox pictureBox = new PictureBox();
            pictureBox.SetBounds(16, 16, 32, 32);
            pictureBox.Image = (icon ?? SystemIcons.Application).ToBitmap();
            Controls.Add(pictureBox);

            Label labelProduct = AddLabel(product, 14);
            // The product name is larger and bold, so its label is made 24 pixels high instead of
            // the 18 that AddLabel gives.
            labelProduct.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            labelProduct.Height = 24;
            AddLabel("Version " + version, 44);
            AddLabel(copyright, 64);
            AddTextBox(description, 90, 72);
            AddTextBox(licenseText, 170, 60);

            if (showOnlineInformation)
            {
                LinkLabel linkLabel = new LinkLabel();
                linkLabel.Text = "Online Product Version Information: " + onlineTitle;
                linkLabel.SetBounds(64, 240, 360, 18);
                linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel_LinkClicked);
                Controls.Add(linkLabel);
            }

            Button buttonOk = new Button();
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.SetBounds(349, 285, 75, 23);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            // Enter and Esc both press the one OK button. ActiveControl puts the starting focus on
            // it rather than on the read-only description box.
            CancelButton = buttonOk;
            ActiveControl = buttonOk;
        }

        private Label AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            // Labels start at x 64, to the right of the 32-pixel icon at x 16.
            label.SetBounds(64, top, 360, 18);
            Controls.Add(label);
            return label;
        }

        private void AddTextBox(string text, int top, int height)
        {
            TextBox textBox = new TextBox();
            // Multiline, read-only and scrollable, so long text can be read and selected but not
            // changed.
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Vertical;
            textBox.Text = text;
            textBox.SetBounds(64, top, 360, height);
            Controls.Add(textBox);
        }

        /// <summary>
        /// A browser that fails to start leaves the dialog as it is.
        /// </summary>
        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Process.Start with an address string opens it in the program registered for it.
                // A null address throws in ToString, and that is swallowed here too.
                System.Diagnostics.Process.Start(_linkUrl.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
