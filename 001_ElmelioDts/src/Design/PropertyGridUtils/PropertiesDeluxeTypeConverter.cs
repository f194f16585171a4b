/*
 * Builds the property list a property grid shows for an object, with each property's display name,
 * description, category and order resolved from attributes and embedded resources. GetProperties
 * builds a PropertyAttributes record for each descriptor. It keeps the browsable ones wrapped in
 * PropertyDescriptorEx and sorts them by PropertyOrderAttribute order, then by display name. Each
 * record is resolved in a fixed sequence: attributes on the property, the resource base name,
 * resource strings with attribute and descriptor fallbacks, an optional provider method on the
 * object, and last the expression marker from DtsUIPropertyGridObjectBase.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Collections;
using System.Reflection;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    #region PropertyOrderAttribute

    /// <summary>
    /// Sort key for GetProperties: lower values come first, and properties without this attribute
    /// count as 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        public int Order
        {
            get { return _order; }
        }
    }

    #endregion

    #region PropertiesDeluxeTypeConverter

    public class PropertiesDeluxeTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Sorting works in two steps. The PropertyAttributes records are sorted with their
        /// CompareTo, and then their Names, not their display names, are passed to
        /// PropertyDescriptorCollection.Sort, which orders the descriptors by that name list. For
        /// example, Server with order 0 and Timeout with order 1 yield Server then Timeout,
        /// whatever their display names.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(value, attributes);
            PropertyDescriptorCollection chosenDescriptors = new PropertyDescriptorCollection(null);
            ArrayList list = new ArrayList();

            foreach (PropertyDescriptor descriptor in descriptors)
            {
                // Browsability is read from the resolved record, so a provider method can hide or
                // show a property.
                PropertyAttributes propertyAttributes = GetPropertyAttributes(descriptor, value);

                //	If property isn't browsable, then ignore it

                if (propertyAttributes.IsBrowsable)
                {
                    list.Add(propertyAttributes);

                    chosenDescriptors.Add(new PropertyDescriptorEx(descriptor, propertyAttributes));
                }
            }

            list.Sort();

            ArrayList sortedPropertyNames = new ArrayList();

            foreach (PropertyAttributes sortedAttributes in list)
            {
                sortedPropertyNames.Add(sortedAttributes.Name);
            }

            return chosenDescriptors.Sort((string[])sortedPropertyNames.ToArray(typeof(string)));
        }

        /// <summary>
        /// Each fallback source only fills a value that earlier sources left null. The provider
        /// method and the expression step run afterwards and may overwrite any value.
        /// </summary>
        private static PropertyAttributes GetPropertyAttributes(PropertyDescriptor propertyDescriptor, object target)
        {
            PropertyAttributes attributes = new PropertyAttributes(propertyDescriptor.Name);

            string globalizedTypeName = null;
            string displayName = null;
            string globalizedDisplayNameId = null;
            string globalizedDescriptionId = null;
            string globalizedCategoryId = null;

            foreach (Attribute attribute in propertyDescriptor.Attributes)
            {
                // Attribute types are matched exactly, so subclasses of these attributes are not
                // recognised. A later attribute of the same type overwrites an earlier one.
                Type type = attribute.GetType();

                if (type.Equals(typeof(DisplayNameAttribute)))
                {
                    displayName = ((DisplayNameAttribute)attribute).DisplayName;
                }

                else if (type.Equals(typeof(GlobalizedPropertyAttribute)))
                {
                    globalizedDisplayNameId = ((GlobalizedPropertyAttribute)attribute).DisplayNameId;

                    globalizedDescriptionId = ((GlobalizedPropertyAttribute)attribute).DescriptionId;

                    globalizedCategoryId = ((GlobalizedPropertyAttribute)attribute).CategoryId;

                    globalizedTypeName = ((GlobalizedPropertyAttribute)attribute).BaseName;
                }

                else if (type.Equals(typeof(PropertyOrderAttribute)))
                {
                    attributes.Order = ((PropertyOrderAttribute)attribute).Order;
                }
            }

            //////////////////////////////////////////////////////////////
            // Get the type's GlobalizedTypeAttribute

            if (globalizedTypeName == null)
            {
                // The type-level attribute is consulted only when the property gave no BaseName.
                // Inherited attributes are included, and when several match, the last one wins.
                foreach (Attribute attribute in propertyDescriptor.ComponentType.GetCustomAttributes(true))
                {
                    if (attribute.GetType().Equals(typeof(GlobalizedTypeAttribute)))
                    {
                        globalizedTypeName = ((GlobalizedTypeAttribute)attribute).BaseName;
                    }
                }

                //////////////////////////////////////////////////////////////
                // If the type does not have a GlobalizedTypeAttribute,
                // use the type's fully-qualified name as the resource base name.

                if (globalizedTypeName == null)
                {
                    // For example, namespace A.B and type C give the base name A.B.C, which is
                    // then looked up as the manifest resource A.B.C.resources.
                    globalizedTypeName = propertyDescriptor.ComponentType.Namespace + "." + propertyDescriptor.ComponentType.Name;
                }
            }

            //////////////////////////////////////////////////////////////
            // Get the assembly in which the type is declared

            Assembly assembly = propertyDescriptor.ComponentType.Assembly;

            //////////////////////////////////////////////////////////////
            // Attempt to load the resource manager

            ResourceManager resourceManager;

            // Checking the manifest first means a missing resource file leaves resourceManager
            // null, so every value falls back to attributes and the descriptor. Otherwise the
            // ResourceManager would throw on the first lookup.
            if (assembly.GetManifestResourceInfo(globalizedTypeName + ".resources") == null)
            {
                resourceManager = null;
            }

            else
            {
                resourceManager = new ResourceManager(globalizedTypeName, assembly);

                //////////////////////////////////////////////////////////////
                // If the PropertyDescriptor is not decorated with a GlobalizedPropertyAttribute, use the
                // propertyDescriptor's name as the name of the resources for DisplayName, Description,
                // and Category

                if (globalizedDisplayNameId == null)
                {
                    // Default keys come from the descriptor's DisplayName and Category, not its
                    // Name. For example, display name Server in category Misc gives
                    // Server.DisplayName, Server.Description and Misc.Category.
                    globalizedDisplayNameId = propertyDescriptor.DisplayName + ".DisplayName";
                }

                if (globalizedDescriptionId == null)
                {
                    globalizedDescriptionId = propertyDescriptor.DisplayName + ".Description";
                }

                if (globalizedCategoryId == null)
                {
                    globalizedCategoryId = propertyDescriptor.Category + ".Category";
                }
            }

            //////////////////////////////////////////////////////////////
            // Get the object's DisplayName or use the PropertyDescriptor's DisplayName if none was set

            if (resourceManager != null)
            {
                // GetString returns null for a missing key, which lets the following fallbacks
                // apply.
                attributes.DisplayName = resourceManager.GetString(globalizedDisplayNameId);
            }

            else
            {
                attributes.DisplayName = null;
            }

            // Display name precedence: the resource string, then DisplayNameAttribute, then the
            // descriptor's own DisplayName.
            if (attributes.DisplayName == null)
            {
                attributes.DisplayName = displayName;
            }

            //////////////////////////////////////////////////////////////
            // If no resourceManager, or the displayName is still null, use propertyDescriptor's

            if (attributes.DisplayName == null)
            {
                attributes.DisplayName = propertyDescriptor.DisplayName;
            }

            //////////////////////////////////////////////////////////////
            // Get the object's Description or use the PropertyDescriptor's Description if none was set

            if (resourceManager != null)
            {
                // Description and category have no attribute step: the resource string is used, or
                // else the descriptor's value.
                attributes.Description = resourceManager.GetString(globalizedDescriptionId);
            }

            else
            {
                attributes.Description = null;
            }

            //////////////////////////////////////////////////////////////
            // If no resourceManager, or the description is still null, use propertyDescriptor's

            if (attributes.Description == null)
            {
                attributes.Description = propertyDescriptor.Description;
            }

            //////////////////////////////////////////////////////////////
            // Get the object's Category or use the PropertyDescriptor's Category if none was set

            if (resourceManager != null)
            {
                attributes.Category = resourceManager.GetString(globalizedCategoryId);
            }

            else
            {
                attributes.Category = null;
            }

            //////////////////////////////////////////////////////////////
            // If no resourceManager, or the category is still null, use propertyDescriptor's

            if (attributes.Category == null)
            {
                attributes.Category = propertyDescriptor.Category;
            }

            //////////////////////////////////////////////////////////////
            // Get other property attributes from the PropertyDescriptor directly

            attributes.IsReadOnly = propertyDescriptor.IsReadOnly;

            // Copied before the provider runs, so the provider sees these defaults and may change
            // them.
            attributes.IsBrowsable = propertyDescriptor.IsBrowsable;

            //////////////////////////////////////////////////////////////
            // Gets a reference to what will set these PropertyAttributes from a provider

            PropertyAttributesProviderAttribute providerAttribute = (PropertyAttributesProviderAttribute)propertyDescriptor.Attributes[
                typeof(PropertyAttributesProviderAttribute)];

            // The attribute picks a method on the target object. That method is invoked with the
            // record to adjust, and a null method skips this step.
            if (providerAttribute != null)
            {
                MethodInfo providerMethod = providerAttribute.GetPropertyAttributesProvider(target);

                if (providerMethod != null)
                {
                    providerMethod.Invoke(target, new object[] { attributes });
                }
            }

            // Runs last so that the expression label is appended to whatever description the
            // provider left.
            IsExpression(target, ref attributes);

            return attributes;
        }

        /// <summary>
        /// Sets and returns the flag, which is true only for a DtsUIPropertyGridObjectBase whose
        /// Expressions reports this property Name. Going through the IsExpression setter also adds
        /// or removes the description label.
        /// </summary>
        public static bool IsExpression(object component, ref PropertyAttributes propertyAttributes)
        {
            DtsUIPropertyGridObjectBase propertyGridObject = component as DtsUIPropertyGridObjectBase;

            if (propertyGridObject != null && propertyGridObject.Expressions.IsExpression(propertyAttributes.Name))
                propertyAttributes.IsExpression = true;
            else
                propertyAttributes.IsExpression = false;

            return propertyAttributes.IsExpression;
        }
    }
    #endregion
    #region PropertyAttributes
    
    /// <summary>
    /// Resolved grid metadata for one property, keyed by the descriptor Name and ordered by Order,
    /// then DisplayName, for GetProperties.
    /// </summary>
    public class PropertyAttributes : IComparable
    {
        private string            name;

        private bool              isBrowsable;
        private bool              isReadOnly;
        private string            displayName;
        private string            description;
        private string            category;
        /// <summary>
        /// Stays 0 when no PropertyOrderAttribute is present.
        /// </summary>
        private int               order;
        private bool              isExpression;
        private Type              editorType;
        private InputTypeAttribute inputType;
        private Type              typeConverterType;

        public PropertyAttributes( string name )
        {
            this.name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public bool IsBrowsable
        {
            get
            {
                return isBrowsable;
            }

            set
            {
                isBrowsable = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                isReadOnly = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }

            set
            {
                displayName = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        public string Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
            }
        }

        public int Order
        {
            get
            {
                return order;
            }

            set
            {
                order = value;
            }
        }

        public Type EditorType
        {
            get
            {
                return editorType;
            }

            set
            {
                editorType = value;
            }
        }

        public InputTypeAttribute InputType
        {
            get
            {
                return inputType;
            }

            set
            {
                inputType = value;
            }
        }

        /// <summary>
        /// The setter keeps the label in step with the flag. True appends " [Expression Set]" once,
        /// so "Server name" becomes "Server name [Expression Set]", and false strips the label and
        /// trailing spaces again. The EndsWith checks make repeated assignments leave the text
        /// unchanged.
        /// </summary>
        internal bool IsExpression
        {
            get { return isExpression; }
            set
            {
                string expressionLabel = "[Expression Set]";

                isExpression = value;

                if (isExpression && !description.EndsWith(expressionLabel))
                    description = string.Format("{0} {1}", description, expressionLabel);
                else if (!isExpression && description.EndsWith(expressionLabel))
                    description = description.Remove(description.Length - expressionLabel.Length).TrimEnd();
            }
        }

        public Type TypeConverterType
        {
            get { return typeConverterType; }
            set { typeConverterType = value; }
        }

        internal string Expression
        {
            get { return this.Expression; }
        }

        /// <summary>
        /// Lower Order sorts first. Equal orders compare display names with string.Compare, which
        /// is culture-sensitive and puts null before any text. For unequal orders only -1 or 1 is
        /// returned, never the difference of the two values.
        /// </summary>
        public int CompareTo(Object obj)
        {
            PropertyAttributes toCompare = (PropertyAttributes)obj;

            if (order == toCompare.order)
            {
                return string.Compare(displayName, toCompare.displayName);
            }
            else
            {
                return order < toCompare.order ? -1 : 1;
            }
        }
    }
    #endregion
    
}
