/*
 * Collects the description text of each error and warning raised through the IDTSInfoEvents100
 * callbacks into one list and drops informational events. ExpressionEvaluator clears the list
 * before each call; if the call throws while entries are present, it joins them with GetMessage
 * into an ExpressionException.
 */
using Microsoft.SqlServer.Dts.Runtime.Wrapper;
using System.Collections.Generic;
using System.Text;

namespace Elmelio.Dts.Runtime
{
    internal sealed class DTSInfoEvents : IDTSInfoEvents100
    {
        private List<string> _errors;
        
        public DTSInfoEvents()
        {
            _errors = new List<string>();
        }
        
        public void ClearErrors()
        {
            _errors.Clear();
        }
        
        public int Count
        {
            get
            {
                return _errors.Count;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so an ExpressionException holds the same
        /// instance that the next ClearErrors on this object empties.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                return _errors;
            }
        }

        public void FireError
          (int errorCode, string subComponent, string description, 
          string helpFile, int helpContext, out bool cancel)
        {
            // Cancel is always set to false, so the firing component is never asked to stop.
            cancel = false;
            _errors.Add(description);
        }

        public void FireInformation
          (int informationCode, string subComponent, string description, 
          string helpFile, int helpContext, ref bool fireAgain)
        {
        }

        public void FireWarning
          (int warningCode, string subComponent, string description, 
          string helpFile, int helpContext)
        {
            _errors.Add(description);
        }

        public string GetMessage()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in _errors)
            {
                sb.AppendLine(s);
            }

            return sb.ToString();            
        }    
    }
}
