/*
 * Exposes an error message string taken from the assembly's resources.
 */
namespace Elmelio.Dts.Component
{
	public class CommonResources
	{
		public CommonResources()
		{
		}

		public static string ErrorComponentLicenseNotFound		= Elmelio.Dts.Properties.Resources.ErrorComponentLicenseNotFound;		
	}
}
