using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// An object whose properties are the specs in Properties rather than members of its class.
    /// A property grid reads and writes them through OnGetValue and OnSetValue, which derived
    /// classes override to store the values.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        private PropertySpecCollection _properties;

        public PropertyBag()
        {
            _properties = new PropertySpecCollection();
        }

        public PropertySpecCollection Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Called when a property value is read; set e.Value to supply it.
        /// </summary>
        protected internal virtual void OnGetValue(PropertySpecEventArgs e)
        {
        }

        /// <summary>
        /// Called when a property value is written; e.Value holds the new value.
        /// </summary>
        protected internal virtual void OnSetValue(PropertySpecEventArgs e)
        {
        }

        #region ICustomTypeDescriptor Members

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// One descriptor per spec, carrying the spec's category, description, editor and
        /// converter as attributes. Specs without a category or description get the grid defaults.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            ArrayList descriptors = new ArrayList();

            for (int i = 0; i < _properties.Count; i++)
            {
                PropertySpec spec = _properties[i];
                ArrayList attrs = new ArrayList();

                if (spec.Category != null)
                    attrs.Add(new CategoryAttribute(spec.Category));

                if (spec.Description != null)
                    attrs.Add(new DescriptionAttribute(spec.Description));

                if (!string.IsNullOrEmpty(spec.EditorTypeName))
                    attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(UITypeEditor)));

                if (!string.IsNullOrEmpty(spec.ConverterTypeName))
                    attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));

                descriptors.Add(new PropertySpecDescriptor(spec, this, spec.Name, (Attribute[])attrs.ToArray(typeof(Attribute))));
            }

            return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
