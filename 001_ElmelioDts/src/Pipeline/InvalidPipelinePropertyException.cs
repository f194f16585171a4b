/*
 * Sealed exception with the three usual constructors; the parameterless one supplies a default
 * message saying a component property is invalid.
 */
using System;

namespace Elmelio.Dts.Pipeline
{
    public sealed class InvalidPipelinePropertyException : Exception
    {

        public InvalidPipelinePropertyException()
            : base("Invalid component property.") { }

        public InvalidPipelinePropertyException(string message)
            : base(message) { }

        public InvalidPipelinePropertyException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
