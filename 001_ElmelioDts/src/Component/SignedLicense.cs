using System.ComponentModel;

namespace Elmelio.Dts.Component
{
    /// <summary>
    /// A licence whose data the vendor signed and <see cref="LibraryLicenseProvider"/> verified.
    /// </summary>
    public sealed class SignedLicense : License
    {
        #region Private fields

        private string _licensee;
        private string _licenseKey;

        #endregion
        #region Constructor

        /// <summary>
        /// Made only by the provider, once the signature has verified.
        /// </summary>
        internal SignedLicense(string licensee, string licenseKey)
        {
            _licensee = licensee;
            _licenseKey = licenseKey;
        }

        #endregion
        #region Properties

        /// <summary>
        /// The organisation the licence was issued to.
        /// </summary>
        public string Licensee
        {
            get { return _licensee; }
        }

        /// <summary>
        /// The signed licence data.
        /// </summary>
        public override string LicenseKey
        {
            get { return _licenseKey; }
        }

        #endregion

        public override void Dispose()
        {
        }
    }
}
