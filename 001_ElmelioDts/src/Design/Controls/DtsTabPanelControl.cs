/*
 * Builds a fixed editor layout: a top bar with an icon and a description, and below it a split
 * panel. The left side of the split holds a combo box and a list, and the right side a two-page
 * tab control with button-style tabs at the bottom. The class has no behaviour beyond license
 * validation and this layout.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Elmelio.Dts.Design.Controls
{
    [LicenseProviderAttribute(typeof(Elmelio.Dts.Component.LibraryLicenseProvider))]
    public class DtsTabPanelControl : UserControl
    {
        private Label labelDescription;
        private Panel panelDescriptionBar;
        private PictureBox pictureBoxComponentIcon;
        private SplitContainer splitContainerMain;
        private ListBox listBox1;
        private ComboBox comboBox1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private IContainer components = null;

        public DtsTabPanelControl()
        {
            LicenseManager.Validate(typeof(DtsTabPanelControl), this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelDescriptionBar = new System.Windows.Forms.Panel();
            this.pictureBoxComponentIcon = new System.Windows.Forms.PictureBox();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panelDescriptionBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComponentIcon)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDescription.Location = new System.Drawing.Point(0, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Padding = new System.Windows.Forms.Padding(44, 0, 0, 0);
            this.labelDescription.Size = new System.Drawing.Size(618, 46);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Description of component";
            // 
            // panelDescriptionBar
            // 
            this.panelDescriptionBar.Controls.Add(this.pictureBoxComponentIcon);
            this.panelDescriptionBar.Controls.Add(this.labelDescription);
            this.panelDescriptionBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDescriptionBar.Location = new System.Drawing.Point(0, 0);
            this.panelDescriptionBar.Name = "panelDescriptionBar";
            this.panelDescriptionBar.Size = new System.Drawing.Size(618, 46);
            this.panelDescriptionBar.TabIndex = 1;
            // 
            // pictureBoxComponentIcon
            // 
            this.pictureBoxComponentIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxComponentIcon.Name = "pictureBoxComponentIcon";
            this.pictureBoxComponentIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxComponentIcon.TabIndex = 1;
            this.pictureBoxComponentIcon.TabStop = false;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 46);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.listBox1);
            this.splitContainerMain.Panel1.Controls.Add(this.comboBox1);
            this.splitContainerMain.Panel1MinSize = 110;
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.tabControl1);
            this.splitContainerMain.Size = new System.Drawing.Size(618, 494);
            this.splitContainerMain.SplitterDistance = 206;
            this.splitContainerMain.TabIndex = 2;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(52, 66);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(60, 21);
            this.comboBox1.TabIndex = 0;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Items.AddRange(new object[] {
            "Item 1",
            "Item 2"});
            this.listBox1.Location = new System.Drawing.Point(45, 138);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(107, 173);
            this.listBox1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(32, 16);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(408, 494);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(400, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Connections";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(400, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Columns";
            // 
            // DtsTabPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.panelDescriptionBar);
            this.Name = "DtsTabPanelControl";
            this.Size = new System.Drawing.Size(618, 540);
            this.panelDescriptionBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComponentIcon)).EndInit();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
