/*
 * Placed on a class or interface to name the resource base that PropertiesDeluxeTypeConverter
 * reads for its properties, unless a property's GlobalizedPropertyAttribute gives its own
 * BaseName.
 */
using System;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region GlobalizedTypeAttribute

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class GlobalizedTypeAttribute : Attribute
    {
        #region private variables

        private string baseName;
        #endregion

        #region public members

        #region BaseName

        public string BaseName
        {
            get { return baseName; }
            set { baseName = value; }
        }
        #endregion

        #endregion
    }

    #endregion
}
