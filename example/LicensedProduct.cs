using System.ComponentModel;
using Elmelio.Dts.Component;

// The example assembly stands for a licensed product: its licence is the file named here, in the
// common licence folder (RuntimeHelper.CommonApplicationLicenseFolder).
[assembly: AssemblyLicense(LicenseScheme.PerInstance, "Elmelio.Dts.Example.lic")]

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// Stands for a licensed product that would call the library: it validates its licence when
    /// constructed, and the register command activates it.
    /// </summary>
    [LicenseProvider(typeof(LibraryLicenseProvider))]
    public class LicensedProduct
    {
        public LicensedProduct()
        {
            LicenseManager.Validate(typeof(LicensedProduct), this);
        }
    }
}
