/*
 * Builds its Message when the property is read, from an optional parameter name, instead of
 * passing text to the base constructor.
 */
using System;

namespace Elmelio.Dts.Runtime
{
    public sealed class InvalidDatabaseNameException : Exception
    {
        private string _paramName = null;
        public InvalidDatabaseNameException()
            : base()
        {
        }

        public InvalidDatabaseNameException(string paramName):this()
        {
            _paramName = paramName;
        }

        public override string Message
        {
            get
            {
                // With no name the text is fixed; with "Target" it reads "Invalid database name
                // format, for Target."
                if (_paramName == null)
                    return  "Invalid database name.";
                else
                    return string.Format("Invalid database name format, for {0}.", _paramName);
            }
        }
    }
}
