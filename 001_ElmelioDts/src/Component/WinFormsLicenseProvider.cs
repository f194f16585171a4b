using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.ComponentModel;

namespace Elmelio.Dts.Component
{
	/// <summary>
	/// The set of schemes supported by the <c>LicenseProvider</c>		
	/// </summary>
	public enum LicenseScheme
	{
		/// <summary>
		/// Per Instance licensing
		/// </summary>
		PerInstance,
		/// <summary>
		/// One License for multiple instances that applies solely to designtime
		/// </summary>
		PerMultiDesignTimeInstances, //Per 'n' instances not enforced at runtime,
		/// <summary>
		/// No license checking at all
		/// </summary>
		NoScheme
		};
	/// <summary>
	/// This attribute determines what licensing scheme the assembly supports
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class AssemblyLicenseAttribute : Attribute
	{
		private LicenseScheme _licenseScheme = LicenseScheme.NoScheme;
		/// <summary>
		/// Stays null when the one-argument constructor is used.
		/// </summary>
		private string _licenseFileName = null;

		/// <summary>
		/// Defines the license scheme without defining a LicenseProvider
		/// </summary>
		/// <param name="licenseScheme">Enumerates the available license schemes</param>
		public AssemblyLicenseAttribute(LicenseScheme licenseScheme)
		{
			// No license file is recorded with this form.
			_licenseScheme = licenseScheme;
		}

		/// <summary>
		/// Defines the license scheme and the file for the attribute 
		/// </summary>
		/// <param name="licenseScheme">Enumerats the available license schemes</param>
		/// <param name="licenseFileName">License File</param>
		public AssemblyLicenseAttribute(LicenseScheme licenseScheme, string licenseFileName)
		{
			_licenseScheme = licenseScheme;
			_licenseFileName = licenseFileName;
		}

		/// <summary>
		/// The current license scheme
		/// </summary>
		public LicenseScheme LicenseScheme{get{return _licenseScheme;}}

		/// <summary>
		/// The license file, if any
		/// </summary>
		public string LicenseFileName{get{return _licenseFileName;}}
	}

}
