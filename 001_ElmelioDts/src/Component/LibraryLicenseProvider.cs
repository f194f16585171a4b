using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Elmelio.Dts.Properties;
using Elmelio.Dts.Runtime;

namespace Elmelio.Dts.Component
{
    /// <summary>
    /// The licence provider of the library's controls and of the products built on it. The licensed
    /// type's assembly names the scheme and the licence file with <see cref="AssemblyLicenseAttribute"/>.
    /// A licence file counts only when it holds licence data signed by the vendor, verified against
    /// the vendor's key that this assembly embeds as a resource; only then is a
    /// <see cref="SignedLicense"/> returned.
    /// </summary>
    public class LibraryLicenseProvider : LicenseProvider
    {
        #region Constants

        /// <summary>
        /// Manifest name of the vendor's public key (RSAKeyValue XML) in this assembly.
        /// </summary>
        internal const string KeyResourceName = "Elmelio.Dts.Component.LicenseKey.xml";

        #endregion
        #region LicenseProvider

        /// <summary>
        /// No attribute or NoScheme: a licence is returned without checking. PerMultiDesignTimeInstances
        /// is checked at design time only. Otherwise the licence file must verify; a refusal throws
        /// a LicenseException when allowExceptions is set and returns null when it is not.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            AssemblyLicenseAttribute attribute = (AssemblyLicenseAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(AssemblyLicenseAttribute));
            if (attribute == null || attribute.LicenseScheme == LicenseScheme.NoScheme
                || (attribute.LicenseScheme == LicenseScheme.PerMultiDesignTimeInstances && context.UsageMode == LicenseUsageMode.Runtime))
            {
                return new FreeLicense(type);
            }

            try
            {
                return ReadLicense(type, instance, GetLicenseFileName(type));
            }
            catch (LicenseException)
            {
                if (allowExceptions)
                    throw;
                return null;
            }
        }

        #endregion
        #region Licence file

        /// <summary>
        /// The full name of the licence file that the type's assembly names, in the common licence
        /// folder; null when the assembly names none.
        /// </summary>
        internal static string GetLicenseFileName(Type type)
        {
            AssemblyLicenseAttribute attribute = (AssemblyLicenseAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(AssemblyLicenseAttribute));
            if (attribute == null || attribute.LicenseFileName == null || attribute.LicenseFileName.Length == 0)
                return null;
            return Path.Combine(RuntimeHelper.CommonApplicationLicenseFolder(), attribute.LicenseFileName);
        }

        private static License ReadLicense(Type type, object instance, string fileName)
        {
            if (fileName == null || !File.Exists(fileName))
                throw new LicenseException(type, instance, CommonResources.ErrorComponentLicenseNotFound);

            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            try
            {
                document.Load(fileName);
            }
            catch (XmlException)
            {
                throw new LicenseException(type, instance, Resources.ErrorLicenseXmlLoadSignedXml);
            }

            // The one signature must cover the whole document.
            XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            SignedXml signedXml = new SignedXml(document);
            try
            {
                if (signatures.Count != 1)
                    throw new CryptographicException();
                signedXml.LoadXml((XmlElement)signatures[0]);
                if (signedXml.SignedInfo.References.Count != 1 || ((Reference)signedXml.SignedInfo.References[0]).Uri != "")
                    throw new CryptographicException();
            }
            catch (CryptographicException)
            {
                throw new LicenseException(type, instance, Resources.ErrorLicenseInvalidSignature);
            }

            if (!signedXml.CheckSignature(ReadKey(type, instance)))
                throw new LicenseException(type, instance, Resources.ErrorLicenseSignatureVerifyFailed);

            // The licence is issued for the product title that the request named.
            XmlElement product = document.DocumentElement["Product"];
            XmlElement organisation = document.DocumentElement["Organisation"];
            AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(AssemblyTitleAttribute));
            if (product == null || organisation == null || title == null || product.InnerText != title.Title)
                throw new LicenseException(type, instance, Resources.ErrorLicenseInvalidContext);

            return new SignedLicense(organisation.InnerText, document.OuterXml);
        }

        private static RSA ReadKey(Type type, object instance)
        {
            Stream stream = typeof(LibraryLicenseProvider).Assembly.GetManifestResourceStream(KeyResourceName);
            if (stream == null)
                throw new LicenseException(type, instance, Resources.ErrorLicenseKeyNotFound);
            try
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    RSA key = RSA.Create();
                    key.FromXmlString(reader.ReadToEnd());
                    return key;
                }
            }
            catch (Exception)
            {
                throw new LicenseException(type, instance, Resources.ErrorLicenseXmlExceptionKey);
            }
        }

        #endregion
        #region FreeLicense

        /// <summary>
        /// The licence of a type whose assembly asks for no licence checking.
        /// </summary>
        private sealed class FreeLicense : License
        {
            private string _licenseKey;

            internal FreeLicense(Type type)
            {
                _licenseKey = type.FullName;
            }

            public override string LicenseKey
            {
                get { return _licenseKey; }
            }

            public override void Dispose()
            {
            }
        }

        #endregion
    }
}
