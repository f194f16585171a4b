// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// Hands out read and write locks on the variables of one collection: any number of readers,
    /// or one writer. A lock that conflicts is refused with an InvalidOperationException.
    /// </summary>
    public class VariableDispenser : IDTSVariableDispenser100
    {
        private readonly Variables _variables;

        /// <summary>
        /// Host side: a dispenser over a container's variables.
        /// </summary>
        public VariableDispenser(Variables variables)
        {
            _variables = variables;
        }

        public bool Contains(string variable)
        {
            return variable != null && _variables.Find(variable) != null;
        }

        public void LockOneForRead(string variable, ref Variables variables)
        {
            variables = Lock(variable, false);
        }

        public void LockOneForWrite(string variable, ref Variables variables)
        {
            variables = Lock(variable, true);
        }

        void IDTSVariableDispenser100.LockOneForRead(string variable, ref IDTSVariables100 variables)
        {
            variables = Lock(variable, false);
        }

        void IDTSVariableDispenser100.LockOneForWrite(string variable, ref IDTSVariables100 variables)
        {
            variables = Lock(variable, true);
        }

        private Variables Lock(string name, bool forWrite)
        {
            Variable variable = _variables.Find(name);
            if (variable == null)
            {
                throw new ArgumentException(string.Format("The variable {0} does not exist.", name));
            }
            if (variable.WriteLocked || (forWrite && variable.ReadLocks > 0))
            {
                throw new InvalidOperationException(string.Format("The variable {0} is already locked for {1}.", variable.QualifiedName, variable.WriteLocked ? "write" : "read"));
            }
            return new Variables(variable, forWrite);
        }
    }
}
