/*
 * Sealed exception with the three usual constructors; the parameterless one supplies a default
 * message saying the connection or its setting is invalid.
 */
using System;

namespace Elmelio.Dts.Pipeline
{
    public sealed class InvalidPipelineConnectionException : Exception
    {
        public InvalidPipelineConnectionException()
            : base("Invalid connection or connection setting.") { }

        public InvalidPipelineConnectionException(string message)
            : base(message) { }

        public InvalidPipelineConnectionException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
