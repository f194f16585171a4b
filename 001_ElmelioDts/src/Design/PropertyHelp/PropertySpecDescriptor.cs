namespace Elmelio.Dts.Design.PropertyHelp
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// This class returns property descriptors for specific property spec.
	/// </summary>
	internal class PropertySpecDescriptor : PropertyDescriptor
	{
		PropertyBag bag;
		PropertySpec item;

		/// <summary>
		/// Creates new property descriptor.
		/// </summary>
		public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, string name, Attribute[] attrs) : base(name, attrs)
		{
			this.bag = bag;
			this.item = item;
		}

		/// <summary>
		/// Getcomponent type field.
		/// </summary>
		public override Type ComponentType
		{
			get
			{
				return item.GetType();
			}
		}
		
		/// <summary>
		/// Returns 'read only' field according to the item.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				// Read-only status comes only from the attributes given to the constructor.
				return Attributes.Matches(ReadOnlyAttribute.Yes);
			}
		}
		
		/// <summary>
		/// Returns property type.
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				// Type.GetType needs an assembly-qualified name for types outside mscorlib and the
				// calling assembly; otherwise PropertyType is null.
				return Type.GetType(item.TypeName);
			}
		}

		/// <summary>
		/// Determines whether to reset property value.
		/// </summary>
		public override bool CanResetValue(object component) 
		{ 
			if (item.DefaultValue == null) 
				return false; 

			return !item.DefaultValue.Equals(GetValue(component));
		}

		/// <summary>
		/// Gets the property value.
		/// </summary>
		public override object GetValue(object component) 
		{ 
			PropertySpecEventArgs e = new PropertySpecEventArgs(item, null); 
			// The value is whatever the bag's OnGetValue handler puts into the event arguments,
			// and it stays null if nothing sets it.
			bag.OnGetValue(e); 
			return e.Value; 
		} 

		/// <summary>
		/// Resets the property value.
		/// </summary>
		public override void ResetValue(object component) 
		{ 
			SetValue(component, item.DefaultValue);
		} 

		/// <summary>
		/// Sets the property value.
		/// </summary>
		public override void SetValue(object component, object value) 
		{ 
			PropertySpecEventArgs e = new PropertySpecEventArgs(item, value); 
			bag.OnSetValue(e); 
		}

		/// <summary>
		/// Determines whether to serialize property value.
		/// </summary>
		public override bool ShouldSerializeValue(object component) 
		{ 
			object value = GetValue(component);
			// Nothing is serialized when either the default or the current value is null.
			if (item.DefaultValue == null || value == null) 
				return false; 

			return !value.Equals(item.DefaultValue); 
		} 
	}
}
