using System;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// Describes one property of a PropertyBag: its name, type, grid category and description,
    /// default value, and the type names of its editor and converter.
    /// </summary>
    public class PropertySpec
    {
        #region private variables

        private string _name;
        private string _typeName;
        private string _category;
        private string _description;
        private object _defaultValue;
        private string _editorTypeName;
        private string _converterTypeName;
        #endregion

        #region constructors

        public PropertySpec(string name, Type type)
            : this(name, type, null, null, null, null, null)
        {
        }

        /// <summary>
        /// The type is kept by its assembly-qualified name, so the descriptor can resolve it again
        /// with Type.GetType.
        /// </summary>
        public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editor, string typeConverter)
        {
            _name = name;
            _typeName = type.AssemblyQualifiedName;
            _category = category;
            _description = description;
            _defaultValue = defaultValue;
            _editorTypeName = editor;
            _converterTypeName = typeConverter;
        }
        #endregion

        #region public properties

        public string Name
        {
            get { return _name; }
        }

        public string TypeName
        {
            get { return _typeName; }
        }

        public string Category
        {
            get { return _category; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        /// <summary>
        /// Type name of the UITypeEditor; null or empty means the default editor.
        /// </summary>
        public string EditorTypeName
        {
            get { return _editorTypeName; }
            set { _editorTypeName = value; }
        }

        /// <summary>
        /// Type name of the TypeConverter; null or empty means the default converter.
        /// </summary>
        public string ConverterTypeName
        {
            get { return _converterTypeName; }
            set { _converterTypeName = value; }
        }
        #endregion
    }
}
