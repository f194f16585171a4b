using System;
using System.ComponentModel;

using Elmelio.Dts.Design.PropertyHelp;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
	internal class StandardValuesSupport
	{
		/// <summary>
		/// Returns null, meaning no list, when there is no instance or the instance offers no
		/// IGetStandardValues.
		/// </summary>
		internal static TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (context == null || context.Instance == null)
				return null;

			IGetStandardValues getStdValues = GetIGetStandardValues(context);
			if (getStdValues == null)
				return null;

			return getStdValues.GetStandardValues(context.PropertyDescriptor);
		}

		internal static bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// With no provider there is no list, so the value is typed freely.
			IGetStandardValues getStdValues = GetIGetStandardValues(context);
			if (getStdValues == null) 
				return false;

			return getStdValues.GetStandardValuesExclusive(context);
		}

		private static IGetStandardValues GetIGetStandardValues(ITypeDescriptorContext context)
		{
			if (context == null || context.Instance == null)
				return null;
			

			// The instance itself may implement the interface; otherwise the designer wrapper is
			// unpacked below.
			IGetStandardValues getStdValues = context.Instance as IGetStandardValues;
			if (getStdValues == null)
			{
				//If we are in the Designer host, we may need to cast differently;
				//this may change in the future and will be checked by each release
				// of our component
				string instanceTypeName = context.Instance.GetType().FullName;
				if (instanceTypeName == 
                    "Microsoft.DataWarehouse.VsIntegration.Designer.Host.ContainerSelectionTypeDescriptor")
				{
					// The designer can return the grid COM object that is wrapped and returned
					// as a property; we can get at it that way
					System.Reflection.PropertyInfo[] props = 
                              context.Instance.GetType().GetProperties();
					// Reads the third public property of the wrapper. Only a TaskHost found there
					// is used, and its inner object supplies the values.
					Microsoft.SqlServer.Dts.Runtime.TaskHost th = props[2].GetValue(context.Instance, null) as Microsoft.SqlServer.Dts.Runtime.TaskHost;
					if ( th != null)
					{
						getStdValues = th.InnerObject as IGetStandardValues;
					}
				}
			}
			return getStdValues;
		}
	}


	/// <summary>
	/// Converter that produces a lookup-type list from an object that implements the
	/// IGetStandardValues interface.
	/// </summary>
	public class TaskStandardValuesStringConverter : System.ComponentModel.StringConverter
	{

		/// <summary>
		/// Will our converter produce a StandardValuesCollection list?
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Always true. When the instance gives no provider, GetStandardValues returns null
			// instead.
			return true;
		}

		/// <summary>
		/// Produce the StandardValuesCollection list, calling on the
		/// instance held by the ITypeDescriptorContext
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return StandardValuesSupport.GetStandardValues(context);
		}

		/// <summary>
		/// Are items in the dropdown list the only options?
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return StandardValuesSupport.GetStandardValuesExclusive(context);
		}


	}
}
