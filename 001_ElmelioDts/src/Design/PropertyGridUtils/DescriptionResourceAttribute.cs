using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
	public class DescriptionResourceAttribute : DescriptionAttribute
	{
		private string _resourceString;

		/// <summary>
		/// Constructor: Reads the associated description text from the properties resource file.
		/// </summary>
		/// <param name="resourceName">The name of the resource.</param>
		public DescriptionResourceAttribute(string resourceName) : base()
		{
			_resourceString = resourceName;
			// The description is read once, when the attribute is created, from the library's
			// properties resources (the grid creates attributes through reflection, so the calling
			// assembly is never the one that declares the property).
			ResourceManager resManager = Elmelio.Dts.Properties.Resources.ResourceManager;
			this.DescriptionValue = resManager.GetString(resourceName);
		}

	}

}
