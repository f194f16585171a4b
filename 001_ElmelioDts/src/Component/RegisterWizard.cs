/*
 * Runs a product activation wizard over a fixed list of pages. The constructor validates the
 * current license and fills the welcome page, and the page-switch handlers then steer the user
 * along one of three paths. On the online path a request is built and sent to the license web
 * service on a background worker, using optional proxy settings. On the offline path the user
 * saves or copies the request and then pastes or opens a response, while the have-license path
 * jumps straight to the response page. Every path ends in WriteLicenseFileComplete, which writes
 * and revalidates the license, and the shared _completeBackStep decides where Back from the
 * complete page lands.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DataTransformationServices.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using Microsoft.SqlServer.Dts.Design;
using System.Text.RegularExpressions;

namespace Elmelio.Dts.Component
{
    public sealed partial class RegisterWizard : System.Windows.Forms.Form 
    {
        /// <summary>
        /// A serial equal to this value passes the format check but is refused on the details page
        /// with a warning, so Next stays off while it is entered.
        /// </summary>
        const string TrialSerialNumber = "1111-1111-1111-1111";

        /// <summary>
        /// Writes license files; it is created in the constructor and used by
        /// WriteLicenseFileComplete.
        /// </summary>
        private LicenseSupport _support;
        private string _productName;
        private string _productTitle;
        private Type _type;
        private object _instance;
        /// <summary>
        /// Passed to every request generation call; the constructor sets it to true and nothing
        /// here changes it.
        /// </summary>
        private bool _encoding;
        /// <summary>
        /// The proxy fields are copied to and from ProxyDialog in btnProxy_Click and read by
        /// OnlineRegistration on the worker thread.
        /// </summary>
        private bool _overrideProxy = false;
        private string _proxyAddress;
        private int _proxyPort;
        /// <summary>
        /// When true, OnlineRegistration gives the proxy the process default credentials and
        /// ignores the user name, password and domain.
        /// </summary>
        private bool _proxyDefaultCredentials = true;
        private string _proxyUsername;
        private string _proxyPassword;
        private string _proxyDomain;
        /// <summary>
        /// Set only by WriteLicenseFileComplete after a successful revalidation and cleared by
        /// CompletedWithErrors; the complete page disables Back while it is true.
        /// </summary>
        private bool _completeSuccess = false;
        /// <summary>
        /// Extra pages that Back from the complete page skips beyond the normal single step: set to
        /// 3 when leaving the progress page and to 0 when leaving the response page.
        /// </summary>
        private int _completeBackStep = 1;

        #region "Components"

        /// <summary>
        /// Validation runs before the fields are set, so it uses the parameters directly. The
        /// welcome label then shows either the license information with an information symbol or
        /// the failure reason with an error symbol.
        /// </summary>
        public RegisterWizard(Type type, object instance, Icon icon)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            string message;
            if (LicenseValidate(type, instance, out message))
            {
                imageControlWelcomeLabel.BackgroundImage = global::Elmelio.Dts.Properties.Resources.InformationSymbol;
            }
            else
            {
                imageControlWelcomeLabel.BackgroundImage = global::Elmelio.Dts.Properties.Resources.ErrorSymbol;
            }
            labelWelcomeError.Text = message;

            _type = type;
            _instance = instance;
            _support = new LicenseSupport();
            _encoding = true;

            Icon = icon;

            // The assembly of the licensed type must carry both a product and a title attribute
            // for the reads below to succeed. The title becomes the suggested request and response
            // file name and is embedded in each request.
            Assembly assembly = _type.Assembly;

            AssemblyProductAttribute productAttribute = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            _productName = productAttribute.Product;

            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            _productTitle = titleAttribute.Title;

            wizardPageWelcome.Title = _productName;
            // Each control gets its own bitmap from the icon, so the three images share no Bitmap
            // instance.
            wizardCtrl.HeaderImage = icon.ToBitmap();
            pictureBoxComplete.Image = icon.ToBitmap();
            pictureBoxWelcome.Image = icon.ToBitmap();
        }

        /// <summary>
        /// Returns true only when LicenseManager yields a SignedLicense, and message then holds its
        /// information text. Otherwise message holds the reason for failure, including the message
        /// of any exception the license provider throws.
        /// </summary>
        private static bool LicenseValidate(Type type, object instance, out string message)
        {
            bool success = false;
            try
            {
                License _l = LicenseManager.Validate(type, instance);

                if (_l == null)
                    message = "Null license reference";
                else
                {
                    SignedLicense _signedLicense = _l as SignedLicense;
                    if (_signedLicense == null)
                        message = "Invalid license object type, not a valid SignedLicense.";
                    else
                    {
                        message = LicenseSupport.GetLicenseInformationText(_signedLicense);
                        success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return success;
        }

        #endregion
        #region "Form"

        private void wizardCtrl_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Prepares the page just shown. The details page revalidates its inputs, and the request
        /// page regenerates the request from the current serial and organisation. The response page
        /// sets Next from its box, and the progress page locks both buttons before starting the
        /// worker, whose completion handler moves on by calling Next.
        /// </summary>
        private void wizardCtrl_AfterSwitchPages(object sender, Elmelio.Dts.Design.Controls.Wizard.AfterSwitchPagesEventArgs e)
        {
            Elmelio.Dts.Design.Controls.WizardPage _page = wizardCtrl.Pages[e.NewIndex];

            if (_page == wizardPageActivationType)
            {

            }
            else if (_page == wizardPageDetails)
            {
                ValidateWizardPageDetails();
                textBoxOrganisation.Focus();
            }
            else if (_page == wizardPageOfflineRequest)
            {
                textBoxRequest.Text = LicenseSupport.GenerateLicenseRequest(_type, _productTitle, textBoxSerialNumber.Text, textBoxOrganisation.Text, _encoding);
            }
            else if (_page == wizardPageOfflineResponse)
            {
                // Next is on only while the response box holds text; see
                // textBoxActivationResponse_TextChanged.
                wizardCtrl.NextEnabled = textBoxActivationResponse.Text.Length > 0;
            }
            else if (_page == wizardPageOnlineProgress)
            {
                wizardCtrl.NextEnabled = false;
                wizardCtrl.BackEnabled = false;
                // The request is built on the UI thread from the text boxes, so the worker
                // receives only the finished string.
                string _request = LicenseSupport.GenerateLicenseRequest(_type, _productTitle, textBoxSerialNumber.Text, textBoxOrganisation.Text, _encoding);
                backgroundWorker.RunWorkerAsync(_request);
            }
            else if (_page == wizardPageComplete)
            {
                // After a successful activation Back is off, so the user can only finish; after a
                // failure Back stays available for a retry.
                wizardCtrl.BackEnabled = !_completeSuccess;
            }
        }

        /// <summary>
        /// Redirects a move by changing e.NewIndex before the wizard switches pages. Indices follow
        /// the Pages list: 0 welcome, 1 type, 2 details, 3 method, 4 progress, 5 request, 6
        /// response, 7 complete. The checks look at the page being left and at the direction of the
        /// move.
        /// </summary>
        private void wizardCtrl_BeforeSwitchPages(object sender, Elmelio.Dts.Design.Controls.Wizard.BeforeSwitchPagesEventArgs e)
        {
            Elmelio.Dts.Design.Controls.WizardPage _page = wizardCtrl.Pages[e.OldIndex];

            if (_page == wizardPageActivationMethod && e.NewIndex > e.OldIndex)
            {
                // Offline skips the progress page: a forward move from 3 to 4 becomes 3 to 5, the
                // request page.
                if (radioButtonOffline.Checked)
                    e.NewIndex+=1;
            }
            else if (_page == wizardPageOfflineRequest && e.NewIndex < e.OldIndex)
            {
                // The reverse case: when offline is chosen, Back from 5 to 4 becomes 5 to 3, the
                // method page.
                if (radioButtonOffline.Checked)
                    e.NewIndex--;
            }


            if (_page == wizardPageOnlineProgress && e.NewIndex > e.OldIndex)
            {
                // Back from the complete page after the online path must reach the method page:
                // the move 7 to 6, minus 3, gives 3.
                _completeBackStep = 3;
                // When online is chosen, the move 4 to 5 becomes 4 to 7, skipping the request and
                // response pages.
                if (!radioButtonOffline.Checked)
                    e.NewIndex += 2;
            }

            if (_page == wizardPageActivationType && e.NewIndex > e.OldIndex)
            {
                // Have-license jumps from the type page straight to the response page: the move 1
                // to 2 becomes 1 to 6.
                if (radioButtonHaveLicense.Checked)
                    e.NewIndex += 4;
            }
            else if (_page == wizardPageOfflineResponse && e.NewIndex < e.OldIndex)
            {
                // Back from the response page returns to the type page: the move 6 to 5 becomes 6
                // to 1.
                if (radioButtonHaveLicense.Checked)
                    e.NewIndex -= 4;
            }


            if (_page == wizardPageOfflineResponse && e.NewIndex > e.OldIndex)
            {
                // The response is processed before the complete page appears, so that page already
                // shows the outcome. A back step of 0 makes Back from 7 land on 6, the response
                // page.
                _completeBackStep = 0;
                WriteLicenseFileComplete(textBoxActivationResponse.Text);
            }

            // Example: with a back step of 3, the move 7 to 6 becomes 7 to 3.
            if (_page == wizardPageComplete && e.NewIndex < e.OldIndex)
                e.NewIndex = e.NewIndex - _completeBackStep;

        }

        /// <summary>
        /// The wizard closes only when the user confirms with Yes; any other answer sets e.Cancel
        /// and keeps it open.
        /// </summary>
        private void wizardCtrl_Cancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to exit the wizard?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void wizardCtrl_Finish(object sender, EventArgs e)
        {

        }

        private void textBoxOrganisation_TextChanged(object sender, EventArgs e)
        {
            ValidateWizardPageDetails();
        }

        private void textBoxSerialNumber_TextChanged(object sender, EventArgs e)
        {
            ValidateWizardPageDetails();
        }

        /// <summary>
        /// Acts only while the details page is shown, so TextChanged calls from other pages change
        /// nothing. Next is enabled when the organisation is non-empty and, unless the trial option
        /// is checked, the serial is four dash-joined groups of four word characters and differs
        /// from TrialSerialNumber.
        /// </summary>
        private void ValidateWizardPageDetails()
        {
            bool _ok = false;

            if(wizardCtrl.SelectedPage == wizardPageDetails)
            {
                // Clearing first means only the rule that failed on this call shows an error icon.
                errorProvider.Clear();
                if (textBoxOrganisation.Text.Length > 0)
                {
                    if (radioButtonTrial.Checked)
                    {
                        _ok = true;
                    }
                    else
                    {
                        // Example: "AB12-CD34-EF56-GH78" matches, while "AB12CD34EF56GH78" does
                        // not.
                        if (Regex.IsMatch(textBoxSerialNumber.Text, @"^\w{4}-\w{4}-\w{4}-\w{4}$"))
                        {
                            if (textBoxSerialNumber.Text == TrialSerialNumber)
                            {
                                errorProvider.SetIconAlignment(textBoxSerialNumber, ErrorIconAlignment.MiddleRight);
                                errorProvider.SetError(textBoxSerialNumber, Properties.Resources.WarningTrialSerialNumberInvalid);
                            }
                            else
                            {
                                _ok = true;
                            }
                        }
                        else
                        {
                            errorProvider.SetError(textBoxSerialNumber, Properties.Resources.WarningInvalidSerialNumber);
                        }
                    }
                }
                else
                {
                    errorProvider.SetError(textBoxOrganisation, Properties.Resources.WarningCompanyNameRequired);
                }
                wizardCtrl.NextEnabled = _ok;
            }
        }

        private void textBoxActivationResponse_TextChanged(object sender, EventArgs e)
        {
            // Next follows the box: on while it holds text, off when it is cleared.
            wizardCtrl.NextEnabled = textBoxActivationResponse.Text.Length > 0;
        }

        /// <summary>
        /// Edits the proxy fields through a modal dialog, and they change only on OK. Turning the
        /// override off also clears the address and port, while the credential settings are taken
        /// from the dialog either way.
        /// </summary>
        private void btnProxy_Click(object sender, EventArgs e)
        {
            ProxyDialog _proxyDialog = new ProxyDialog();

            _proxyDialog.OverrideProxy = _overrideProxy;
            _proxyDialog.Address = _proxyAddress;
            _proxyDialog.Port = _proxyPort;
            _proxyDialog.UseDefaultCredentials = _proxyDefaultCredentials;
            _proxyDialog.ProxyUsername = _proxyUsername;
            _proxyDialog.ProxyPassword = _proxyPassword;
            _proxyDialog.ProxyDomain = _proxyDomain;

            if (_proxyDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (_proxyDialog.OverrideProxy)
                {
                    _overrideProxy = true;
                    _proxyAddress = _proxyDialog.Address;
                    _proxyPort = _proxyDialog.Port;
                }
                else
                {
                    _overrideProxy = false;
                    _proxyAddress = "";
                    _proxyPort = 0;
                }
                _proxyDefaultCredentials = _proxyDialog.UseDefaultCredentials;
                _proxyUsername = _proxyDialog.ProxyUsername;
                _proxyPassword = _proxyDialog.ProxyPassword;
                _proxyDomain = _proxyDialog.ProxyDomain;
            }

            
        }

        /// <summary>
        /// Keeps the proxy button enabled only while online activation is selected.
        /// </summary>
        private void radioButtonOnline_CheckedChanged(object sender, EventArgs e)
        {
            btnProxy.Enabled = radioButtonOnline.Checked;
        }

        /// <summary>
        /// Suggests the product title as the file name and writes the request text followed by a
        /// newline. Any failure while writing is shown in a message box and leaves the page as it
        /// was.
        /// </summary>
        private void buttonSaveRequest_Click(object sender, EventArgs e)
        {
            saveFileDialog.FileName = _productTitle;
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    System.IO.TextWriter _tw = new System.IO.StreamWriter(saveFileDialog.OpenFile());
                    _tw.WriteLine(textBoxRequest.Text);
                    _tw.Close();
                }
                catch (Exception _exception)
                {
                    Elmelio.Dts.Design.ExceptionMessageBox.Show(this, _exception);
                }
            }
        }

        /// <summary>
        /// Loads the whole file into the response box. That fires its TextChanged handler, so Next
        /// turns on when the file is not empty.
        /// </summary>
        private void buttonOpenResponse_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = _productTitle;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    System.IO.TextReader _tr = new System.IO.StreamReader(openFileDialog.OpenFile());
                    string _response = _tr.ReadToEnd();
                    _tr.Close();

                    textBoxActivationResponse.Text = _response;
                }
                catch (Exception _exception)
                {
                    Elmelio.Dts.Design.ExceptionMessageBox.Show(this, _exception);
                }
            }

        }

        #endregion
        #region "Online Registration"

        /// <summary>
        /// Carries the service reply from the worker thread to the UI thread as the worker's
        /// e.Result.
        /// </summary>
        private struct LicenseServiceResult
        {
            internal string License;
            internal Elmelio.Dts.LicenseWebService.LicenseServiceMessage ServiceMessage;
        }

        /// <summary>
        /// Runs on the worker thread. With the override on and no address it uses an empty
        /// WebProxy, and with an address it uses that host and port. Without the override it uses
        /// the system default proxy; if that is null, no proxy or credentials are assigned to the
        /// service.
        /// </summary>
        private LicenseServiceResult OnlineRegistration(string request)
        {
            LicenseServiceResult result = new LicenseServiceResult();
            Elmelio.Dts.LicenseWebService.LicenseServiceMessage message;

            Elmelio.Dts.LicenseWebService.ElmelioLicenseWebService ws = new Elmelio.Dts.LicenseWebService.ElmelioLicenseWebService();

            System.Net.IWebProxy proxy;
            if (_overrideProxy)
            {
                if (_proxyAddress == null || _proxyAddress.Length == 0)
                    proxy = new System.Net.WebProxy();
                else
                    proxy = new System.Net.WebProxy(_proxyAddress, _proxyPort);
            }
            else
            {
                proxy = System.Net.WebRequest.DefaultWebProxy; ;
            }

            if (proxy != null)
            {
                //
                // Configure the credentials used if the
                // configured proxy requires authentication.
                //
                if (_proxyDefaultCredentials)
                {
                    proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                }
                else
                {
                    if (_proxyDomain != null && _proxyDomain.Length > 0)
                        proxy.Credentials = new System.Net.NetworkCredential(_proxyUsername, _proxyPassword, _proxyDomain);
                    else
                        proxy.Credentials = new System.Net.NetworkCredential(_proxyUsername, _proxyPassword);
                }
                ws.Proxy = proxy;
            }

            // A blocking call: the service returns the license and reports its status through
            // message.
            string _license = ws.ClientLicenseRequest(request, out message);

            result.ServiceMessage = message;
            result.License = _license;

            return result;
        }


        #endregion
        #region "Background Worker"

        /// <summary>
        /// Exceptions are wrapped before being rethrown. BackgroundWorker passes the wrapper to
        /// RunWorkerCompleted as e.Error, so the complete page shows the wrapper's message.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string _request = (string)e.Argument;
                e.Result = OnlineRegistration(_request);
            }
            catch (Exception _exception)
            {
                Exception _ex = new Exception("Online activation failed.", _exception);
                throw _ex;
            }
        }


        #endregion
        #region "CompleteSuccess"

        /// <summary>
        /// Runs on the UI thread once the worker ends. On a successful reply the license is written
        /// and Next moves from the progress page to the complete page. Any other outcome builds an
        /// error text from the exception, the service message and a note about a null license, then
        /// still calls Next so the complete page shows the failure.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string _text = "An unexpected error occured during the online activation process. " + Environment.NewLine + Environment.NewLine;
            if (e.Error != null)
            {
                _text += e.Error.Message;
            }
            else if (e.Result != null && e.Result is LicenseServiceResult)
            {
                LicenseServiceResult _result = (LicenseServiceResult)e.Result;

                if (_result.ServiceMessage != null)
                {
                    if (_result.ServiceMessage.Success == true)
                    {
                        WriteLicenseFileComplete(_result.License);
                        wizardCtrl.Next();
                        return;
                    }
                    else
                    {
                        _text += _result.ServiceMessage.Message + Environment.NewLine + Environment.NewLine;
                    }
                }
                // A failed reply with a null license gets both notes appended, while a failed
                // reply that carries a license gets only the service message.
                if (_result.License == null)
                {
                    _text += "Null license response returned." + Environment.NewLine;
                }
            }
            CompletedWithErrors(_text);
            wizardCtrl.Next();
        }

        /// <summary>
        /// Shared by the online and offline paths. Writes the response as the license file, then
        /// revalidates through LicenseManager, so success reflects the installed license rather
        /// than the response text. Any exception, or a failed revalidation, sends its text to
        /// CompletedWithErrors.
        /// </summary>
        private void WriteLicenseFileComplete(string response)
        {
            try
            {
                _support.WriteLicenseFile(_type, response);

                string _message;
                if (LicenseValidate(_type, _instance, out _message))
                {
                    _completeSuccess = true;
                    textBoxCompleteMessage.Text = _message;
                    wizardPageComplete.Title = "Activation Completed";
                    textBoxCompleteMessage.Text = "Activation has completed successfully." + Environment.NewLine + Environment.NewLine + _message;
                    imageControlCompleteMessage.BackgroundImage = global::Elmelio.Dts.Properties.Resources.InformationSymbol;
                }
                else
                {
                    CompletedWithErrors(_message);
                }
            }
            catch (System.FormatException _exception)
            {
                CompletedWithErrors("An unexpected error occured whilst processing the activation response." + Environment.NewLine +
                    Environment.NewLine + "Format of license response was incorrect. " + _exception.Message.Replace("a Base-64", "encoded"));
            }
            catch (Exception _exception)
            {
                CompletedWithErrors("An unexpected error occured whilst processing the activation response." + Environment.NewLine + Environment.NewLine + _exception.Message);
            }
        }

        /// <summary>
        /// Clears the success flag, so the complete page re-enables Back and the user can return
        /// and retry.
        /// </summary>
        private void CompletedWithErrors(string errorText)
        {
            _completeSuccess = false;
            textBoxCompleteMessage.Text = errorText;
            wizardPageComplete.Title = "Activation Failed";
            imageControlCompleteMessage.BackgroundImage = global::Elmelio.Dts.Properties.Resources.ErrorSymbol;
        }


        #endregion

        /// <summary>
        /// Opens the clicked link through the shell. The link span is cut from the label text and
        /// lower-cased. Spans containing "activation" or "trial" are swapped for fixed page
        /// addresses, and any other span opens as written. Failures are ignored.
        /// </summary>
        private void HyperLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel _l = sender as LinkLabel;
                if (_l != null)
                {
                    string _target = _l.Text.Substring(e.Link.Start, e.Link.Length).ToLowerInvariant();
                    if (_target.Contains("activation"))
                    {
                        _target = "http://www.shop.example/license.aspx";
                    }
                    else if (_target.Contains("trial"))
                    {
                        _target = "http://www.shop.example/trial.aspx";
                    }

                    System.Diagnostics.Process.Start("\"" + _target + "\"");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds Ctrl+A select-all to the request and response boxes, which are the two controls
        /// wired to this handler.
        /// </summary>
        private void TextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBox)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        /// <summary>
        /// Filters typing in the serial box and inserts dashes. The listed key codes and characters
        /// pass through to the box unhandled, and so do dashes. Letters and digits type normally,
        /// except at caret positions 3, 8 and 13, where the key's character plus a dash is added to
        /// the end of the text with the selection removed. Any other key is swallowed.
        /// </summary>
        private void textBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Writes each key to the debug output; Debug.WriteLine has no effect in release
            // builds.
            System.Diagnostics.Debug.WriteLine(String.Format("{0} {1}", e.KeyChar, Convert.ToInt32(e.KeyChar)));

            int key = Convert.ToInt32(e.KeyChar);
            //Allow selection, copy and paste but disable the rest.
            if (key == 3 || key== 22 || key == 24)
                return;
            //Backspace / BS
            if (!(
                e.KeyChar != (char)8 &&
                e.KeyChar != '.' &&
                e.KeyChar != (char)37 &&
                e.KeyChar != (char)39 &&
                e.KeyChar != (char)36 &&
                e.KeyChar != (char)35
                ))
                return;

            //Allow dash insert at correct position - dash
            if (e.KeyChar == '-')
                return;

            if (System.Char.IsDigit(e.KeyChar) || System.Char.IsLetter(e.KeyChar))
            {
                if (textBoxSerialNumber.SelectionStart == 3 ||
                    textBoxSerialNumber.SelectionStart == 8 ||
                    textBoxSerialNumber.SelectionStart == 13)
                {
                    // Example: text "ABC" with the caret at 3 and key "D" becomes "ABCD-" with the
                    // caret at 5. Setting e.Handled stops the box from inserting the character a
                    // second time.
                    textBoxSerialNumber.Text = textBoxSerialNumber.Text.Remove(textBoxSerialNumber.SelectionStart, textBoxSerialNumber.SelectionLength) + e.KeyChar + "-";
                    textBoxSerialNumber.SelectionStart = textBoxSerialNumber.Text.Length;
                    e.Handled = true;
                }
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Copies the whole request to the clipboard as plain text.
        /// </summary>
        private void buttonCopyRequest_Click(object sender, EventArgs e)
        {
            textBoxRequest.SelectAll();
            System.Windows.Forms.Clipboard.SetText(textBoxRequest.SelectedText, System.Windows.Forms.TextDataFormat.Text );
        }

        private void buttonPasteResponse_Click(object sender, EventArgs e)
        {
            try
            {
                // Only text content replaces the response box; any clipboard failure is ignored
                // and leaves the box unchanged.
                if (System.Windows.Forms.Clipboard.ContainsText())
                    textBoxActivationResponse.Text = System.Windows.Forms.Clipboard.GetText();
            }
            catch
            {
            }
        }
    }
}
