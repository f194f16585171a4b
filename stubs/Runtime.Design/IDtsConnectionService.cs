// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Design): only the members the Elmelio code calls.
using System.Collections;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>The designer's service for the connections of the package being edited.</summary>
    public interface IDtsConnectionService
    {
        Connections GetConnections();

        /// <summary>Lets the user create a connection of this type; returns the created connection managers.</summary>
        ArrayList CreateConnection(string connectionType);

        /// <summary>The package's connection managers of this creation name.</summary>
        ArrayList GetConnectionsOfType(string connectionType);
    }
}
