using System;
using System.Collections.Generic;

namespace Elmelio.Dts.Runtime
{
    /// <summary>
    /// Expression errors exception. It is an aggregate exception
    /// for all the errors that are fired by the expression evaluator.
    /// </summary>
    public sealed class ExpressionException : Exception
    {
        private List<string> _errors;

        public ExpressionException(string message, List<string> errors)
          :
          base(message)
        {
            // The list is stored by reference. It must not be null, or ErrorCount throws.
            _errors = errors;
        }

        public int ErrorCount
        {
            get
            {
                return _errors.Count;
            }
        }

        public List<string> Errors
        {
            get
            {
                return _errors;
            }
        }
    }
}
