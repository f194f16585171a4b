namespace Elmelio.Dts.Design.PropertyHelp
{
	using System;
	using Microsoft.SqlServer.Dts.Pipeline;
	using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

	/// <summary>
	/// Creates a property Bag with Custom properties from the IDTSComponentMetaData100
	/// </summary>
	public class ComponentPropertyBag : PropertyTable
	{
		private IDTSComponentMetaData100 _componentMetaData;

		/// <summary>
		/// Create a PropertyTable from the CustomPropertyCollection of the IDTSComponentMetaData interface.
		/// </summary>
		/// <param name="componentMetaData">An instance of IDTSComponentMetaData object with custom properties</param>
		[CLSCompliant(false)]
		public ComponentPropertyBag(IDTSComponentMetaData100 componentMetaData) : base()
		{
			_componentMetaData = componentMetaData;

			IDTSCustomPropertyCollection100 customProperties = _componentMetaData.CustomPropertyCollection;

			foreach (IDTSCustomProperty100 customProperty in customProperties)
			{
				// Every spec is typed as string, whatever the value's type. The converter and
				// editor names come from the custom property itself.
				PropertySpec propertySpec = new PropertySpec(customProperty.Name, typeof(string));
				propertySpec.Description = customProperty.Description;
				propertySpec.ConverterTypeName = customProperty.TypeConverter;
				propertySpec.EditorTypeName = customProperty.UITypeEditor;
				int r = Properties.Add(propertySpec);
				this[r] = customProperty.Value;
			}
		}

		/// <summary>
		/// This will update the components CustomPropertyCollection with the details of all the custom properties from the Bag.
		/// </summary>
		internal void UpdateComponent()
		{
			for (int i = 0; i < Properties.Count; i++)
			{
				// Values are written back by position, so bag entry i must still be custom
				// property i. The constructor adds them in collection order.
				_componentMetaData.CustomPropertyCollection[i].Value = base[i];
			}
		}
	}
}
