// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>The custom events a task declares in InitializeTask, by name.</summary>
    public class EventInfos
    {
        private readonly Dictionary<string, EventInfo> _infos = new Dictionary<string, EventInfo>();

        /// <summary>Declares an event; declaring a name again replaces it.</summary>
        public void Add(string eventName, string description, bool allowEventHandlers, string[] parameterNames, TypeCode[] parameterTypes, string[] parameterDescriptions)
        {
            _infos[eventName] = new EventInfo(eventName, description);
        }

        public EventInfo this[string eventName]
        {
            get { return _infos[eventName]; }
        }
    }

    /// <summary>One declared custom event.</summary>
    public class EventInfo
    {
        private readonly string _name;
        private readonly string _description;

        internal EventInfo(string name, string description)
        {
            _name = name;
            _description = description;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }
    }
}
