using System;

namespace Elmelio.Dts.Design.Controls
{
   [System.ComponentModel.DisplayName("Form Footer Bar")]
   [System.ComponentModel.LicenseProvider(typeof(Elmelio.Dts.Component.LibraryLicenseProvider))]
   public class FormFooterBar : System.Windows.Forms.UserControl
   {
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.Button buttonOK;
      private System.Windows.Forms.Button buttonRefresh;
      private ErrorMessage errorMsg;
      private Line3D line3D1;
      private AboutButton buttonAbout;
      private System.Windows.Forms.Button buttonErrors;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="FormFooterBar"/> class.
      /// </summary>
      public FormFooterBar()
      {
         // This will fail if the user isn't allowed to 'run' this particular component.
         System.ComponentModel.LicenseManager.Validate(typeof(FormFooterBar), this);
         InitializeComponent();
         _refreshButtonLocation = this.buttonRefresh.Location;
         _errorsButtonLocation = this.buttonErrors.Location;
      }

      // The designer's positions, so each layout pass moves the buttons from where they started.
      private System.Drawing.Point _refreshButtonLocation;
      private System.Drawing.Point _errorsButtonLocation;
      #endregion

      #region Properties

      public AboutButton AboutButton
      {
         get
         {
            return this.buttonAbout;
         }
         set
         {
            this.buttonAbout = value;
         }
      }

      public System.Windows.Forms.Button OKButton
      {
         get
         {
            return this.buttonOK;
         }
         set
         {
            this.buttonOK = value;
         }
      }

      public System.Windows.Forms.Button CancelButton
      {
         get
         {
            return this.buttonCancel;
         }
         set
         {
            this.buttonCancel = value;
         }
      }

      public System.Windows.Forms.Button RefreshButton
      {
         get
         {
            return this.buttonRefresh;
         }
         set
         {
            this.buttonRefresh = value;
         }
      }

      public Elmelio.Dts.Design.Controls.ErrorMessage ErrorMessage
      {
         get
         {
            return this.errorMsg;
         }
         set
         {
            this.errorMsg = value;
         }
      }

      private bool _aboutButtonVisible = true;
      public bool AboutButtonVisible
      {
         get
         {
            return this._aboutButtonVisible;
         }
         set
         {
            this._aboutButtonVisible = value;
            this.buttonAbout.Visible = value;
            this.InvalidateButtons();
         }
      }

      private bool _cancelButtonVisible = true;
      public bool CancelButtonVisible
      {
         get
         {
            return this._cancelButtonVisible;
         }
         set
         {
            this._cancelButtonVisible = value;
            this.buttonCancel.Visible = value;
            this.InvalidateButtons();
         }
      }

      private bool _okButtonVisible = true;
      public bool OKButtonVisible
      {
         get
         {
            return this._okButtonVisible;
         }
         set
         {
            this._okButtonVisible = value;
            this.buttonOK.Visible = value;
            this.InvalidateButtons();
         }
      }

      private bool _refreshButtonVisible = false;
      public bool RefreshButtonVisible
      {
         get
         {
            return this._refreshButtonVisible;
         }
         set
         {
            this._refreshButtonVisible = value;
            this.buttonRefresh.Visible = value;
            this.InvalidateButtons();
         }
      }

      private bool _errorsButtonVisible = false;
      public bool ErrorsButtonVisible
      {
         get
         {
            return this._errorsButtonVisible;
         }
         set
         {
            this._errorsButtonVisible = value;
            this.buttonErrors.Visible = value;
            this.InvalidateButtons();
         }
      }

      private Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100 _componentMetaData = null;
      [CLSCompliant(false)]
      public Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100 ComponentMetaData
      {
         get
         {
            return _componentMetaData;
         }
         set
         {
            this._componentMetaData = value;
         }
      }

      #endregion

      #region Public Events
      private void cmdOK_Click(object sender, EventArgs e)
      {
	      OnOKButtonClick( e );
      }

      private void cmdCancel_Click(object sender, EventArgs e)
      {
	      OnCancelButtonClick( e );
      }

      private void cmdRefresh_Click(object sender, EventArgs e)
      {
	      OnRefreshButtonClick( e );
      }

      private void buttonErrors_Click(object sender, EventArgs e)
      {
         if (_componentMetaData == null)
         {
            System.Windows.Forms.MessageBox.Show(this
               , Elmelio.Dts.Properties.Resources.ErrorRowDispositionsNullComponentMetaData
               , "Configure Error Dispositions"
               , System.Windows.Forms.MessageBoxButtons.OK
               , System.Windows.Forms.MessageBoxIcon.Error);
            return;
         }
         else
         {

            ErrorRowDispositionsEditor editor = new ErrorRowDispositionsEditor();
            editor.Initialize(this._componentMetaData);
            editor.ShowDialog(this);
            editor.Dispose();
         }
      }
      #endregion

      #region Events

      public event EventHandler OKButtonClick;
      public event EventHandler CancelButtonClick;
      public event EventHandler RefreshButtonClick;

      protected void OnOKButtonClick(EventArgs e)
      {
	      if ( OKButtonClick != null ) OKButtonClick( this, e );
      }
      protected void OnCancelButtonClick(EventArgs e)
      {
	      if ( CancelButtonClick != null ) CancelButtonClick( this, e );
      }
      protected void OnRefreshButtonClick(EventArgs e)
      {
	      if ( RefreshButtonClick != null ) RefreshButtonClick( this, e );
      }
      #endregion

      private void FormFooterBar_Load(object sender, System.EventArgs e)
      {
         this.InvalidateButtons();
         if (this.ParentForm != null)
         {
            this.ParentForm.AcceptButton = this.buttonOK;
            this.ParentForm.CancelButton = this.buttonCancel;
         }
      }

      private void InvalidateButtons()
      {
         this.SuspendLayout();
         this.buttonAbout.Visible = this._aboutButtonVisible;
         this.buttonCancel.Visible = this._cancelButtonVisible;
         this.buttonOK.Visible = this._okButtonVisible;
         this.buttonRefresh.Visible = this._refreshButtonVisible;

         if (_componentMetaData == null)
            this.buttonErrors.Visible = false;
         else
            this.buttonErrors.Visible = this._errorsButtonVisible;

         this.buttonRefresh.Location = _refreshButtonLocation;
         this.buttonErrors.Location = _errorsButtonLocation;
         if (!this.buttonAbout.Visible)
         {
            if (this.buttonRefresh.Visible)
            {
               if (this.buttonErrors.Visible)
                  this.buttonErrors.Location = this.buttonRefresh.Location;
               this.buttonRefresh.Location = this.buttonAbout.Location;
            }
            else if (this.buttonErrors.Visible)
               this.buttonErrors.Location = this.buttonAbout.Location;
         }
         else if (!this.buttonRefresh.Visible)
         {
            this.buttonErrors.Location = this.buttonRefresh.Location;
         }
         this.ResumeLayout();
         this.Invalidate();
      }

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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFooterBar));
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonRefresh = new System.Windows.Forms.Button();
         this.errorMsg = new ErrorMessage();
         this.line3D1 = new Line3D();
         this.buttonAbout = new AboutButton();
         this.buttonErrors = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // buttonCancel
         // 
         this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Location = new System.Drawing.Point(473, 53);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(76, 25);
         this.buttonCancel.TabIndex = 37;
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.Click += new System.EventHandler(this.cmdCancel_Click);
         // 
         // buttonOK
         // 
         this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonOK.Location = new System.Drawing.Point(389, 53);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(78, 25);
         this.buttonOK.TabIndex = 36;
         this.buttonOK.Text = "OK";
         this.buttonOK.Click += new System.EventHandler(this.cmdOK_Click);
         // 
         // buttonRefresh
         // 
         this.buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonRefresh.Location = new System.Drawing.Point(94, 53);
         this.buttonRefresh.Name = "buttonRefresh";
         this.buttonRefresh.Size = new System.Drawing.Size(78, 25);
         this.buttonRefresh.TabIndex = 39;
         this.buttonRefresh.Text = "Refresh";
         this.buttonRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
         // 
         // errorMsg
         // 
         this.errorMsg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.errorMsg.BackColor = System.Drawing.SystemColors.Info;
         this.errorMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.errorMsg.ErrorImage = ((System.Drawing.Image)(resources.GetObject("errorMsg.ErrorImage")));
         this.errorMsg.Location = new System.Drawing.Point(12, 8);
         this.errorMsg.MaximumSize = new System.Drawing.Size(2048, 64);
         this.errorMsg.MinimumSize = new System.Drawing.Size(300, 32);
         this.errorMsg.Name = "errorMsg";
         this.errorMsg.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
         this.errorMsg.Size = new System.Drawing.Size(537, 32);
         this.errorMsg.TabIndex = 40;
         // 
         // line3D1
         // 
         this.line3D1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.line3D1.BackColor = System.Drawing.SystemColors.ControlLightLight;
         this.line3D1.Location = new System.Drawing.Point(12, 1);
         this.line3D1.MaximumSize = new System.Drawing.Size(12400, 2);
         this.line3D1.MinimumSize = new System.Drawing.Size(4, 2);
         this.line3D1.Name = "line3D1";
         this.line3D1.Size = new System.Drawing.Size(537, 2);
         this.line3D1.TabIndex = 39;
         // 
         // buttonAbout
         // 
         this.buttonAbout.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         this.buttonAbout.Assembly = null;
         this.buttonAbout.AssemblyFullName = "";
         this.buttonAbout.Copyright = "";
         this.buttonAbout.Description = "";
         this.buttonAbout.DialogIcon = null;
         this.buttonAbout.DialogIconResource = "";
         this.buttonAbout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonAbout.LinkUrl = null;
         this.buttonAbout.Location = new System.Drawing.Point(12, 53);
         this.buttonAbout.Name = "buttonAbout";
         this.buttonAbout.Product = "";
         this.buttonAbout.ShowOnlineInformation = true;
         this.buttonAbout.Size = new System.Drawing.Size(76, 25);
         this.buttonAbout.TabIndex = 38;
         this.buttonAbout.Text = "&About";
         this.buttonAbout.Version = "";
         // 
         // buttonErrors
         // 
         this.buttonErrors.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
         this.buttonErrors.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonErrors.Location = new System.Drawing.Point(178, 53);
         this.buttonErrors.Name = "buttonErrors";
         this.buttonErrors.Size = new System.Drawing.Size(78, 25);
         this.buttonErrors.TabIndex = 41;
         this.buttonErrors.Text = "Errors";
         this.buttonErrors.Click += new System.EventHandler(this.buttonErrors_Click);
         // 
         // FormFooterBar
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.SystemColors.Control;
         this.Controls.Add(this.buttonErrors);
         this.Controls.Add(this.buttonRefresh);
         this.Controls.Add(this.errorMsg);
         this.Controls.Add(this.line3D1);
         this.Controls.Add(this.buttonAbout);
         this.Controls.Add(this.buttonCancel);
         this.Controls.Add(this.buttonOK);
         this.Name = "FormFooterBar";
         this.Size = new System.Drawing.Size(563, 92);
         this.Load += new System.EventHandler(this.FormFooterBar_Load);
         this.ResumeLayout(false);
      }

      #endregion
   }
}
