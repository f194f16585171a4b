/*
 * Sealed exception with a single constructor, so each instance needs a message and an inner
 * exception.
 */
using System;

namespace Elmelio.Dts.Pipeline
{
    public sealed class InvalidPipelineColumnMetadataExeception : Exception
    {
        public InvalidPipelineColumnMetadataExeception(System.String message, System.Exception ex)
            : base(message, ex)
        {
        }                     
    }
}
