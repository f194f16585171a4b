/*
 * Tests licensing end to end: the runtime check on LicensedProduct, the signed-request and
 * response helpers, the About dialog, and the activation wizard driven page by page. The
 * constructor and Dispose both delete LicensedProduct's licence file, so each test starts with no
 * file and leaves none behind. Modal dialogs are handled by starting a Windows Forms timer before
 * the blocking call. That timer ticks on the dialog's own message loop, reads the dialog and
 * closes it. The non-modal wizard is reached through WizardDriver, which reads the form's private
 * fields by reflection and pumps messages itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Elmelio.Dts.Component;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Example;
using Elmelio.Dts.Runtime;
using LicenseServerStandIn;
using Xunit;

[assembly: AssemblyLicense(LicenseScheme.NoScheme)]

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The licence check, the About dialog and the activation wizard. LicensedProduct (example) is
    /// the licensed type; its licence file is removed before and after each test.
    /// </summary>
    public class LicensingTests : IDisposable
    {
        private const string Serial = "ABCD-1234-EFGH-5678";

        /// <summary>
        /// The licence file for LicensedProduct inside the common application licence folder. Tests
        /// write to it to feed the check, and assert on its absence to prove that a failed
        /// activation wrote nothing.
        /// </summary>
        private static readonly string LicenseFile = Path.Combine(RuntimeHelper.CommonApplicationLicenseFolder(), "Elmelio.Dts.Example.lic");

        /// <summary>
        /// A type of this test assembly, which asks for no licence checking.
        /// </summary>
        [LicenseProvider(typeof(LibraryLicenseProvider))]
        public class NoSchemeType
        {
        }

        public LicensingTests()
        {
            // File.Delete does nothing when the file is absent, so a clean start needs no
            // existence check.
            File.Delete(LicenseFile);
        }

        public void Dispose()
        {
            File.Delete(LicenseFile);
        }

        #region Jobs

        [Fact]
        public void About_ForAssemblyWithoutLicenceScheme_ShowsFreeProductEdition()
        {
            string shown = null;
            // This must be the Windows Forms timer, not a threading timer. ShowDialog blocks this
            // thread, but the modal loop it runs still dispatches this timer's ticks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<AboutDialog>().FirstOrDefault();
                if (dialog != null)
                {
                    // Stopped before reading, so a later tick cannot act on a closing dialog.
                    timer.Stop();
                    // Joins the Text of each top-level control with "\n". The edition assertion
                    // below expects "\r\n" inside a single control's text, not between two
                    // controls.
                    shown = string.Join("\n", dialog.Controls.Cast<Control>().Select(c => c.Text));
                    dialog.Close();
                }
            };
            timer.Start();

            using (AboutButton button = new AboutButton())
            {
                button.Assembly = typeof(AboutButton).Assembly;
                // Blocks until the tick handler closes the dialog; by then shown has been filled.
                button.ShowDialog();
            }

            Assert.Contains("Elmelio DTS Components", shown);
            Assert.Contains("Edition: Free Product\r\nCommunity Product", shown);
        }

        [Fact]
        public void Wizard_OnlineActivationThroughStandIn_FailsWithServersRefusal_AndBackReturnsToMethod()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (LicenseServer server = new LicenseServer())
            using (WizardDriver driver = new WizardDriver())
            {
                WebRequest.DefaultWebProxy = new WebProxy(server.ProxyAddress);
                try
                {
                    driver.Wizard.Next();
                    driver.Wizard.Next();
                    driver.Text("textBoxOrganisation", "Example Organisation");
                    driver.Text("textBoxSerialNumber", Serial);
                    driver.Wizard.Next();
                    // This Next starts the online activation; the result page arrives later, so
                    // WaitFor pumps messages until it is selected or 30 seconds pass.
                    driver.Wizard.Next();
                    driver.WaitFor("wizardPageComplete");

                    Assert.Equal("Activation Failed", driver.Page("wizardPageComplete").Title);
                    Assert.Contains("Serial number " + Serial + " is not registered", driver.Text("textBoxCompleteMessage"));
                    // A refused activation must not leave a licence file behind.
                    Assert.False(File.Exists(LicenseFile));

                    // Back from the result page skips any page in between and lands on the method
                    // choice.
                    driver.Back();
                    Assert.Same(driver.Page("wizardPageActivationMethod"), driver.Wizard.SelectedPage);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
            }
        }

        [Fact]
        public void Wizard_PastedResponse_NextFollowsTheBox_FailsWithLicenceCheckReason_AndBackReturnsToResponseThenType()
        {
            using (WizardDriver driver = new WizardDriver())
            {
                driver.Wizard.Next();
                // Choosing the have-a-licence option makes Next go straight to the page for
                // pasting a response.
                driver.Field<RadioButton>("radioButtonHaveLicense").Checked = true;
                driver.Wizard.Next();
                Assert.Same(driver.Page("wizardPageOfflineResponse"), driver.Wizard.SelectedPage);
                Assert.False(driver.Wizard.NextEnabled);
                driver.Text("textBoxActivationResponse", "Q");
                // Typing and then clearing the box checks that Next is worked out again on each
                // change, not enabled once and left on.
                driver.Text("textBoxActivationResponse", "");
                Assert.False(driver.Wizard.NextEnabled);

                // Valid Base-64 of licence XML with no signature. The wizard accepts it as input,
                // and the licence check then refuses it for its signature.
                driver.Text("textBoxActivationResponse", Convert.ToBase64String(Encoding.UTF8.GetBytes("<License><Product>Elmelio.Dts.Example</Product><Organisation>Example Organisation</Organisation></License>")));
                driver.Wizard.Next();

                Assert.Same(driver.Page("wizardPageComplete"), driver.Wizard.SelectedPage);
                Assert.Equal("Activation Failed", driver.Page("wizardPageComplete").Title);
                // The expected message comes from the library's own resources, so the test follows
                // the resource text rather than a copy of it.
                Assert.Equal(LibraryString("ErrorLicenseInvalidSignature"), driver.Text("textBoxCompleteMessage"));
                driver.Back();
                Assert.Same(driver.Page("wizardPageOfflineResponse"), driver.Wizard.SelectedPage);
                // The pasted response is still in the box after going Back, so Next is enabled
                // again.
                Assert.True(driver.Wizard.NextEnabled);
                driver.Back();
                Assert.Same(driver.Page("wizardPageActivationType"), driver.Wizard.SelectedPage);
            }
        }

        #endregion

        #region Licence check

        [Theory]
        [InlineData(typeof(AboutButton))]
        [InlineData(typeof(NoSchemeType))]
        public void TypeWithoutAttributeOrWithNoScheme_ConstructsAndGetsLicence(Type type)
        {
            // LicenseManager.Validate throws LicenseException on refusal, so a return at all means
            // the type was granted a licence.
            License license = LicenseManager.Validate(type, Activator.CreateInstance(type));

            Assert.NotNull(license);
            // A licence other than SignedLicense shows that this grant did not come from reading a
            // licence file.
            Assert.IsNotType<SignedLicense>(license);
        }

        [Fact]
        public void LicensedType_WithoutFile_IsRefusedAsNotFound()
        {
            // Without the file, the refusal happens inside the constructor, so no instance is
            // created.
            LicenseException refusal = Assert.Throws<LicenseException>(() => new LicensedProduct());

            Assert.Equal(LibraryString("ErrorComponentLicenseNotFound"), refusal.Message);
            Assert.False(LicenseManager.IsValid(typeof(LicensedProduct)));
        }

        [Theory]
        [InlineData("not a licence", "ErrorLicenseXmlLoadSignedXml")]
        [InlineData("<License><Product>Elmelio.Dts.Example</Product><Organisation>Example Organisation</Organisation></License>", "ErrorLicenseInvalidSignature")]
        [InlineData("<License><Product>Elmelio.Dts.Example</Product><Organisation>Example Organisation</Organisation>"
            + "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo>"
            + "<CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" />"
            + "<SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" />"
            + "<Reference URI=\"\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /></Transforms>"
            + "<DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>AAAA</DigestValue></Reference>"
            + "</SignedInfo><SignatureValue>AAAA</SignatureValue></Signature></License>", "ErrorLicenseKeyNotFound")]
        public void LicensedType_WithFileNotVerified_IsRefusedWithReason(string content, string reasonKey)
        {
            // Each case writes content that the check can read but not verify: text that is not
            // XML, XML with no signature, and XML carrying an XML-DSig Signature element.
            File.WriteAllText(LicenseFile, content);

            LicenseException refusal = Assert.Throws<LicenseException>(() => new LicensedProduct());

            // Each reason is compared through its resource key, so each case pins down exactly
            // which stage of the check refused the file.
            Assert.Equal(LibraryString(reasonKey), refusal.Message);
        }

        #endregion

        #region Request and response

        [Fact]
        public void GenerateLicenseRequest_EncodesRequestXmlWithEscapedValues()
        {
            // With the last argument true, the result is the Base-64 of the UTF-8 text that the
            // same call returns when that argument is false; the next assertion checks exactly
            // this.
            string encoded = LicenseSupport.GenerateLicenseRequest(typeof(LicensedProduct), "Product <1>", Serial, "Smith & Sons", true);

            string plain = Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
            Assert.Equal(LicenseSupport.GenerateLicenseRequest(typeof(LicensedProduct), "Product <1>", Serial, "Smith & Sons", false), plain);
            XmlDocument request = new XmlDocument();
            // LoadXml succeeding, and the elements giving back "Product <1>" and "Smith & Sons" as
            // InnerText, proves that '<' and '&' were escaped in the XML.
            request.LoadXml(plain);
            Assert.Equal("Product <1>", request.DocumentElement["Product"].InnerText);
            Assert.Equal(typeof(LicensedProduct).FullName, request.DocumentElement["Component"].InnerText);
            Assert.Equal(Serial, request.DocumentElement["SerialNumber"].InnerText);
            Assert.Equal("Smith & Sons", request.DocumentElement["Organisation"].InnerText);
        }

        [Fact]
        public void WriteLicenseFile_BadResponse_ThrowsFormatExceptionAndWritesNothing()
        {
            // The response is not valid Base-64, so decoding fails before anything is written; the
            // next line confirms no file exists.
            Assert.Throws<FormatException>(() => new LicenseSupport().WriteLicenseFile(typeof(LicensedProduct), "not Base-64!"));

            Assert.False(File.Exists(LicenseFile));
        }

        #endregion

        #region Wizard page rules

        [Fact]
        public void Wizard_Offline_SkipsOnlineProgressBothWays()
        {
            using (WizardDriver driver = new WizardDriver())
            {
                driver.Wizard.Next();
                driver.Wizard.Next();
                driver.Text("textBoxOrganisation", "Example Organisation");
                driver.Text("textBoxSerialNumber", Serial);
                driver.Wizard.Next();
                // Choosing offline makes Next open the request page instead of the online
                // progress.
                driver.Field<RadioButton>("radioButtonOffline").Checked = true;
                driver.Wizard.Next();

                Assert.Same(driver.Page("wizardPageOfflineRequest"), driver.Wizard.SelectedPage);
                // The request box holds Base-64, and its decoded UTF-8 text includes the serial
                // entered on the details page.
                Assert.Contains(Serial, Encoding.UTF8.GetString(Convert.FromBase64String(driver.Text("textBoxRequest"))));
                // Back skips the online progress page too, returning straight to the method
                // choice.
                driver.Back();
                Assert.Same(driver.Page("wizardPageActivationMethod"), driver.Wizard.SelectedPage);
            }
        }

        [Theory]
        [InlineData("", Serial, false)]
        [InlineData("Example Organisation", "ABCD-1234", false)]
        [InlineData("Example Organisation", "1111-1111-1111-1111", false)]
        [InlineData("Example Organisation", Serial, true)]
        public void Wizard_Details_NextNeedsOrganisationAndWellFormedNonTrialSerial(string organisation, string serial, bool nextEnabled)
        {
            using (WizardDriver driver = new WizardDriver())
            {
                driver.Wizard.Next();
                driver.Wizard.Next();
                // The serial is set before the organisation, so the final Next state must reflect
                // both fields, not only the last one changed.
                driver.Text("textBoxSerialNumber", serial);
                driver.Text("textBoxOrganisation", organisation);

                Assert.Same(driver.Page("wizardPageDetails"), driver.Wizard.SelectedPage);
                Assert.Equal(nextEnabled, driver.Wizard.NextEnabled);
            }
        }

        #endregion

        #region Helpers

        private static string LibraryString(string key)
        {
            // ResourceManager.GetString returns null for an unknown key, which would then fail the
            // equality assertions.
            return new ResourceManager("Elmelio.Dts.Properties.Resources", typeof(AboutButton).Assembly).GetString(key);
        }

        /// <summary>
        /// Shows the activation wizard for LicensedProduct and reaches its controls by field name.
        /// </summary>
        private sealed class WizardDriver : IDisposable
        {
            /// <summary>
            /// Saved so Dispose can put back whatever context the test thread had before.
            /// </summary>
            private readonly SynchronizationContext _context = SynchronizationContext.Current;
            private readonly RegisterWizard _form;

            public WizardDriver()
            {
                // Work the wizard posts back to the UI goes through this context onto this thread.
                // It only runs while Application.DoEvents pumps messages, in the constructor and
                // in WaitFor.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // The wizard works on LicensedProduct, the same type whose licence file the tests
                // delete.
                _form = new RegisterWizard(typeof(LicensedProduct), null, SystemIcons.Application);
                _form.Show();
                // Handles the messages from Show, so the form and its first page are ready before
                // the first Next.
                Application.DoEvents();
            }

            public Wizard Wizard
            {
                get { return Field<Wizard>("wizardCtrl"); }
            }

            public T Field<T>(string name)
            {
                // Reads a private instance field by name; a wrong name leaves GetField returning
                // null and this line throws NullReferenceException.
                return (T)typeof(RegisterWizard).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
            }

            public WizardPage Page(string name)
            {
                return Field<WizardPage>(name);
            }

            public string Text(string textBox)
            {
                return Field<TextBox>(textBox).Text;
            }

            public void Text(string textBox, string text)
            {
                Field<TextBox>(textBox).Text = text;
            }

            public void Back()
            {
                // Finds Back by its caption among the Wizard control's direct children. Single
                // throws unless exactly one such button exists.
                Wizard.Controls.OfType<Button>().Single(b => b.Text.Contains("Back")).PerformClick();
            }

            public void WaitFor(string page)
            {
                // Times out quietly after 30 seconds; the caller's assertions then report the
                // wrong page.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (Wizard.SelectedPage != Page(page) && DateTime.Now < end)
                {
                    // Messages must be pumped here, because the wizard's posted callbacks only run
                    // through this thread's message loop.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }

            public void Dispose()
            {
                // The form is disposed before the context is restored, so any messages it posts
                // while closing still go through the Windows Forms context.
                _form.Dispose();
                SynchronizationContext.SetSynchronizationContext(_context);
            }
        }

        #endregion
    }
}
