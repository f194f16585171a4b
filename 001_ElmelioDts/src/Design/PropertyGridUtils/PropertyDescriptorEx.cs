/*
 * Shows a property in a grid under the display name, description, category, read-only and
 * browsable state held by a PropertyAttributes object, while leaving everything else to the
 * wrapped descriptor. Display metadata comes from the attributes object each time it is read. Type
 * information, the converter, the editor and every value read, write and reset pass straight to
 * the wrapped descriptor, so the grid handles the value as it would for the unwrapped property.
 */
using System;
using System.ComponentModel;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region PropertyDescriptorEx

    /// <summary>
    /// Wraps a property descriptor so that the grid shows the display name, description,
    /// category, read-only and browsable state resolved in PropertyAttributes. Values are read and
    /// written through the wrapped descriptor.
    /// </summary>
    public class PropertyDescriptorEx : PropertyDescriptor
    {
        private PropertyDescriptor _descriptor;
        private PropertyAttributes _attributes;

        /// <summary>
        /// Passing the descriptor to the base constructor gives the wrapper the same property name
        /// and attribute set; the overrides below replace only what the grid displays.
        /// </summary>
        public PropertyDescriptorEx(PropertyDescriptor descriptor, PropertyAttributes attributes)
            : base(descriptor)
        {
            _descriptor = descriptor;
            _attributes = attributes;
        }

        #region overridden properties

        /// <summary>
        /// These five getters never consult the wrapped descriptor, so its own display name,
        /// description, category, read-only and browsable settings are hidden.
        /// </summary>
        public override string DisplayName
        {
            get { return _attributes.DisplayName; }
        }

        public override string Description
        {
            get { return _attributes.Description; }
        }

        public override string Category
        {
            get { return _attributes.Category; }
        }

        public override bool IsReadOnly
        {
            get { return _attributes.IsReadOnly; }
        }

        public override bool IsBrowsable
        {
            get { return _attributes.IsBrowsable; }
        }

        /// <summary>
        /// Taken from the wrapped descriptor so that values are typed and converted exactly as for
        /// the original property.
        /// </summary>
        public override Type ComponentType
        {
            get { return _descriptor.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return _descriptor.PropertyType; }
        }

        public override TypeConverter Converter
        {
            get { return _descriptor.Converter; }
        }
        #endregion

        #region overridden methods

        /// <summary>
        /// Each value call forwards the same component unchanged; the wrapper stores no value of
        /// its own.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return _descriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return _descriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _descriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            _descriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _descriptor.ShouldSerializeValue(component);
        }

        /// <summary>
        /// The editor is chosen by the wrapped descriptor, not from PropertyAttributes.
        /// </summary>
        public override object GetEditor(Type editorBaseType)
        {
            return _descriptor.GetEditor(editorBaseType);
        }
        #endregion
    }

    #endregion
}
