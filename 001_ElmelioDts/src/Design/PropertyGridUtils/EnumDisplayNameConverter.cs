using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Elmelio.Dts.Design.PropertyGridUtils
{

    #region EnumDisplayNameAttribute

    /// <summary>
    /// Placed on enum members to give the text shown in place of the member name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDisplayNameAttribute : Attribute
    {
        #region private variables

        private string _displayName;
        #endregion

        #region constructor

        public EnumDisplayNameAttribute(string displayName)
        {
            _displayName = displayName;
        }
        #endregion

        #region public members

        public string DisplayName
        {
            get { return _displayName; }
        }
        #endregion
    }


    #endregion

    #region EnumDisplayNameConverter

    /// <summary>
    /// Shows enum members by their EnumDisplayNameAttribute text and maps that text back to the
    /// enum value.
    /// </summary>
    public class EnumDisplayNameConverter : EnumConverter
    {
        #region private variables

        private Type _type;
        #endregion
        #region public methods

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Values from StandardValuesSupport take precedence. The enum's own values are used
            // only when it returns null.
            StandardValuesCollection svc = StandardValuesSupport.GetStandardValues(context);
            if (svc == null)
                svc = base.GetStandardValues(context);

            return svc;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Falls back to ToString() when the member has no display attribute, or when the value
        /// is no single member (a flags combination or an undefined number).
        /// </summary>
        internal static string GetEnumDisplayName(Enum value)
        {
            return GetEnumDisplayName(value.GetType(), value.ToString());
        }

        /// <summary>
        /// The name itself is returned when no attribute is present or when it is no member name
        /// of the enum type.
        /// </summary>
        internal static string GetEnumDisplayName(Type value, string name)
        {
            FieldInfo fieldInfo = value.GetField(name);
            EnumDisplayNameAttribute[] attribs = fieldInfo == null ? new EnumDisplayNameAttribute[0] : (EnumDisplayNameAttribute[])fieldInfo.GetCustomAttributes(typeof(EnumDisplayNameAttribute), false);

            return attribs.Length > 0 ? attribs[0].DisplayName : name;
        }

        /// <summary>
        /// Accepts either the display text or the member name, and the first field in declaration
        /// order that matches wins. When nothing matches, the input string itself is returned, so
        /// callers may receive a string instead of an enum value.
        /// </summary>
        internal static object GetEnumValue(Type value, string description)
        {
            FieldInfo[] fieldInfos = value.GetFields();

            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                EnumDisplayNameAttribute[] attribs = (EnumDisplayNameAttribute[])fieldInfo.GetCustomAttributes(typeof(EnumDisplayNameAttribute), false);

                //	See if the enum has an Enum Attribute
                if (attribs.Length > 0)
                {
                    //	If the enum attribute value matches the enum value (string) that is being searched for,
                    //  then we have a winner
                    if (attribs[0].DisplayName == description)
                    {
                        return fieldInfo.GetValue(fieldInfo.Name);
                    }
                }

                //	If the name of the field matches the enum value (string) that is being searched for,
                //  then we have a winner.
                if (fieldInfo.Name == description)
                {
                    return fieldInfo.GetValue(fieldInfo.Name);
                }
            }
            return description;
        }

        #endregion

        #region constructor

        /// <summary>
        /// The type is kept because string input carries no enum type to look fields up on.
        /// </summary>
        public EnumDisplayNameConverter(Type type) : base(type)
        {
            _type = type;
        }
        #endregion

        #region ConvertTo
        public override object ConvertTo(
            ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (value is Enum && destinationType == typeof(string))
            {
                //	We are asked to convert an enum value to string
                return GetEnumDisplayName((Enum)value);
            }
            else
                if ((value is string) && (destinationType == typeof(string)))
                {
                    //	We are asked to convert an enum.value to string.
                    //  Need to look over the enum and see if the [enum.value] has a matching string
                    return GetEnumDisplayName(_type, (string)value);
                }
                else
                    return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
        #region ConvertFrom
        /// <summary>
        /// A string is resolved by display text or member name. An Enum value comes back as its
        /// display text, not as a value.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            if (value is string)
            {
                //	We are being asked to convert a string to an enum value
                return GetEnumValue(_type, (string)value);
            }
            else
                if (value is Enum)
                {
                    //	We are being asked to convert an enum value to a string
                    return GetEnumDisplayName((Enum)value);
                }
                else
                    return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }

    #endregion
}
