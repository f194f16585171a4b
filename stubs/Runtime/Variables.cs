// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// A collection of variables: either a container's own variables (host side: new Variables,
    /// Add) or the variables a VariableDispenser locked, which Unlock releases; a released
    /// collection can no longer be read.
    /// </summary>
    public class Variables : IDTSVariables100
    {
        #region Private Variables

        private readonly List<Variable> _variables = new List<Variable>();
        private readonly string _containerPath;
        private readonly bool _isLock;
        private readonly bool _forWrite;
        private bool _released;

        #endregion

        #region Constructors

        /// <summary>
        /// Host side: an empty collection of the container at containerPath, e.g. \Package.
        /// </summary>
        public Variables(string containerPath)
        {
            _containerPath = containerPath;
        }

        internal Variables(Variable variable, bool forWrite)
        {
            _isLock = true;
            _forWrite = forWrite;
            if (forWrite)
            {
                variable.WriteLocked = true;
            }
            else
            {
                variable.ReadLocks++;
            }
            _variables.Add(variable);
        }

        #endregion

        #region Properties

        public Variable this[int index]
        {
            get
            {
                CheckNotReleased();
                return _variables[index];
            }
        }

        /// <summary>
        /// By qualified name (User::X) or by name alone (X).
        /// </summary>
        public Variable this[string name]
        {
            get
            {
                CheckNotReleased();
                Variable variable = Find(name);
                if (variable == null)
                {
                    throw new ArgumentException(string.Format("The variable {0} is not in the collection.", name));
                }
                return variable;
            }
        }

        IDTSVariable100 IDTSVariables100.this[int index]
        {
            get { return this[index]; }
        }

        public int Count
        {
            get { return _variables.Count; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Host side: adds a variable, e.g. Add("User", "RowCount", 0).
        /// </summary>
        public Variable Add(string nameSpace, string name, object value)
        {
            Variable variable = new Variable(nameSpace, name, value, _containerPath);
            if (Find(variable.QualifiedName) != null)
            {
                throw new ArgumentException(string.Format("The variable {0} already exists.", variable.QualifiedName));
            }
            _variables.Add(variable);
            return variable;
        }

        /// <summary>
        /// Releases the locks this collection holds.
        /// </summary>
        public void Unlock()
        {
            if (!_isLock || _released)
            {
                throw new InvalidOperationException("The collection holds no variable locks to release.");
            }
            foreach (Variable variable in _variables)
            {
                if (_forWrite)
                {
                    variable.WriteLocked = false;
                }
                else
                {
                    variable.ReadLocks--;
                }
            }
            _released = true;
        }

        public VariableEnumerator GetEnumerator()
        {
            CheckNotReleased();
            return new VariableEnumerator(_variables);
        }

        #endregion

        #region Internal Methods

        internal Variable Find(string name)
        {
            bool qualified = name.Contains("::");
            return _variables.Find(v => qualified ? v.QualifiedName == name : v.Name == name);
        }

        private void CheckNotReleased()
        {
            if (_released)
            {
                throw new InvalidOperationException("The variables have been unlocked and can no longer be used.");
            }
        }

        #endregion
    }

    public class VariableEnumerator : ListEnumerator<Variable>
    {
        internal VariableEnumerator(List<Variable> variables)
            : base(variables)
        {
        }
    }
}
