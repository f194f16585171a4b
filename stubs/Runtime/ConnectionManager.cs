// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// A connection manager of a package. Acquiring it gives its connection string (for a FILE
    /// connection, the path).
    /// </summary>
    public class ConnectionManager
    {
        private readonly string _id = Guid.NewGuid().ToString("B").ToUpperInvariant();
        private readonly string _connectionString;

        internal ConnectionManager(string name, string creationName, string connectionString)
        {
            Name = name;
            CreationName = creationName;
            _connectionString = connectionString;
        }

        public string Name { get; private set; }

        public string ID
        {
            get { return _id; }
        }

        /// <summary>
        /// The kind of connection, e.g. FILE.
        /// </summary>
        public string CreationName { get; private set; }

        /// <summary>
        /// For a FILE connection: whether its path names an existing file or an existing folder.
        /// </summary>
        public DTSFileConnectionUsageType FileUsageType { get; set; }

        public DtsProperties Properties
        {
            get { return new DtsProperties(GetType()); }
        }

        public object AcquireConnection(object txn)
        {
            return _connectionString;
        }
    }
}
