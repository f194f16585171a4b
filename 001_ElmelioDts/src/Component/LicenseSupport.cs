using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;

namespace Elmelio.Dts.Component
{
    /// <summary>
    /// Builds activation requests, stores activation responses where <see cref="LibraryLicenseProvider"/>
    /// reads them, and words licence information for display.
    /// </summary>
    public class LicenseSupport
    {
        public LicenseSupport()
        {
        }

        #region Request and response

        /// <summary>
        /// The activation request: XML naming the product, the licensed type and its version, the
        /// serial number and the organisation; Base-64 encoded when encoding is set.
        /// </summary>
        public static string GenerateLicenseRequest(Type type, string productTitle, string serialNumber, string organisation, bool encoding)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("LicenseRequest");
            document.AppendChild(root);
            root.AppendChild(document.CreateElement("Product")).InnerText = productTitle;
            root.AppendChild(document.CreateElement("Component")).InnerText = type.FullName;
            root.AppendChild(document.CreateElement("Version")).InnerText = type.Assembly.GetName().Version.ToString();
            root.AppendChild(document.CreateElement("SerialNumber")).InnerText = serialNumber;
            root.AppendChild(document.CreateElement("Organisation")).InnerText = organisation;

            string request = document.OuterXml;
            if (encoding)
                request = Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
            return request;
        }

        /// <summary>
        /// Decodes the Base-64 activation response and writes it as the type's licence file. A
        /// response that is not Base-64 throws FormatException and writes nothing.
        /// </summary>
        public void WriteLicenseFile(Type type, string response)
        {
            byte[] data = Convert.FromBase64String(response);

            string fileName = LibraryLicenseProvider.GetLicenseFileName(type);
            if (fileName == null)
                throw new LicenseException(type, null, CommonResources.ErrorComponentLicenseNotFound);
            File.WriteAllBytes(fileName, data);
        }

        #endregion
        #region Information text

        /// <summary>
        /// Whom a verified licence was issued to.
        /// </summary>
        public static string GetLicenseInformationText(SignedLicense license)
        {
            return "Licensed to: " + license.Licensee;
        }

        /// <summary>
        /// The edition for the scheme, then the licensee, or that the product is not activated when
        /// no licence is given.
        /// </summary>
        public static string GetLicenseInformationText(LicenseScheme scheme, SignedLicense license)
        {
            string edition;
            switch (scheme)
            {
                case LicenseScheme.PerInstance:
                    edition = "Licensed Product";
                    break;
                case LicenseScheme.PerMultiDesignTimeInstances:
                    edition = "Licensed Product (design time)";
                    break;
                default:
                    edition = "Free Product";
                    break;
            }

            return "Edition: " + edition + "\r\n" + (license == null ? "Not activated" : GetLicenseInformationText(license));
        }

        #endregion
    }
}
