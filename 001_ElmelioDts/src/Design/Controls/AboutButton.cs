using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace Elmelio.Dts.Design.Controls
{
    #region AboutButton
    [DisplayName("About Button")]
    [LicenseProvider(typeof(Elmelio.Dts.Component.LibraryLicenseProvider))]
    [ToolboxBitmap(typeof(AboutButton), "AboutButton.bmp")]
    public sealed class AboutButton : System.Windows.Forms.Button
    {

        #region Control members

        #region Private fields

        /// <summary>
        /// All string overrides start empty, which means the assembly attribute value is used.
        /// </summary>
        private Icon _dialogIcon;
        private string _dialogIconResource = "";
        /// <summary>
        /// This is the default target of the dialog's link. ShowOnlineInformation controls whether
        /// the link is shown at all.
        /// </summary>
        private Uri _linkUrl = new Uri("http://www.vendor.example");
        private Assembly _assembly;
        private License _license;
        private bool _showOnlineInformation = true;
        private string _copyright = "";
        private string _version = "";
        private string _description = "";
        private string _product = "";
        private string _assemblyFullName = "";

        #endregion
        #region Overidden events

        /// <summary>
        /// The dialog is opened directly without calling the base handler, so Click subscribers are
        /// not raised.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            ShowDialog();
        }
        #endregion

        #region Intialisation and Disposal

        public AboutButton()
            : base()
        {
            // Validate the license
            LicenseManager.Validate(typeof(AboutButton), this);

            InitializeComponent();

            // Anchor it to the Left (ready to work with a sizeGrip)
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            FlatStyle = FlatStyle.Popup;
            Name = "cmdAbout";
            Size = new Size(76, 26);
            // The ampersand makes Alt+A the access key.
            Text = "&About";
        }


        #endregion

        #endregion

        public void ShowDialog()
        {
            // Any failure while gathering information, such as a missing assembly attribute, a
            // failed Assembly.Load or having no parent form, is shown in an exception box instead
            // of propagating.
            try
            {
                // The parent form - used to derive some default values
                Form parentForm = FindForm();

                // The Assembly to derive attribute values from
                System.Reflection.Assembly assembly = GetAssembly(parentForm);
                // The values come from the chosen assembly's attributes, and non-empty properties
                // set on this button override them.
                string copyright, description, onlineTitle, product, version;
                GetInformation(assembly, out copyright, out description, out onlineTitle, out product, out version);

                // The Icon
                Icon dialogIcon = GetIcon(assembly, parentForm);

                // Get the license text
                string licenseText = GetLicenseInfo(assembly);

                //Display dialog form
                AboutDialog about = new AboutDialog(product, copyright, version, description, _linkUrl, _showOnlineInformation, onlineTitle, dialogIcon, licenseText);
                // The dialog is owned by the immediate Parent control, not necessarily the form.
                about.ShowDialog(Parent);
                about.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(this, ex);
            }
        }

        private void GetInformation(Assembly assembly, out string copyright, out string description,
            out string onlineTitle, out string product, out string version)
        {

            // Derive Assembly Copyright and set to defaults.
            AssemblyCopyrightAttribute assemblyCopyrightAttribute = (AssemblyCopyrightAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            copyright = assemblyCopyrightAttribute.Copyright;

            // Derive Description and set to defaults.
            AssemblyDescriptionAttribute assemblyDescriptionAttribute = (AssemblyDescriptionAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));
            description = assemblyDescriptionAttribute.Description;

            // Derive Product and set to defaults.
            AssemblyProductAttribute assemblyProductAttribute = (AssemblyProductAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            product = assemblyProductAttribute.Product;

            // Derive Version and set it to defaults.
            AssemblyFileVersionAttribute assemblyFileVersionAttribute = (AssemblyFileVersionAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyFileVersionAttribute));
            if (assemblyFileVersionAttribute == null)
            {
                throw new ArgumentException("Missing Assembly FileVersion Attribute");
            }
            version = String.Format("{0} ({1})",
                assemblyFileVersionAttribute.Version, assembly.GetName().Version);

            // Derive OnlineProductInformation Title and set to defaults.
            AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            onlineTitle = assemblyTitleAttribute.Title;

            // Override with any specified properties.
            if (_product != null && _product.Length > 0)
            {
                product = _product;
            }
            if (_copyright != null && _copyright.Length > 0)
            {
                copyright = _copyright;
            }
            if (_description != null && _description.Length > 0)
            {
                description = _description;
            }
            if (_version != null && _version.Length > 0)
            {
                version = _version;
            }
        }

        /// <summary>
        /// Precedence is the DialogIcon property, then a named manifest resource, then the parent
        /// form's icon. The result is null when none applies.
        /// </summary>
        private Icon GetIcon(Assembly assembly, Form parentForm)
        {
            // Get the icon.
            Icon dialogIcon = null;

            //firstly use the Icon property.
            if (_dialogIcon != null)
            {
                dialogIcon = _dialogIcon;
            }
            else if (_dialogIconResource != null && _dialogIconResource.Length > 0)
            {
                Stream iconStream = assembly.GetManifestResourceStream(_dialogIconResource);

                if (iconStream != null)
                {
                    dialogIcon = new Icon(iconStream);
                    iconStream.Close();
                }
            }
            else if (parentForm != null && parentForm.Icon != null)
            {
                dialogIcon = parentForm.Icon;
            }
            return dialogIcon;
        }

        /// <summary>
        /// Precedence is the Assembly property, then AssemblyFullName, then the parent form's type.
        /// The last branch needs the button to be on a form.
        /// </summary>
        private Assembly GetAssembly(Form parentForm)
        {
            Assembly assembly;
            // Handle Assembly and AssemblyFullName properties.
            if (_assembly != null)
            {
                assembly = _assembly;
            }
            else if (_assemblyFullName != null && _assemblyFullName.Length > 0)
            {
                // The full name must be resolvable by the loader. Otherwise Load throws, and
                // ShowDialog catches it.
                assembly = Assembly.Load(_assemblyFullName);
            }
            else
            {
                assembly = parentForm.GetType().Assembly;
            }
            return assembly;
        }

        /// <summary>
        /// An assembly without the licence attribute counts as unlicensed and gets a fixed
        /// free-edition text.
        /// </summary>
        private string GetLicenseInfo(Assembly assembly)
        {
            string licenseText;

            Component.LicenseScheme scheme = Elmelio.Dts.Component.LicenseScheme.NoScheme;
            Component.AssemblyLicenseAttribute assemblyLicenseAttribute
                = (Attribute.GetCustomAttribute(assembly, typeof(Component.AssemblyLicenseAttribute)) as Component.AssemblyLicenseAttribute);
            if (assemblyLicenseAttribute != null)
                scheme = assemblyLicenseAttribute.LicenseScheme;

            if (scheme == Elmelio.Dts.Component.LicenseScheme.NoScheme)
            {
                licenseText = "Edition: Free Product\r\nCommunity Product";
            }
            else
            {
                // A License that is not a SignedLicense, or was never set, is passed on as null.
                Component.SignedLicense license = _license as Component.SignedLicense;
                licenseText = Component.LicenseSupport.GetLicenseInformationText(scheme, license);
            }
            return licenseText;
        }

        #region Public API

        /// <summary>
        /// The icon to be displayed in the About Dialog. This will override the parent form icon.
        /// </summary>
        [Description("The icon to be displayed in the About Dialog. This will override the parent form icon. Optional."),
        Category("About Dialog"), Browsable(false)]
        public
        Icon DialogIcon
        {
            get { return _dialogIcon; }
            set { _dialogIcon = value; }
        }

        /// <summary>
        /// Whether to show the online help
        /// </summary>
        [Description("Boolean indicating if the Online Product Version Information link should be displayed in the About dialog."),
        Category("About Dialog")]
        public
        bool ShowOnlineInformation
        {
            get { return _showOnlineInformation; }
            set { _showOnlineInformation = value; }
        }

        /// <summary>
        /// The resource string of the icon to be displayed in the About Dialog. This will override the parent form icon. Optional.
        /// </summary>
        [Description("The resource string of the icon to be displayed in the About Dialog. This will override the parent form icon. Optional."),
        Category("About Dialog")]
        public
        string DialogIconResource
        {
            get { return _dialogIconResource; }
            set { _dialogIconResource = value; }
        }

        /// <summary>
        /// The link to display in the standard link of the About Dialog
        /// </summary>
        [Description("The link to display in the standard link of the About Dialog."),
        Category("About Dialog")]
        public
        Uri LinkUrl
        {
            get { return _linkUrl; }
            set { _linkUrl = value; }
        }

        /// <summary>
        /// The copyright notice to display in the About Dialog. This property allows you to override the assembly copyright attribute. Optional.
        /// </summary>
        [Description("The copyright notice to display in the About Dialog. This property allows you to override the assembly copyright attribute. Optional."),
        Category("About Dialog")]
        public
        string Copyright
        {
            get { return _copyright; }
            set { _copyright = value; }
        }

        /// <summary>
        /// The product name to display in the About Dialog. This property allows you to override the assembly product attribute. Optional.
        /// </summary>
        [Description("The product name to display in the About Dialog. This property allows you to override the assembly product attribute. Optional."),
        Category("About Dialog")]
        public
        string Product
        {
            get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// The product version to display in the About Dialog. This property allows you to override the assembly version attribute. Optional.
        /// </summary>
        [Description("The product version to display in the About Dialog. This property allows you to override the assembly version attribute. Optional."),
        Category("About Dialog")]
        public
        string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// The product description to display in the About Dialog. This property allows you to override the assembly description attribute. Optional.
        /// </summary>
        [Description("The product description to display in the About Dialog. This property allows you to override the assembly description attribute. Optional."),
        Category("About Dialog")]
        public
        string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// The assembly used to derive default information. Optional.
        /// </summary>
        [Description("The assembly used to derive default information. Optional."),
        Category("About Dialog"), Browsable(false)]
        public
        Assembly Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }
        /// <summary>
        /// The full name of the assembly used to derive default information. (<AssemblyName>,Version=<1>,Culture=<neutral>,PublicKeyToken=<abc123>). Optional.
        /// </summary>
        [Description("The full name of the assembly used to derive default information. (<AssemblyName>,Version=<1>,Culture=<neutral>,PublicKeyToken=<abc123>). Optional."),
        Category("About Dialog")]
        public
        string AssemblyFullName
        {
            get { return _assemblyFullName; }
            set { _assemblyFullName = value; }
        }

        /// <summary>
        /// Set the License used for display in About Dialog.
        /// </summary>
        /// <value>A SignedLicense. Used only to set the end user name at present.</value>
        [Description("Set the License used for display in About Dialog.")]
        public License License { set { _license = value; } }
        #endregion
        #region Overidden properties we want to hide (those we don't want to hide). Really they want overriding.
        [Browsable(false)]
        public override string Text { get { return base.Text; } }
        [Browsable(false)]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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
            components = new System.ComponentModel.Container();
        }
        #endregion

    }
    #endregion
}
