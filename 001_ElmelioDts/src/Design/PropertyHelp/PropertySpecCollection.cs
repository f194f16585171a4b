using System.Collections;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// The specs of a PropertyBag in the order they were added.
    /// </summary>
    public class PropertySpecCollection
    {
        private ArrayList _specs = new ArrayList();

        public int Count
        {
            get { return _specs.Count; }
        }

        public PropertySpec this[int index]
        {
            get { return (PropertySpec)_specs[index]; }
        }

        /// <summary>
        /// Returns the index of the added spec.
        /// </summary>
        public int Add(PropertySpec value)
        {
            return _specs.Add(value);
        }

        /// <summary>
        /// True when a spec has exactly this name (case-sensitive).
        /// </summary>
        public bool Contains(string name)
        {
            foreach (PropertySpec spec in _specs)
            {
                if (spec.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
