using System;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region GlobalizedPropertyAttribute

    /// <summary>
    /// Names the resource keys of one property's localized display name, description and
    /// category, and optionally the resource base name, in place of the defaults taken from the
    /// type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class GlobalizedPropertyAttribute : Attribute
    {
        #region private variables

        private string displayNameId;
        private string descriptionId;
        private string categoryId;
        private string baseName;
        #endregion

        #region public members

        public string DisplayNameId
        {
            get { return displayNameId; }
            set { displayNameId = value; }
        }

        public string DescriptionId
        {
            get { return descriptionId; }
            set { descriptionId = value; }
        }

        public string CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        public string BaseName
        {
            get { return baseName; }
            set { baseName = value; }
        }
        #endregion
    }

    #endregion
}
