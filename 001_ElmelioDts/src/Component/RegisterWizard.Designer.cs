namespace Elmelio.Dts.Component
{
    partial class RegisterWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterWizard));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.wizardCtrl = new Elmelio.Dts.Design.Controls.Wizard();
            this.wizardPageWelcome = new Elmelio.Dts.Design.Controls.WizardPage();
            this.imageControlWelcomeLabel = new Elmelio.Dts.Design.Controls.ImageControl();
            this.labelWelcomeError = new System.Windows.Forms.Label();
            this.labelWelcomeDesc = new System.Windows.Forms.Label();
            this.pictureBoxWelcome = new System.Windows.Forms.PictureBox();
            this.wizardPageActivationType = new Elmelio.Dts.Design.Controls.WizardPage();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.imageControl3 = new Elmelio.Dts.Design.Controls.ImageControl();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.labelActivateDesc = new System.Windows.Forms.Label();
            this.imageControlActivate = new Elmelio.Dts.Design.Controls.ImageControl();
            this.imageControlHaveLicense = new Elmelio.Dts.Design.Controls.ImageControl();
            this.labelHaveLicense = new System.Windows.Forms.Label();
            this.radioButtonHaveLicense = new System.Windows.Forms.RadioButton();
            this.radioButtonActivate = new System.Windows.Forms.RadioButton();
            this.radioButtonTrial = new System.Windows.Forms.RadioButton();
            this.wizardPageDetails = new Elmelio.Dts.Design.Controls.WizardPage();
            this.imageControlSerialNumber = new Elmelio.Dts.Design.Controls.ImageControl();
            this.imageControlOrganisation = new Elmelio.Dts.Design.Controls.ImageControl();
            this.labelEmailDesc = new System.Windows.Forms.Label();
            this.imageControlEmail = new Elmelio.Dts.Design.Controls.ImageControl();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.labelSerialNumberDesc = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.labelOrganisationDesc = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.textBoxOrganisation = new System.Windows.Forms.TextBox();
            this.labelOrganisation = new System.Windows.Forms.Label();
            this.wizardPageActivationMethod = new Elmelio.Dts.Design.Controls.WizardPage();
            this.imageControl2 = new Elmelio.Dts.Design.Controls.ImageControl();
            this.imageControl1 = new Elmelio.Dts.Design.Controls.ImageControl();
            this.btnProxy = new System.Windows.Forms.Button();
            this.labelOffline = new System.Windows.Forms.Label();
            this.labelOnline = new System.Windows.Forms.Label();
            this.radioButtonOffline = new System.Windows.Forms.RadioButton();
            this.radioButtonOnline = new System.Windows.Forms.RadioButton();
            this.wizardPageOnlineProgress = new Elmelio.Dts.Design.Controls.WizardPage();
            this.labelActivationProgressDesc = new System.Windows.Forms.Label();
            this.progressLongTask = new System.Windows.Forms.ProgressBar();
            this.wizardPageOfflineRequest = new Elmelio.Dts.Design.Controls.WizardPage();
            this.buttonCopyRequest = new System.Windows.Forms.Button();
            this.linkLabelOfflineRequestDesc = new System.Windows.Forms.LinkLabel();
            this.buttonSaveRequest = new System.Windows.Forms.Button();
            this.textBoxRequest = new System.Windows.Forms.TextBox();
            this.wizardPageOfflineResponse = new Elmelio.Dts.Design.Controls.WizardPage();
            this.buttonPasteResponse = new System.Windows.Forms.Button();
            this.linkLabelOfflineResponseDesc = new System.Windows.Forms.LinkLabel();
            this.buttonOpenResponse = new System.Windows.Forms.Button();
            this.textBoxActivationResponse = new System.Windows.Forms.TextBox();
            this.wizardPageComplete = new Elmelio.Dts.Design.Controls.WizardPage();
            this.richPanelComplete = new Elmelio.Dts.Design.Controls.RichPanel();
            this.textBoxCompleteMessage = new System.Windows.Forms.TextBox();
            this.imageControlCompleteMessage = new Elmelio.Dts.Design.Controls.ImageControl();
            this.pictureBoxComplete = new System.Windows.Forms.PictureBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizardCtrl.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).BeginInit();
            this.wizardPageActivationType.SuspendLayout();
            this.wizardPageDetails.SuspendLayout();
            this.wizardPageActivationMethod.SuspendLayout();
            this.wizardPageOnlineProgress.SuspendLayout();
            this.wizardPageOfflineRequest.SuspendLayout();
            this.wizardPageOfflineResponse.SuspendLayout();
            this.wizardPageComplete.SuspendLayout();
            this.richPanelComplete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Black;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "response";
            this.openFileDialog.Filter = "Response Text Files|*.txt|All Files|*.*";
            this.openFileDialog.Title = "Open Response File";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "request";
            this.saveFileDialog.Filter = "Request Text File|*.txt|All Files|*.*";
            this.saveFileDialog.Title = "Save Request File";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // wizardCtrl
            // 
            this.wizardCtrl.Controls.Add(this.wizardPageActivationMethod);
            this.wizardCtrl.Controls.Add(this.wizardPageDetails);
            this.wizardCtrl.Controls.Add(this.wizardPageActivationType);
            this.wizardCtrl.Controls.Add(this.wizardPageWelcome);
            this.wizardCtrl.Controls.Add(this.wizardPageComplete);
            this.wizardCtrl.Controls.Add(this.wizardPageOfflineResponse);
            this.wizardCtrl.Controls.Add(this.wizardPageOfflineRequest);
            this.wizardCtrl.Controls.Add(this.wizardPageOnlineProgress);
            this.wizardCtrl.Location = new System.Drawing.Point(0, 0);
            this.wizardCtrl.Name = "wizardCtrl";
            this.wizardCtrl.Pages.AddRange(new Elmelio.Dts.Design.Controls.WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPageActivationType,
            this.wizardPageDetails,
            this.wizardPageActivationMethod,
            this.wizardPageOnlineProgress,
            this.wizardPageOfflineRequest,
            this.wizardPageOfflineResponse,
            this.wizardPageComplete});
            this.wizardCtrl.Size = new System.Drawing.Size(568, 417);
            this.wizardCtrl.TabIndex = 0;
            this.wizardCtrl.WelcomeImage = global::Elmelio.Dts.Properties.Resources.WizardWelcome;
            this.wizardCtrl.Finish += new System.EventHandler(this.wizardCtrl_Finish);
            this.wizardCtrl.Load += new System.EventHandler(this.wizardCtrl_Load);
            this.wizardCtrl.AfterSwitchPages += new Elmelio.Dts.Design.Controls.Wizard.AfterSwitchPagesEventHandler(this.wizardCtrl_AfterSwitchPages);
            this.wizardCtrl.BeforeSwitchPages += new Elmelio.Dts.Design.Controls.Wizard.BeforeSwitchPagesEventHandler(this.wizardCtrl_BeforeSwitchPages);
            this.wizardCtrl.Cancel += new System.ComponentModel.CancelEventHandler(this.wizardCtrl_Cancel);
            // 
            // wizardPageWelcome
            // 
            this.wizardPageWelcome.BackgroundImage = global::Elmelio.Dts.Properties.Resources.AboutBackground;
            this.wizardPageWelcome.Controls.Add(this.imageControlWelcomeLabel);
            this.wizardPageWelcome.Controls.Add(this.labelWelcomeError);
            this.wizardPageWelcome.Controls.Add(this.labelWelcomeDesc);
            this.wizardPageWelcome.Controls.Add(this.pictureBoxWelcome);
            this.wizardPageWelcome.Description = "Elmelio products require activation before use.";
            this.wizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.Size = new System.Drawing.Size(568, 369);
            this.wizardPageWelcome.Style = Elmelio.Dts.Design.Controls.WizardPageStyle.Welcome;
            this.wizardPageWelcome.TabIndex = 16;
            this.wizardPageWelcome.Title = "Product Activation";
            // 
            // imageControlWelcomeLabel
            // 
            this.imageControlWelcomeLabel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.imageControlWelcomeLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlWelcomeLabel.BackgroundImage")));
            this.imageControlWelcomeLabel.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlWelcomeLabel.Location = new System.Drawing.Point(196, 139);
            this.imageControlWelcomeLabel.Name = "imageControlWelcomeLabel";
            this.imageControlWelcomeLabel.Size = new System.Drawing.Size(16, 16);
            this.imageControlWelcomeLabel.TabIndex = 6;
            // 
            // labelWelcomeError
            // 
            this.labelWelcomeError.AutoSize = true;
            this.labelWelcomeError.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelWelcomeError.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelWelcomeError.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelWelcomeError.Location = new System.Drawing.Point(191, 133);
            this.labelWelcomeError.MaximumSize = new System.Drawing.Size(342, 222);
            this.labelWelcomeError.MinimumSize = new System.Drawing.Size(342, 37);
            this.labelWelcomeError.Name = "labelWelcomeError";
            this.labelWelcomeError.Padding = new System.Windows.Forms.Padding(24, 6, 4, 8);
            this.labelWelcomeError.Size = new System.Drawing.Size(342, 37);
            this.labelWelcomeError.TabIndex = 2;
            this.labelWelcomeError.Text = "Welcome Error Label";
            // 
            // labelWelcomeDesc
            // 
            this.labelWelcomeDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelWelcomeDesc.Location = new System.Drawing.Point(191, 81);
            this.labelWelcomeDesc.Name = "labelWelcomeDesc";
            this.labelWelcomeDesc.Size = new System.Drawing.Size(342, 37);
            this.labelWelcomeDesc.TabIndex = 1;
            this.labelWelcomeDesc.Text = "Welcome Label Desc";
            this.labelWelcomeDesc.Visible = false;
            // 
            // pictureBoxWelcome
            // 
            this.pictureBoxWelcome.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWelcome.Location = new System.Drawing.Point(64, 219);
            this.pictureBoxWelcome.Name = "pictureBoxWelcome";
            this.pictureBoxWelcome.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxWelcome.TabIndex = 0;
            this.pictureBoxWelcome.TabStop = false;
            // 
            // wizardPageActivationType
            // 
            this.wizardPageActivationType.Controls.Add(this.linkLabel3);
            this.wizardPageActivationType.Controls.Add(this.imageControl3);
            this.wizardPageActivationType.Controls.Add(this.linkLabel2);
            this.wizardPageActivationType.Controls.Add(this.labelActivateDesc);
            this.wizardPageActivationType.Controls.Add(this.imageControlActivate);
            this.wizardPageActivationType.Controls.Add(this.imageControlHaveLicense);
            this.wizardPageActivationType.Controls.Add(this.labelHaveLicense);
            this.wizardPageActivationType.Controls.Add(this.radioButtonHaveLicense);
            this.wizardPageActivationType.Controls.Add(this.radioButtonActivate);
            this.wizardPageActivationType.Controls.Add(this.radioButtonTrial);
            this.wizardPageActivationType.Description = "Please select the type of activation.";
            this.wizardPageActivationType.Location = new System.Drawing.Point(0, 0);
            this.wizardPageActivationType.Name = "wizardPageActivationType";
            this.wizardPageActivationType.Size = new System.Drawing.Size(568, 369);
            this.wizardPageActivationType.TabIndex = 17;
            this.wizardPageActivationType.Title = "Select Activation Type";
            // 
            // linkLabel3
            // 
            this.linkLabel3.LinkArea = new System.Windows.Forms.LinkArea(47, 34);
            this.linkLabel3.Location = new System.Drawing.Point(97, 282);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(459, 16);
            this.linkLabel3.TabIndex = 10;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "To request a trial activation key please visit http://www.shop.example/trial.aspx";
            this.linkLabel3.UseCompatibleTextRendering = true;
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HyperLinkClicked);
            // 
            // imageControl3
            // 
            this.imageControl3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControl3.BackgroundImage")));
            this.imageControl3.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControl3.Location = new System.Drawing.Point(77, 262);
            this.imageControl3.Name = "imageControl3";
            this.imageControl3.Size = new System.Drawing.Size(16, 16);
            this.imageControl3.TabIndex = 9;
            // 
            // linkLabel2
            // 
            this.linkLabel2.LinkArea = new System.Windows.Forms.LinkArea(41, 37);
            this.linkLabel2.Location = new System.Drawing.Point(97, 262);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(459, 16);
            this.linkLabel2.TabIndex = 8;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "To purchase a serial number please visit http://www.shop.example/purchase.aspx";
            this.linkLabel2.UseCompatibleTextRendering = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HyperLinkClicked);
            // 
            // labelActivateDesc
            // 
            this.labelActivateDesc.Location = new System.Drawing.Point(119, 118);
            this.labelActivateDesc.Name = "labelActivateDesc";
            this.labelActivateDesc.Size = new System.Drawing.Size(374, 30);
            this.labelActivateDesc.TabIndex = 7;
            this.labelActivateDesc.Text = "Use this option to activate the product. You can choose between online or offline" +
    " activation in the following screens.";
            // 
            // imageControlActivate
            // 
            this.imageControlActivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlActivate.BackgroundImage")));
            this.imageControlActivate.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlActivate.Location = new System.Drawing.Point(97, 118);
            this.imageControlActivate.Name = "imageControlActivate";
            this.imageControlActivate.Size = new System.Drawing.Size(16, 16);
            this.imageControlActivate.TabIndex = 6;
            // 
            // imageControlHaveLicense
            // 
            this.imageControlHaveLicense.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlHaveLicense.BackgroundImage")));
            this.imageControlHaveLicense.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlHaveLicense.Location = new System.Drawing.Point(97, 185);
            this.imageControlHaveLicense.Name = "imageControlHaveLicense";
            this.imageControlHaveLicense.Size = new System.Drawing.Size(16, 16);
            this.imageControlHaveLicense.TabIndex = 5;
            // 
            // labelHaveLicense
            // 
            this.labelHaveLicense.Location = new System.Drawing.Point(119, 185);
            this.labelHaveLicense.Name = "labelHaveLicense";
            this.labelHaveLicense.Size = new System.Drawing.Size(374, 40);
            this.labelHaveLicense.TabIndex = 3;
            this.labelHaveLicense.Text = "Use this option for trial licenses, or to complete offline activation for a full l" +
    "icense.";
            // 
            // radioButtonHaveLicense
            // 
            this.radioButtonHaveLicense.AutoSize = true;
            this.radioButtonHaveLicense.Location = new System.Drawing.Point(77, 162);
            this.radioButtonHaveLicense.Name = "radioButtonHaveLicense";
            this.radioButtonHaveLicense.Size = new System.Drawing.Size(236, 17);
            this.radioButtonHaveLicense.TabIndex = 2;
            this.radioButtonHaveLicense.Text = "I have an activation key and wish to install it.";
            this.radioButtonHaveLicense.UseVisualStyleBackColor = true;
            // 
            // radioButtonActivate
            // 
            this.radioButtonActivate.AutoSize = true;
            this.radioButtonActivate.Checked = true;
            this.radioButtonActivate.Location = new System.Drawing.Point(77, 95);
            this.radioButtonActivate.Name = "radioButtonActivate";
            this.radioButtonActivate.Size = new System.Drawing.Size(361, 17);
            this.radioButtonActivate.TabIndex = 1;
            this.radioButtonActivate.TabStop = true;
            this.radioButtonActivate.Text = "I have purchased a serial number and wish to fully activate the product.";
            this.radioButtonActivate.UseVisualStyleBackColor = true;
            // 
            // radioButtonTrial
            // 
            this.radioButtonTrial.AutoSize = true;
            this.radioButtonTrial.Enabled = false;
            this.radioButtonTrial.Location = new System.Drawing.Point(77, 337);
            this.radioButtonTrial.Name = "radioButtonTrial";
            this.radioButtonTrial.Size = new System.Drawing.Size(317, 17);
            this.radioButtonTrial.TabIndex = 0;
            this.radioButtonTrial.Text = "I wish to request a trial activation before I make any purchase.";
            this.radioButtonTrial.UseVisualStyleBackColor = true;
            this.radioButtonTrial.Visible = false;
            // 
            // wizardPageDetails
            // 
            this.wizardPageDetails.Controls.Add(this.imageControlSerialNumber);
            this.wizardPageDetails.Controls.Add(this.imageControlOrganisation);
            this.wizardPageDetails.Controls.Add(this.labelEmailDesc);
            this.wizardPageDetails.Controls.Add(this.imageControlEmail);
            this.wizardPageDetails.Controls.Add(this.linkLabel1);
            this.wizardPageDetails.Controls.Add(this.labelSerialNumberDesc);
            this.wizardPageDetails.Controls.Add(this.textBoxEmail);
            this.wizardPageDetails.Controls.Add(this.labelEmail);
            this.wizardPageDetails.Controls.Add(this.labelOrganisationDesc);
            this.wizardPageDetails.Controls.Add(this.label2);
            this.wizardPageDetails.Controls.Add(this.textBoxSerialNumber);
            this.wizardPageDetails.Controls.Add(this.textBoxOrganisation);
            this.wizardPageDetails.Controls.Add(this.labelOrganisation);
            this.wizardPageDetails.Description = "Please enter the details below as required for activation.";
            this.wizardPageDetails.Location = new System.Drawing.Point(0, 0);
            this.wizardPageDetails.Name = "wizardPageDetails";
            this.wizardPageDetails.Size = new System.Drawing.Size(568, 369);
            this.wizardPageDetails.TabIndex = 20;
            this.wizardPageDetails.Title = "Activation Details";
            // 
            // imageControlSerialNumber
            // 
            this.imageControlSerialNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlSerialNumber.BackgroundImage")));
            this.imageControlSerialNumber.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlSerialNumber.Location = new System.Drawing.Point(129, 240);
            this.imageControlSerialNumber.Name = "imageControlSerialNumber";
            this.imageControlSerialNumber.Size = new System.Drawing.Size(16, 16);
            this.imageControlSerialNumber.TabIndex = 12;
            // 
            // imageControlOrganisation
            // 
            this.imageControlOrganisation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlOrganisation.BackgroundImage")));
            this.imageControlOrganisation.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlOrganisation.Location = new System.Drawing.Point(129, 168);
            this.imageControlOrganisation.Name = "imageControlOrganisation";
            this.imageControlOrganisation.Size = new System.Drawing.Size(16, 16);
            this.imageControlOrganisation.TabIndex = 11;
            // 
            // labelEmailDesc
            // 
            this.labelEmailDesc.AutoSize = true;
            this.labelEmailDesc.Enabled = false;
            this.labelEmailDesc.Location = new System.Drawing.Point(151, 116);
            this.labelEmailDesc.Name = "labelEmailDesc";
            this.labelEmailDesc.Size = new System.Drawing.Size(106, 13);
            this.labelEmailDesc.TabIndex = 10;
            this.labelEmailDesc.Text = "Used for trial I guess.";
            this.labelEmailDesc.Visible = false;
            // 
            // imageControlEmail
            // 
            this.imageControlEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlEmail.BackgroundImage")));
            this.imageControlEmail.Enabled = false;
            this.imageControlEmail.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlEmail.Location = new System.Drawing.Point(129, 113);
            this.imageControlEmail.Name = "imageControlEmail";
            this.imageControlEmail.Size = new System.Drawing.Size(16, 16);
            this.imageControlEmail.TabIndex = 9;
            this.imageControlEmail.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Enabled = false;
            this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(68, 23);
            this.linkLabel1.Location = new System.Drawing.Point(40, 302);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(444, 45);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "XXXXTo purchase a serial number providing full activation, please visit http://ww" +
    "w.shop.example";
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HyperLinkClicked);
            // 
            // labelSerialNumberDesc
            // 
            this.labelSerialNumberDesc.Location = new System.Drawing.Point(151, 240);
            this.labelSerialNumberDesc.Name = "labelSerialNumberDesc";
            this.labelSerialNumberDesc.Size = new System.Drawing.Size(333, 38);
            this.labelSerialNumberDesc.TabIndex = 7;
            this.labelSerialNumberDesc.Text = "Please enter the serial number your recieved on completing your purchase.";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Enabled = false;
            this.textBoxEmail.Location = new System.Drawing.Point(129, 87);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(355, 20);
            this.textBoxEmail.TabIndex = 2;
            this.textBoxEmail.Visible = false;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Enabled = false;
            this.labelEmail.Location = new System.Drawing.Point(37, 90);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(35, 13);
            this.labelEmail.TabIndex = 1;
            this.labelEmail.Text = "&Email:";
            this.labelEmail.Visible = false;
            // 
            // labelOrganisationDesc
            // 
            this.labelOrganisationDesc.Location = new System.Drawing.Point(151, 168);
            this.labelOrganisationDesc.Name = "labelOrganisationDesc";
            this.labelOrganisationDesc.Size = new System.Drawing.Size(333, 29);
            this.labelOrganisationDesc.TabIndex = 4;
            this.labelOrganisationDesc.Text = "Please enter the company or organisation name as supplied when the serial number" +
    " was purchased.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 217);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "&Serial Number:";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(129, 214);
            this.textBoxSerialNumber.MaxLength = 19;
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(182, 20);
            this.textBoxSerialNumber.TabIndex = 6;
            this.textBoxSerialNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSerialNumber_KeyPress);
            this.textBoxSerialNumber.TextChanged += new System.EventHandler(this.textBoxSerialNumber_TextChanged);
            // 
            // textBoxOrganisation
            // 
            this.textBoxOrganisation.Location = new System.Drawing.Point(129, 142);
            this.textBoxOrganisation.Name = "textBoxOrganisation";
            this.textBoxOrganisation.Size = new System.Drawing.Size(355, 20);
            this.textBoxOrganisation.TabIndex = 4;
            this.textBoxOrganisation.TextChanged += new System.EventHandler(this.textBoxOrganisation_TextChanged);
            // 
            // labelOrganisation
            // 
            this.labelOrganisation.AutoSize = true;
            this.labelOrganisation.Location = new System.Drawing.Point(37, 145);
            this.labelOrganisation.Name = "labelOrganisation";
            this.labelOrganisation.Size = new System.Drawing.Size(69, 13);
            this.labelOrganisation.TabIndex = 3;
            this.labelOrganisation.Text = "&Organisation:";
            // 
            // wizardPageActivationMethod
            // 
            this.wizardPageActivationMethod.Controls.Add(this.imageControl2);
            this.wizardPageActivationMethod.Controls.Add(this.imageControl1);
            this.wizardPageActivationMethod.Controls.Add(this.btnProxy);
            this.wizardPageActivationMethod.Controls.Add(this.labelOffline);
            this.wizardPageActivationMethod.Controls.Add(this.labelOnline);
            this.wizardPageActivationMethod.Controls.Add(this.radioButtonOffline);
            this.wizardPageActivationMethod.Controls.Add(this.radioButtonOnline);
            this.wizardPageActivationMethod.Description = "Please select the method for activation.";
            this.wizardPageActivationMethod.Location = new System.Drawing.Point(0, 0);
            this.wizardPageActivationMethod.Name = "wizardPageActivationMethod";
            this.wizardPageActivationMethod.Size = new System.Drawing.Size(568, 369);
            this.wizardPageActivationMethod.TabIndex = 19;
            this.wizardPageActivationMethod.Title = "Activation Method";
            // 
            // imageControl2
            // 
            this.imageControl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControl2.BackgroundImage")));
            this.imageControl2.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControl2.Location = new System.Drawing.Point(97, 213);
            this.imageControl2.Name = "imageControl2";
            this.imageControl2.Size = new System.Drawing.Size(16, 16);
            this.imageControl2.TabIndex = 13;
            // 
            // imageControl1
            // 
            this.imageControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControl1.BackgroundImage")));
            this.imageControl1.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControl1.Location = new System.Drawing.Point(97, 118);
            this.imageControl1.Name = "imageControl1";
            this.imageControl1.Size = new System.Drawing.Size(16, 16);
            this.imageControl1.TabIndex = 16;
            // 
            // btnProxy
            // 
            this.btnProxy.BackColor = System.Drawing.SystemColors.Control;
            this.btnProxy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnProxy.Enabled = false;
            this.btnProxy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnProxy.ImageKey = "(none)";
            this.btnProxy.Location = new System.Drawing.Point(425, 92);
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.btnProxy.Size = new System.Drawing.Size(68, 23);
            this.btnProxy.TabIndex = 2;
            this.btnProxy.Text = "Proxy";
            this.btnProxy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnProxy.UseVisualStyleBackColor = false;
            this.btnProxy.Visible = false;
            this.btnProxy.Click += new System.EventHandler(this.btnProxy_Click);
            // 
            // labelOffline
            // 
            this.labelOffline.Location = new System.Drawing.Point(119, 213);
            this.labelOffline.Name = "labelOffline";
            this.labelOffline.Size = new System.Drawing.Size(374, 94);
            this.labelOffline.TabIndex = 3;
            this.labelOffline.Text = resources.GetString("labelOffline.Text");
            // 
            // labelOnline
            // 
            this.labelOnline.Location = new System.Drawing.Point(119, 118);
            this.labelOnline.Name = "labelOnline";
            this.labelOnline.Size = new System.Drawing.Size(374, 57);
            this.labelOnline.TabIndex = 2;
            this.labelOnline.Text = resources.GetString("labelOnline.Text");
            // 
            // radioButtonOffline
            // 
            this.radioButtonOffline.AutoSize = true;
            this.radioButtonOffline.Location = new System.Drawing.Point(77, 190);
            this.radioButtonOffline.Name = "radioButtonOffline";
            this.radioButtonOffline.Size = new System.Drawing.Size(271, 17);
            this.radioButtonOffline.TabIndex = 1;
            this.radioButtonOffline.TabStop = true;
            this.radioButtonOffline.Text = "I wish to activate through the &manual offline method.";
            this.radioButtonOffline.UseVisualStyleBackColor = true;
            // 
            // radioButtonOnline
            // 
            this.radioButtonOnline.AutoSize = true;
            this.radioButtonOnline.Checked = true;
            this.radioButtonOnline.Location = new System.Drawing.Point(77, 95);
            this.radioButtonOnline.Name = "radioButtonOnline";
            this.radioButtonOnline.Size = new System.Drawing.Size(195, 17);
            this.radioButtonOnline.TabIndex = 0;
            this.radioButtonOnline.TabStop = true;
            this.radioButtonOnline.Text = "I wish to activate &automatically now.";
            this.radioButtonOnline.UseVisualStyleBackColor = true;
            this.radioButtonOnline.CheckedChanged += new System.EventHandler(this.radioButtonOnline_CheckedChanged);
            // 
            // wizardPageOnlineProgress
            // 
            this.wizardPageOnlineProgress.Controls.Add(this.labelActivationProgressDesc);
            this.wizardPageOnlineProgress.Controls.Add(this.progressLongTask);
            this.wizardPageOnlineProgress.Location = new System.Drawing.Point(0, 0);
            this.wizardPageOnlineProgress.Name = "wizardPageOnlineProgress";
            this.wizardPageOnlineProgress.Size = new System.Drawing.Size(428, 208);
            this.wizardPageOnlineProgress.TabIndex = 21;
            this.wizardPageOnlineProgress.Title = "Automatic Activation";
            // 
            // labelActivationProgressDesc
            // 
            this.labelActivationProgressDesc.Location = new System.Drawing.Point(63, 207);
            this.labelActivationProgressDesc.Name = "labelActivationProgressDesc";
            this.labelActivationProgressDesc.Size = new System.Drawing.Size(439, 25);
            this.labelActivationProgressDesc.TabIndex = 2;
            this.labelActivationProgressDesc.Text = "Contacting licence server...";
            this.labelActivationProgressDesc.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressLongTask
            // 
            this.progressLongTask.Location = new System.Drawing.Point(66, 171);
            this.progressLongTask.Name = "progressLongTask";
            this.progressLongTask.Size = new System.Drawing.Size(436, 20);
            this.progressLongTask.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressLongTask.TabIndex = 1;
            // 
            // wizardPageOfflineRequest
            // 
            this.wizardPageOfflineRequest.Controls.Add(this.buttonCopyRequest);
            this.wizardPageOfflineRequest.Controls.Add(this.linkLabelOfflineRequestDesc);
            this.wizardPageOfflineRequest.Controls.Add(this.buttonSaveRequest);
            this.wizardPageOfflineRequest.Controls.Add(this.textBoxRequest);
            this.wizardPageOfflineRequest.Description = "Save or copy the activation request, to submit online.";
            this.wizardPageOfflineRequest.Location = new System.Drawing.Point(0, 0);
            this.wizardPageOfflineRequest.Name = "wizardPageOfflineRequest";
            this.wizardPageOfflineRequest.Size = new System.Drawing.Size(428, 208);
            this.wizardPageOfflineRequest.TabIndex = 22;
            this.wizardPageOfflineRequest.Title = "Activation Request";
            // 
            // buttonCopyRequest
            // 
            this.buttonCopyRequest.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCopyRequest.Image = global::Elmelio.Dts.Properties.Resources.Copy;
            this.buttonCopyRequest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCopyRequest.Location = new System.Drawing.Point(147, 296);
            this.buttonCopyRequest.Name = "buttonCopyRequest";
            this.buttonCopyRequest.Size = new System.Drawing.Size(64, 23);
            this.buttonCopyRequest.TabIndex = 5;
            this.buttonCopyRequest.Text = "&Copy";
            this.buttonCopyRequest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCopyRequest.UseVisualStyleBackColor = false;
            this.buttonCopyRequest.Click += new System.EventHandler(this.buttonCopyRequest_Click);
            // 
            // linkLabelOfflineRequestDesc
            // 
            this.linkLabelOfflineRequestDesc.LinkArea = new System.Windows.Forms.LinkArea(50, 36);
            this.linkLabelOfflineRequestDesc.Location = new System.Drawing.Point(13, 326);
            this.linkLabelOfflineRequestDesc.Name = "linkLabelOfflineRequestDesc";
            this.linkLabelOfflineRequestDesc.Size = new System.Drawing.Size(547, 47);
            this.linkLabelOfflineRequestDesc.TabIndex = 4;
            this.linkLabelOfflineRequestDesc.TabStop = true;
            this.linkLabelOfflineRequestDesc.Text = resources.GetString("linkLabelOfflineRequestDesc.Text");
            this.linkLabelOfflineRequestDesc.UseCompatibleTextRendering = true;
            this.linkLabelOfflineRequestDesc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HyperLinkClicked);
            // 
            // buttonSaveRequest
            // 
            this.buttonSaveRequest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSaveRequest.ImageIndex = 1;
            this.buttonSaveRequest.ImageList = this.imageList;
            this.buttonSaveRequest.Location = new System.Drawing.Point(12, 296);
            this.buttonSaveRequest.Name = "buttonSaveRequest";
            this.buttonSaveRequest.Size = new System.Drawing.Size(129, 23);
            this.buttonSaveRequest.TabIndex = 3;
            this.buttonSaveRequest.Text = "&Save Request File";
            this.buttonSaveRequest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSaveRequest.UseVisualStyleBackColor = true;
            this.buttonSaveRequest.Click += new System.EventHandler(this.buttonSaveRequest_Click);
            // 
            // textBoxRequest
            // 
            this.textBoxRequest.Location = new System.Drawing.Point(12, 78);
            this.textBoxRequest.Multiline = true;
            this.textBoxRequest.Name = "textBoxRequest";
            this.textBoxRequest.ReadOnly = true;
            this.textBoxRequest.Size = new System.Drawing.Size(547, 212);
            this.textBoxRequest.TabIndex = 2;
            this.textBoxRequest.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextKeyDown);
            // 
            // wizardPageOfflineResponse
            // 
            this.wizardPageOfflineResponse.Controls.Add(this.buttonPasteResponse);
            this.wizardPageOfflineResponse.Controls.Add(this.linkLabelOfflineResponseDesc);
            this.wizardPageOfflineResponse.Controls.Add(this.buttonOpenResponse);
            this.wizardPageOfflineResponse.Controls.Add(this.textBoxActivationResponse);
            this.wizardPageOfflineResponse.Description = "Submit your activation key. ";
            this.wizardPageOfflineResponse.Location = new System.Drawing.Point(0, 0);
            this.wizardPageOfflineResponse.Name = "wizardPageOfflineResponse";
            this.wizardPageOfflineResponse.Size = new System.Drawing.Size(428, 208);
            this.wizardPageOfflineResponse.TabIndex = 23;
            this.wizardPageOfflineResponse.Title = "Activation Response";
            // 
            // buttonPasteResponse
            // 
            this.buttonPasteResponse.Image = global::Elmelio.Dts.Properties.Resources.Paste;
            this.buttonPasteResponse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPasteResponse.Location = new System.Drawing.Point(147, 296);
            this.buttonPasteResponse.Name = "buttonPasteResponse";
            this.buttonPasteResponse.Size = new System.Drawing.Size(64, 23);
            this.buttonPasteResponse.TabIndex = 7;
            this.buttonPasteResponse.Text = "&Paste";
            this.buttonPasteResponse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPasteResponse.UseVisualStyleBackColor = true;
            this.buttonPasteResponse.Click += new System.EventHandler(this.buttonPasteResponse_Click);
            // 
            // linkLabelOfflineResponseDesc
            // 
            this.linkLabelOfflineResponseDesc.LinkArea = new System.Windows.Forms.LinkArea(139, 18);
            this.linkLabelOfflineResponseDesc.Location = new System.Drawing.Point(13, 326);
            this.linkLabelOfflineResponseDesc.Name = "linkLabelOfflineResponseDesc";
            this.linkLabelOfflineResponseDesc.Size = new System.Drawing.Size(546, 43);
            this.linkLabelOfflineResponseDesc.TabIndex = 2;
            this.linkLabelOfflineResponseDesc.TabStop = true;
            this.linkLabelOfflineResponseDesc.Text = "Enter your activation response here. This can be an activation key you received th" +
    "rough email or one you have activated online through the License Activation page" +
    ".";
            this.linkLabelOfflineResponseDesc.UseCompatibleTextRendering = true;
            this.linkLabelOfflineResponseDesc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HyperLinkClicked);
            // 
            // buttonOpenResponse
            // 
            this.buttonOpenResponse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOpenResponse.ImageIndex = 0;
            this.buttonOpenResponse.ImageList = this.imageList;
            this.buttonOpenResponse.Location = new System.Drawing.Point(12, 296);
            this.buttonOpenResponse.Name = "buttonOpenResponse";
            this.buttonOpenResponse.Size = new System.Drawing.Size(129, 23);
            this.buttonOpenResponse.TabIndex = 1;
            this.buttonOpenResponse.Text = "&Open Response File";
            this.buttonOpenResponse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOpenResponse.UseVisualStyleBackColor = true;
            this.buttonOpenResponse.Click += new System.EventHandler(this.buttonOpenResponse_Click);
            // 
            // textBoxActivationResponse
            // 
            this.textBoxActivationResponse.Location = new System.Drawing.Point(12, 78);
            this.textBoxActivationResponse.Multiline = true;
            this.textBoxActivationResponse.Name = "textBoxActivationResponse";
            this.textBoxActivationResponse.Size = new System.Drawing.Size(547, 212);
            this.textBoxActivationResponse.TabIndex = 0;
            this.textBoxActivationResponse.TextChanged += new System.EventHandler(this.textBoxActivationResponse_TextChanged);
            this.textBoxActivationResponse.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextKeyDown);
            // 
            // wizardPageComplete
            // 
            this.wizardPageComplete.Controls.Add(this.richPanelComplete);
            this.wizardPageComplete.Controls.Add(this.pictureBoxComplete);
            this.wizardPageComplete.Location = new System.Drawing.Point(0, 0);
            this.wizardPageComplete.Name = "wizardPageComplete";
            this.wizardPageComplete.Size = new System.Drawing.Size(568, 369);
            this.wizardPageComplete.Style = Elmelio.Dts.Design.Controls.WizardPageStyle.Finish;
            this.wizardPageComplete.TabIndex = 18;
            this.wizardPageComplete.Title = "Activation Complete";
            // 
            // richPanelComplete
            // 
            this.richPanelComplete.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.richPanelComplete.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.richPanelComplete.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richPanelComplete.BorderWidth = 1;
            this.richPanelComplete.Caption = false;
            this.richPanelComplete.CaptionBeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(225)))), ((int)(((byte)(155)))));
            this.richPanelComplete.CaptionEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(165)))), ((int)(((byte)(78)))));
            this.richPanelComplete.CaptionGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.richPanelComplete.CaptionHeight = 24;
            this.richPanelComplete.CaptionText = "Panel";
            this.richPanelComplete.CaptionTextAlignment = System.Drawing.StringAlignment.Near;
            this.richPanelComplete.CaptionTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.richPanelComplete.Controls.Add(this.textBoxCompleteMessage);
            this.richPanelComplete.Controls.Add(this.imageControlCompleteMessage);
            this.richPanelComplete.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.richPanelComplete.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.richPanelComplete.GradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.richPanelComplete.GradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.richPanelComplete.Location = new System.Drawing.Point(184, 62);
            this.richPanelComplete.Name = "richPanelComplete";
            this.richPanelComplete.PanelIcon = null;
            this.richPanelComplete.ShowBorder = true;
            this.richPanelComplete.ShowIcon = false;
            this.richPanelComplete.Size = new System.Drawing.Size(366, 286);
            this.richPanelComplete.Style = Elmelio.Dts.Design.Controls.PanelBorderStyle.Single;
            this.richPanelComplete.TabIndex = 8;
            this.richPanelComplete.TextAntialias = true;
            // 
            // textBoxCompleteMessage
            // 
            this.textBoxCompleteMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxCompleteMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxCompleteMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCompleteMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCompleteMessage.Location = new System.Drawing.Point(32, 8);
            this.textBoxCompleteMessage.Multiline = true;
            this.textBoxCompleteMessage.Name = "textBoxCompleteMessage";
            this.textBoxCompleteMessage.ReadOnly = true;
            this.textBoxCompleteMessage.Size = new System.Drawing.Size(324, 273);
            this.textBoxCompleteMessage.TabIndex = 0;
            // 
            // imageControlCompleteMessage
            // 
            this.imageControlCompleteMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.imageControlCompleteMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageControlCompleteMessage.BackgroundImage")));
            this.imageControlCompleteMessage.ImageTransparency = System.Drawing.Color.Magenta;
            this.imageControlCompleteMessage.Location = new System.Drawing.Point(8, 8);
            this.imageControlCompleteMessage.Name = "imageControlCompleteMessage";
            this.imageControlCompleteMessage.Size = new System.Drawing.Size(16, 16);
            this.imageControlCompleteMessage.TabIndex = 7;
            // 
            // pictureBoxComplete
            // 
            this.pictureBoxComplete.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxComplete.Location = new System.Drawing.Point(64, 219);
            this.pictureBoxComplete.Name = "pictureBoxComplete";
            this.pictureBoxComplete.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxComplete.TabIndex = 1;
            this.pictureBoxComplete.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this.wizardCtrl;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // RegisterWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 417);
            this.Controls.Add(this.wizardCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activation Wizard";
            this.wizardCtrl.ResumeLayout(false);
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).EndInit();
            this.wizardPageActivationType.ResumeLayout(false);
            this.wizardPageActivationType.PerformLayout();
            this.wizardPageDetails.ResumeLayout(false);
            this.wizardPageDetails.PerformLayout();
            this.wizardPageActivationMethod.ResumeLayout(false);
            this.wizardPageActivationMethod.PerformLayout();
            this.wizardPageOnlineProgress.ResumeLayout(false);
            this.wizardPageOfflineRequest.ResumeLayout(false);
            this.wizardPageOfflineRequest.PerformLayout();
            this.wizardPageOfflineResponse.ResumeLayout(false);
            this.wizardPageOfflineResponse.PerformLayout();
            this.wizardPageComplete.ResumeLayout(false);
            this.richPanelComplete.ResumeLayout(false);
            this.richPanelComplete.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #region private members

        private Elmelio.Dts.Design.Controls.Wizard wizardCtrl;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageActivationType;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageWelcome;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageComplete;
        private System.Windows.Forms.RadioButton radioButtonHaveLicense;
        private System.Windows.Forms.RadioButton radioButtonActivate;
        private System.Windows.Forms.RadioButton radioButtonTrial;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageDetails;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageActivationMethod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.TextBox textBoxOrganisation;
        private System.Windows.Forms.Label labelOrganisation;
        private System.Windows.Forms.Label labelOrganisationDesc;
        private System.Windows.Forms.Label labelOffline;
        private System.Windows.Forms.Label labelOnline;
        private System.Windows.Forms.RadioButton radioButtonOffline;
        private System.Windows.Forms.RadioButton radioButtonOnline;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageOnlineProgress;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageOfflineRequest;
        private Elmelio.Dts.Design.Controls.WizardPage wizardPageOfflineResponse;
        private System.Windows.Forms.ProgressBar progressLongTask;
        private System.Windows.Forms.TextBox textBoxActivationResponse;
        private System.Windows.Forms.Button btnProxy;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button buttonOpenResponse;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonSaveRequest;
        private System.Windows.Forms.TextBox textBoxRequest;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.TextBox textBoxCompleteMessage;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label labelSerialNumberDesc;
        private System.Windows.Forms.Label labelHaveLicense;
        internal System.Windows.Forms.PictureBox pictureBoxComplete;
        internal System.Windows.Forms.PictureBox pictureBoxWelcome;
        private System.Windows.Forms.Label labelActivateDesc;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlActivate;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlHaveLicense;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlSerialNumber;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlOrganisation;
        private System.Windows.Forms.Label labelEmailDesc;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlEmail;
        private Elmelio.Dts.Design.Controls.ImageControl imageControl2;
        private Elmelio.Dts.Design.Controls.ImageControl imageControl1;
        private System.Windows.Forms.LinkLabel linkLabelOfflineRequestDesc;
        private System.Windows.Forms.Label labelActivationProgressDesc;
        private System.Windows.Forms.LinkLabel linkLabelOfflineResponseDesc;
        private Elmelio.Dts.Design.Controls.ImageControl imageControl3;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.Label labelWelcomeError;
        private System.Windows.Forms.Label labelWelcomeDesc;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlWelcomeLabel;
        private Elmelio.Dts.Design.Controls.RichPanel richPanelComplete;
        private Elmelio.Dts.Design.Controls.ImageControl imageControlCompleteMessage;
        private System.Windows.Forms.Button buttonCopyRequest;
        private System.Windows.Forms.Button buttonPasteResponse;
        private System.Windows.Forms.ErrorProvider errorProvider;

        #endregion
    }
}
