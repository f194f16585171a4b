// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// The outermost container: holds the connection managers and the variables its task hosts
    /// see.
    /// </summary>
    public class Package : DtsContainer
    {
        private readonly Connections _connections = new Connections();
        private readonly Variables _variables = new Variables("\\Package");
        private readonly VariableDispenser _variableDispenser;

        public Package()
            : base(null)
        {
            _variableDispenser = new VariableDispenser(_variables);
        }

        public Connections Connections
        {
            get { return _connections; }
        }

        public override Variables Variables
        {
            get { return _variables; }
        }

        public override VariableDispenser VariableDispenser
        {
            get { return _variableDispenser; }
        }
    }
}
