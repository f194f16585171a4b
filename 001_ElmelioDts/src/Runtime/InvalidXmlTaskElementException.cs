using Elmelio.Dts.Properties;
using System;

namespace Elmelio.Dts.Runtime
{
    /// <summary>
    /// Thrown when a component is passed an xml element that is not of the expected name.
    /// </summary>
    [Serializable]
    public class InvalidXmlTaskElementException : Exception
    {
        /// <summary>
        /// The resource format gets the expected element name first and the name actually found
        /// second.
        /// </summary>
        public InvalidXmlTaskElementException(string validNodeName, string invalidNodeName) :
            base(string.Format(Resources.InvalidXmlTaskElementException, validNodeName, invalidNodeName))
        {
        }
    }
}
