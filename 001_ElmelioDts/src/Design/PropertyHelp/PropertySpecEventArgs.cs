using System;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// Carries the spec and the value of a property being read or written through a PropertyBag.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        private PropertySpec _property;
        private object _value;

        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            _property = property;
            _value = value;
        }

        public PropertySpec Property
        {
            get { return _property; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
