// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// The public properties of a host object's type, read and written by reflection.
    /// </summary>
    public class DtsProperties
    {
        private readonly List<DtsProperty> _properties;

        internal DtsProperties(Type type)
        {
            _properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => new DtsProperty(p)).ToList();
        }

        public DtsProperty this[string name]
        {
            get
            {
                DtsProperty property = _properties.Find(p => p.Name == name);
                if (property == null)
                {
                    throw new ArgumentException(string.Format("The property {0} does not exist.", name));
                }
                return property;
            }
        }

        public int Count
        {
            get { return _properties.Count; }
        }
    }

    public class DtsProperty
    {
        private readonly PropertyInfo _property;

        internal DtsProperty(PropertyInfo property)
        {
            _property = property;
        }

        public string Name
        {
            get { return _property.Name; }
        }

        /// <summary>
        /// The TypeCode of the property's type (an enum gives its underlying type's code).
        /// </summary>
        public TypeCode Type
        {
            get { return System.Type.GetTypeCode(_property.PropertyType); }
        }

        public object GetValue(object o)
        {
            return _property.GetValue(o, null);
        }

        public void SetValue(object o, object value)
        {
            _property.SetValue(o, value, null);
        }
    }
}
