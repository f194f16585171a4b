namespace Elmelio.Dts.Design.Controls
{
   /// <summary>
   /// Summary description for ErrorMessage.
   /// </summary>
   public class ErrorMessage : System.Windows.Forms.UserControl
   {
      private System.Windows.Forms.Control _control;
      private System.Windows.Forms.PictureBox pictureBoxWarning;
      private System.Windows.Forms.TextBox txtErrorMessage;
      private System.Windows.Forms.Panel panelHost;
      private System.Windows.Forms.PictureBox pictureBoxIcon;
      private System.Windows.Forms.Label labelAutoSize;

      private System.Drawing.Image _image = System.Drawing.SystemIcons.Warning.ToBitmap();
      private bool _visibleInternal = true;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      public ErrorMessage()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         this.txtErrorMessage.Text = "";
         this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.pictureBoxIcon.Image = _image;
      }

      #region Public interface - properties and methods

      /// <summary>
      /// Get or set an image used to position error messages below a control.
      /// </summary>
      public System.Drawing.Image ErrorImage
      {
         get
         {
            return _image;
         }
         set
         {
            _image = value;
            this.pictureBoxIcon.Image = _image;
            this.Invalidate(true);
         }
      }

      /// <summary>
      /// Set an error message and control to position the message below.
      /// </summary>
      /// <param name="control">The control to position the message below.</param>
      /// <param name="errorMessage">The text of the error message.</param>
      public void SetError(System.Windows.Forms.Control control, string errorMessage)
      {
         this._control = control;
         control.Focus();
         this.SetError(errorMessage);
      }

      /// <summary>
      /// Set an error message alone(without a control to position the message below).
      /// </summary>
      /// <param name="errorMessage">The text of the error message, or empty to remove any error message.</param>
      public void SetError(string errorMessage)
      {
         // Suspend layout of the parent form to prevent flashing.
         this.Parent.SuspendLayout();
         this.SuspendLayout();
         this.txtErrorMessage.Text = errorMessage;
         if (this.txtErrorMessage.Text.Length == 0)
         {
            // Revert to clear error.
            this.ClearError();

         }
         else
         {

            this.labelAutoSize.Text = errorMessage;
            this.txtErrorMessage.Height = this.labelAutoSize.Height;
            System.Diagnostics.Debug.Assert(this.txtErrorMessage.Width >= this.labelAutoSize.Width
               , "txtErrorMessage.Width !!=!! labelAutoSize.Width");

            int newHeight = System.Convert.ToInt32(this.txtErrorMessage.Height) +
               this.txtErrorMessage.Margin.Vertical +
               this.panelHost.Padding.Vertical + this.Padding.Vertical;
            if (newHeight > this.MaximumSize.Height)
            {
               newHeight = this.MaximumSize.Height;
            }
            if (this._visibleInternal)
               this.Parent.Height = this.Parent.Height + newHeight - this.Height;
            else
               this.Parent.Height = this.Parent.Height + newHeight;

            this._visibleInternal = true;
            this.Visible = true;
         }
         this.ResumeLayout();
         this.Parent.ResumeLayout();
      }

      /// <summary>
      /// Clear the currently displayed error message.
      /// </summary>
      public void ClearError()
      {
         this.txtErrorMessage.Text = "";
         if (_visibleInternal)
         {
            this.Parent.Height = this.Parent.Height - this.Height;
            this._visibleInternal = false;
            this.Visible = false;
         }
      }

      /// <summary>
      /// Clear the currently displayed error message, if it is positioned below
      /// the specified control.
      /// </summary>
      /// <param name="control">The control relating to the currently 
      /// displayed error message.</param>
      public void ClearError(System.Windows.Forms.Control control)
      {
         if (control.Equals(_control)) ClearError();
      }
      #endregion

      #region Private methods

      private void txtErrorMessage_Resize(object sender, System.EventArgs e)
      {
         this.labelAutoSize.MaximumSize = new System.Drawing.Size(this.txtErrorMessage.Width, 0);
      }
      #endregion

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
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
         this.txtErrorMessage = new System.Windows.Forms.TextBox();
         this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
         this.panelHost = new System.Windows.Forms.Panel();
         this.labelAutoSize = new System.Windows.Forms.Label();
         this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
         this.panelHost.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
         this.SuspendLayout();
         // 
         // txtErrorMessage
         // 
         this.txtErrorMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.txtErrorMessage.BackColor = System.Drawing.SystemColors.Info;
         this.txtErrorMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.txtErrorMessage.Location = new System.Drawing.Point(6, 6);
         this.txtErrorMessage.Margin = new System.Windows.Forms.Padding(4);
         this.txtErrorMessage.Multiline = true;
         this.txtErrorMessage.Name = "txtErrorMessage";
         this.txtErrorMessage.ReadOnly = true;
         this.txtErrorMessage.Size = new System.Drawing.Size(422, 16);
         this.txtErrorMessage.TabIndex = 0;
         this.txtErrorMessage.Text = "Error message";
         this.txtErrorMessage.Resize += new System.EventHandler(this.txtErrorMessage_Resize);
         // 
         // pictureBoxWarning
         // 
         this.pictureBoxWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
         this.pictureBoxWarning.Location = new System.Drawing.Point(0, 0);
         this.pictureBoxWarning.Name = "pictureBoxWarning";
         this.pictureBoxWarning.Size = new System.Drawing.Size(33, 32);
         this.pictureBoxWarning.TabIndex = 0;
         this.pictureBoxWarning.TabStop = false;
         // 
         // panelHost
         // 
         this.panelHost.AutoScroll = true;
         this.panelHost.BackColor = System.Drawing.SystemColors.Info;
         this.panelHost.Controls.Add(this.txtErrorMessage);
         this.panelHost.Controls.Add(this.labelAutoSize);
         this.panelHost.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panelHost.Location = new System.Drawing.Point(28, 0);
         this.panelHost.Name = "panelHost";
         this.panelHost.Padding = new System.Windows.Forms.Padding(32, 8, 0, 8);
         this.panelHost.Size = new System.Drawing.Size(447, 32);
         this.panelHost.TabIndex = 1;
         // 
         // labelAutoSize
         // 
         this.labelAutoSize.AutoSize = true;
         this.labelAutoSize.Location = new System.Drawing.Point(6, 6);
         this.labelAutoSize.Margin = new System.Windows.Forms.Padding(4);
         this.labelAutoSize.Name = "labelAutoSize";
         this.labelAutoSize.Size = new System.Drawing.Size(71, 13);
         this.labelAutoSize.TabIndex = 1;
         this.labelAutoSize.Text = "labelAutoSize";
         this.labelAutoSize.Visible = false;
         // 
         // pictureBoxIcon
         // 
         this.pictureBoxIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
         this.pictureBoxIcon.Location = new System.Drawing.Point(8, 4);
         this.pictureBoxIcon.Margin = new System.Windows.Forms.Padding(0);
         this.pictureBoxIcon.Name = "pictureBoxIcon";
         this.pictureBoxIcon.Size = new System.Drawing.Size(18, 18);
         this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBoxIcon.TabIndex = 2;
         this.pictureBoxIcon.TabStop = false;
         // 
         // ErrorMessage
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.SystemColors.Info;
         this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.Controls.Add(this.pictureBoxIcon);
         this.Controls.Add(this.panelHost);
         this.MaximumSize = new System.Drawing.Size(2048, 64);
         this.MinimumSize = new System.Drawing.Size(300, 34);
         this.Name = "ErrorMessage";
         this.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
         this.Size = new System.Drawing.Size(475, 32);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
         this.panelHost.ResumeLayout(false);
         this.panelHost.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
