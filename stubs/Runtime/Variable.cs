// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// A package variable. Its type is fixed by the value it was created with (null makes an
    /// Object variable, which takes any value); a variable locked for read cannot be written.
    /// </summary>
    public class Variable : IDTSVariable100
    {
        #region Private Variables

        private readonly string _nameSpace;
        private readonly string _name;
        private readonly string _containerPath;
        private readonly TypeCode _dataType;
        private object _value;

        #endregion

        #region Constructors

        internal Variable(string nameSpace, string name, object value, string containerPath)
        {
            _nameSpace = nameSpace;
            _name = name;
            _containerPath = containerPath;
            _dataType = value == null ? TypeCode.Object : Type.GetTypeCode(value.GetType());
            _value = value;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Namespace and name, e.g. User::RowCount.
        /// </summary>
        public string QualifiedName
        {
            get { return _nameSpace + "::" + _name; }
        }

        public TypeCode DataType
        {
            get { return _dataType; }
        }

        public bool SystemVariable
        {
            get { return _nameSpace == "System"; }
        }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (ReadLocks > 0)
                {
                    throw new InvalidOperationException(string.Format("The variable {0} is locked for read and cannot be written.", QualifiedName));
                }
                if (_dataType != TypeCode.Object && (value == null || Type.GetTypeCode(value.GetType()) != _dataType))
                {
                    throw new ArgumentException(string.Format("The variable {0} holds {1} values; {2} cannot be assigned.", QualifiedName, _dataType, value == null ? "null" : value.GetType().Name));
                }
                _value = value;
            }
        }

        internal int ReadLocks { get; set; }

        internal bool WriteLocked { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The variable's path in the package, e.g. \Package.Variables[User::RowCount].
        /// </summary>
        public string GetPackagePath()
        {
            return _containerPath + ".Variables[" + QualifiedName + "]";
        }

        #endregion
    }
}
