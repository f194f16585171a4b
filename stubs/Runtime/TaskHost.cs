// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// The container of one task in a package. Its Properties are its own and its task's public
    /// properties, read and written by name; it keeps the property expressions set on it.
    /// </summary>
    public class TaskHost : DtsContainer
    {
        private readonly Task _task;
        private readonly Dictionary<string, string> _expressions = new Dictionary<string, string>();

        /// <summary>Host side: puts the task in the container, e.g. new TaskHost(package, task).</summary>
        public TaskHost(DtsContainer parent, Task task)
            : base(parent)
        {
            _task = task;
            Name = task.GetType().Name;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The task.</summary>
        public object InnerObject
        {
            get { return _task; }
        }

        public DtsProperties Properties
        {
            get { return new DtsProperties(GetType(), _task.GetType()); }
        }

        /// <summary>Sets the expression of a property; null or empty removes it.</summary>
        public void SetExpression(string propertyName, string expression)
        {
            if (string.IsNullOrEmpty(expression))
                _expressions.Remove(propertyName);
            else
                _expressions[propertyName] = expression;
        }

        internal string GetExpression(string propertyName)
        {
            string expression;
            return _expressions.TryGetValue(propertyName, out expression) ? expression : null;
        }
    }
}
