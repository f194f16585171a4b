using System;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Raised when a component property could not be set: the error text and the exception behind it.
    /// </summary>
    public class SetComponentPropertyErrorEventArgs : EventArgs
    {
        private readonly string _errorDescription;
        private readonly Exception _exception;

        public SetComponentPropertyErrorEventArgs(string errorDescription, Exception exception)
        {
            _errorDescription = errorDescription;
            _exception = exception;
        }
    }
}
