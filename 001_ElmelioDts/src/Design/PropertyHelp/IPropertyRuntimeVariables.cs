using System;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// Gives an editor the variables of the task being edited and the type a property requires.
    /// </summary>
    public interface IPropertyRuntimeVariables
    {
        Type GetPropertyType(string propertyName);

        Variables Variables { get; }

        VariableDispenser VariableDispenser { get; }
    }
}
