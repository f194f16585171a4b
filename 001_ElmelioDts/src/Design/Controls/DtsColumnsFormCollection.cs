/*
 * Holds an ordered list of DtsColumnsForm instances in an ArrayList. Typed Add, Remove, Contains
 * and indexer members serve callers, while explicit IList and ICollection members reach the same
 * list. Count is available only through the ICollection interface.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    public sealed class DtsColumnsFormCollection : IList    
    {
        /// <summary>
        /// Every member, typed or through an interface, reads and writes this one list, so both
        /// views always agree.
        /// </summary>
        private ArrayList _list; 

        public DtsColumnsFormCollection()
        {
            _list = new ArrayList();
        }

        public int Add(DtsColumnsForm dtsColumnsControl)
        {
            return _list.Add(dtsColumnsControl);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public void CopyTo(DtsColumnsForm[] array)
        {
            _list.CopyTo(array);
        }

        /// <summary>
        /// ArrayList.Contains compares with Equals, which for a form means reference identity
        /// unless Equals is overridden.
        /// </summary>
        public bool Contains(DtsColumnsForm item)
        {
            return _list.Contains(item);
        }

        /// <summary>
        /// Range is checked here: with 3 forms, index 3 or -1 throws ArgumentOutOfRangeException
        /// before the list is touched.
        /// </summary>
        public void Remove(int index)
        {
            if (index > _list.Count - 1 || index < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            _list.RemoveAt(index);
        }

        public DtsColumnsForm this[int index]
        {
            get { return (DtsColumnsForm)_list[index]; }
            set { _list[index] = value; }
        }

        #region IList Members

        /// <summary>
        /// The cast runs before adding, so a value that is not a DtsColumnsForm throws
        /// InvalidCastException and is not added.
        /// </summary>
        int IList.Add(object value)
        {
            return Add((DtsColumnsForm)value);
        }

        void IList.Clear()
        {
            _list.Clear();
        }

        bool IList.Contains(object value)
        {
            return _list.Contains(value);
        }

        int IList.IndexOf(object value)
        {
            return _list.IndexOf(value);
        }

        void IList.Insert(int index, object value)
        {
            _list.Insert(index, value);
        }

        bool IList.IsFixedSize
        {
            get { return _list.IsFixedSize; }
        }

        bool IList.IsReadOnly
        {
            get { return _list.IsReadOnly; }
        }

        void IList.Remove(object value)
        {
            _list.Remove(value);
        }

        void IList.RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        /// <summary>
        /// Goes through the typed indexer, so reads and writes are cast to DtsColumnsForm.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (DtsColumnsForm)value;
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            _list.CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return _list.Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return _list.IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return _list.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

    }
}
