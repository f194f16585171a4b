// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// A container in a package: the package itself or a task host. A container sees the
    /// variables of the container holding it.
    /// </summary>
    public abstract class DtsContainer
    {
        private readonly DtsContainer _parent;

        protected DtsContainer(DtsContainer parent)
        {
            _parent = parent;
        }

        /// <summary>The container holding this one; null for a package.</summary>
        public DtsContainer Parent
        {
            get { return _parent; }
        }

        public virtual Variables Variables
        {
            get { return _parent.Variables; }
        }

        public virtual VariableDispenser VariableDispenser
        {
            get { return _parent.VariableDispenser; }
        }
    }
}
