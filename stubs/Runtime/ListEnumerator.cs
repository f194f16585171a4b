// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime); not the real product.
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>
    /// What the collection enumerators share: a typed Current over a list, advanced by MoveNext.
    /// </summary>
    public abstract class ListEnumerator<T>
    {
        private readonly List<T> _items;
        private int _index = -1;

        internal ListEnumerator(List<T> items)
        {
            _items = items;
        }

        public T Current
        {
            get { return _items[_index]; }
        }

        public bool MoveNext()
        {
            return ++_index < _items.Count;
        }
    }
}
