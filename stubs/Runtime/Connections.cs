// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// The connection managers of a package, found by name or ID.
    /// </summary>
    public class Connections
    {
        private readonly List<ConnectionManager> _connections = new List<ConnectionManager>();

        /// <summary>
        /// Host side: adds a connection manager, e.g. Add("Input", "FILE", @"C:\in").
        /// </summary>
        public ConnectionManager Add(string name, string creationName, string connectionString)
        {
            if (Contains(name))
            {
                throw new ArgumentException(string.Format("The connection {0} already exists.", name));
            }
            ConnectionManager connection = new ConnectionManager(name, creationName, connectionString);
            _connections.Add(connection);
            return connection;
        }

        public ConnectionManager this[string index]
        {
            get
            {
                ConnectionManager connection = Find(index);
                if (connection == null)
                {
                    throw new ArgumentException(string.Format("The connection {0} does not exist.", index));
                }
                return connection;
            }
        }

        public bool Contains(string index)
        {
            return Find(index) != null;
        }

        public ConnectionEnumerator GetEnumerator()
        {
            return new ConnectionEnumerator(_connections);
        }

        /// <summary>
        /// The connection with that name or ID, or null when there is none.
        /// </summary>
        internal ConnectionManager Find(string nameOrId)
        {
            return _connections.Find(c => c.Name == nameOrId || c.ID == nameOrId);
        }
    }

    public class ConnectionEnumerator : ListEnumerator<ConnectionManager>
    {
        internal ConnectionEnumerator(List<ConnectionManager> connections)
            : base(connections)
        {
        }
    }
}
