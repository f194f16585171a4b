using System;
using System.Reflection;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region PropertyAttributesProviderAttribute

    /// <summary>
    /// Names a public method of the grid object that adjusts a property's PropertyAttributes
    /// (for example its display name) each time the grid rows are built.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyAttributesProviderAttribute : Attribute
    {
        private string _methodName;

        public PropertyAttributesProviderAttribute(string methodName)
        {
            _methodName = methodName;
        }

        /// <summary>
        /// Returns the public method of that name on the target's type, or null when there is none.
        /// </summary>
        public MethodInfo GetPropertyAttributesProvider(object target)
        {
            return target.GetType().GetMethod(_methodName, new Type[] { typeof(PropertyAttributes) });
        }
    }

    #endregion
}
