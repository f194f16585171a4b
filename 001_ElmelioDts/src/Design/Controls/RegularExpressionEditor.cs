/*
 * A modal dialog edits a regular expression and offers named expressions loaded from an XML file
 * in the DTS pipeline components folder. The constructor validates a license, loads the
 * name-to-expression table and fills the combo box. Picking a name copies its expression into the
 * text box, and editing the text selects the matching name again. Edit returns the edited text
 * only when the dialog closes with OK. Line3D is a thin separator used twice in the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
//For licensing
using Elmelio.Dts.Component;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// Two pixels tall: the one-pixel dark label sits at the top over the light back colour, so a
	/// dark line shows above a light one.
	/// </summary>
	public class Line3D : UserControl
	{
		private System.Windows.Forms.Label lblLine;
		private System.ComponentModel.IContainer components = null;

		public Line3D()
		{
			InitializeComponent();

		}

        protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblLine = new System.Windows.Forms.Label();
			this.SuspendLayout();

			this.lblLine.Anchor = 
				((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right);
			this.lblLine.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblLine.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lblLine.Location = new System.Drawing.Point(0, 0);
			this.lblLine.MaximumSize = new System.Drawing.Size(12400, 1);
			this.lblLine.MinimumSize = new System.Drawing.Size(1, 1);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new System.Drawing.Size(30, 1);
			this.lblLine.TabIndex = 0;
			this.lblLine.Text = "label1";
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.lblLine);
			this.MaximumSize = new System.Drawing.Size(12400, 2);
			this.MinimumSize = new System.Drawing.Size(4, 2);
			this.Name = "Line3D";
			this.Size = new System.Drawing.Size(32, 2);
			this.ResumeLayout(false);

		}
	}

	[LicenseProvider(typeof(LibraryLicenseProvider))]
	public sealed class RegularExpressionEditor : Form, IKUIColumnEditorDialog
	{
		private Hashtable _expressions;
		private const string CustomExpression = "(Custom)";

		/// <summary>
		/// Each element child of the root adds its Name attribute as key and its inner text as
		/// value. If the file is missing, only "(Custom)" is added. A duplicate Name makes
		/// Hashtable.Add throw.
		/// </summary>
		private static Hashtable GetStandardExpressions()
		{
			Hashtable expressions = new Hashtable();
			string filename = "RegExTransform";
			string fullpath;
			fullpath = CommonUI.GetDtsPath(DtsFolderType.PipelineComponents, String.Format("{0}.{1}", filename, "xml"));
			//check whether the xml file exists - if it does open it
			if(File.Exists(fullpath))
			{
				XmlDocument m_doc = new XmlDocument();
				// With no resolver, Load does not fetch external resources such as DTDs that the
				// file refers to.
				m_doc.XmlResolver = null;
				m_doc.Load(fullpath);

				foreach(XmlNode node in m_doc.DocumentElement)
				{
					if(node.NodeType== XmlNodeType.Element)
					{
						string name = node.Attributes.GetNamedItem("Name").Value;
						string expression = node.InnerText;
						expressions.Add(name, expression);
					}
				}
			}
			// "(Custom)" is always an entry, whether or not the file names it, so the combo box is
			// never empty and selecting index 0 cannot fail.
			if(!expressions.ContainsKey(CustomExpression))
			{
				// It maps to null, which never equals the text box's Text, so typed text never
				// matches "(Custom)" as an expression.
				expressions.Add(CustomExpression, null);
			}
			return expressions;
		}
        private System.Windows.Forms.Label labelDesc;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.TextBox textBoxExpression;
        private System.Windows.Forms.ComboBox cmbStdExpressions;
        private System.Windows.Forms.Label label1;
        private Line3D line3D2;
		private Line3D line3D1;

		private System.ComponentModel.IContainer components = null;

		public RegularExpressionEditor()
		{
			// This runs before any control is built, so a license failure throws from the
			// constructor and no form is shown.
			LicenseManager.Validate(typeof(RegularExpressionEditor), this);
            InitializeComponent();

			_expressions = GetStandardExpressions();
			ArrayList expressionKeys = new ArrayList();
			expressionKeys.AddRange(_expressions.Keys);
			// The handlers treat index 0 as the no-standard-expression slot, so "(Custom)" is put
			// there and every other key can be picked.
			expressionKeys.Remove(CustomExpression);
			expressionKeys.Sort();
			expressionKeys.Insert(0, CustomExpression);

			this.cmbStdExpressions.Items.AddRange(expressionKeys.ToArray());
			// The handler ignores index 0, so the text box stays empty here.
			this.cmbStdExpressions.SelectedIndex = 0;
		}

		public string Edit(string value)
		{
			// This raises TextChanged, which selects the name whose expression equals value, if
			// there is one.
			textBoxExpression.Text = value;

			if (ShowDialog() == DialogResult.OK)
				return textBoxExpression.Text;
			return value;
		}

		public string Edit(string value, string caption)
		{
			this.Text = caption;
			return Edit(value);
		}

        #region Methods

        private void cmbStdExpressions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 has no expression, so choosing it keeps the current text.
            if (cmbStdExpressions.SelectedIndex > 0)
            {
                this.textBoxExpression.Text = (string) _expressions[cmbStdExpressions.Items[cmbStdExpressions.SelectedIndex]];
            }
        }

        private void textBoxExpression_TextChanged(object sender, EventArgs e)
        {
            //set the selected item in the combobox to match the Expression
            foreach (string exp in _expressions.Keys)
            {
                // Keys come in hashtable order, not sorted order, so if two names share one
                // expression, either one may be selected.
                if (this.textBoxExpression.Text == (string)_expressions[exp])
                {
                    this.cmbStdExpressions.SelectedItem = exp;
                    return;
                }
            }
            // Text that matches no standard expression falls back to "(Custom)".
            this.cmbStdExpressions.SelectedIndex = 0;
        }

        private void textBoxExpression_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
                this.textBoxExpression.SelectAll();
        }
        #endregion

        protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// cmdOK's DialogResult makes ShowDialog return OK, and CancelButton maps Escape to
        /// cmdCancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDesc = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.textBoxExpression = new System.Windows.Forms.TextBox();
            this.cmbStdExpressions = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.line3D2 = new Elmelio.Dts.Design.Controls.Line3D();
            this.line3D1 = new Elmelio.Dts.Design.Controls.Line3D();
            this.SuspendLayout();
            // 
            // labelDesc
            // 
            this.labelDesc.AutoSize = true;
            this.labelDesc.Location = new System.Drawing.Point(10, 50);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(61, 13);
            this.labelDesc.TabIndex = 2;
            this.labelDesc.Text = "&Expression:";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(323, 142);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cmdOK.Size = new System.Drawing.Size(76, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(405, 142);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cmdCancel.Size = new System.Drawing.Size(76, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.AcceptsTab = true;
            this.textBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExpression.Location = new System.Drawing.Point(10, 70);
            this.textBoxExpression.Multiline = true;
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxExpression.Size = new System.Drawing.Size(470, 47);
            this.textBoxExpression.TabIndex = 3;
            this.textBoxExpression.TextChanged += new System.EventHandler(this.textBoxExpression_TextChanged);
            this.textBoxExpression.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxExpression_KeyDown);
            // 
            // cmbStdExpressions
            // 
            this.cmbStdExpressions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStdExpressions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStdExpressions.FormattingEnabled = true;
            this.cmbStdExpressions.Location = new System.Drawing.Point(126, 8);
            this.cmbStdExpressions.Name = "cmbStdExpressions";
            this.cmbStdExpressions.Size = new System.Drawing.Size(355, 21);
            this.cmbStdExpressions.TabIndex = 1;
            this.cmbStdExpressions.SelectedIndexChanged += new System.EventHandler(this.cmbStdExpressions_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Standard expressions:";
            // 
            // line3D2
            // 
            this.line3D2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line3D2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.line3D2.Location = new System.Drawing.Point(11, 40);
            this.line3D2.MaximumSize = new System.Drawing.Size(12400, 2);
            this.line3D2.MinimumSize = new System.Drawing.Size(4, 2);
            this.line3D2.Name = "line3D2";
            this.line3D2.Size = new System.Drawing.Size(470, 2);
            this.line3D2.TabIndex = 13;
            // 
            // line3D1
            // 
            this.line3D1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line3D1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.line3D1.Location = new System.Drawing.Point(11, 131);
            this.line3D1.MaximumSize = new System.Drawing.Size(12400, 2);
            this.line3D1.MinimumSize = new System.Drawing.Size(4, 2);
            this.line3D1.Name = "line3D1";
            this.line3D1.Size = new System.Drawing.Size(470, 2);
            this.line3D1.TabIndex = 10;
            // 
            // RegularExpressionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(492, 174);
            this.Controls.Add(this.line3D2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbStdExpressions);
            this.Controls.Add(this.line3D1);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.textBoxExpression);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "RegularExpressionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regular Expression Editor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
