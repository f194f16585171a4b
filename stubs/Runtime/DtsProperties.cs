// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// The public properties of a host object's type (for a task host, of the host's and its
    /// task's types), read and written by reflection.
    /// </summary>
    public class DtsProperties
    {
        private readonly List<DtsProperty> _properties;

        internal DtsProperties(params Type[] types)
        {
            _properties = types.SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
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

        public PropertyEnumerator GetEnumerator()
        {
            return new PropertyEnumerator(_properties);
        }
    }

    public class PropertyEnumerator : ListEnumerator<DtsProperty>
    {
        internal PropertyEnumerator(List<DtsProperty> properties)
            : base(properties)
        {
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

        /// <summary>
        /// True when the property can be written.
        /// </summary>
        public bool Set
        {
            get { return _property.GetSetMethod() != null; }
        }

        public object GetValue(object o)
        {
            return _property.GetValue(Owner(o), null);
        }

        public void SetValue(object o, object value)
        {
            _property.SetValue(Owner(o), value, null);
        }

        /// <summary>
        /// The expression set on this property of a task host; null when none is set.
        /// </summary>
        public string GetExpression(object o)
        {
            TaskHost host = o as TaskHost;
            return host == null ? null : host.GetExpression(Name);
        }

        /// <summary>
        /// A property of a task host's task is read and written on the task.
        /// </summary>
        private object Owner(object o)
        {
            TaskHost host = o as TaskHost;
            return host != null && !_property.DeclaringType.IsInstanceOfType(host) ? host.InnerObject : o;
        }
    }
}
