// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// Base of the stand-in's metadata objects: an ID from the data flow's one counter, a name
    /// and custom properties.
    /// </summary>
    internal abstract class MetaDataObject
    {
        protected MetaDataObject(DataFlow flow)
        {
            Flow = flow;
            ID = flow.NextId();
            CustomPropertyCollection = new CustomPropertyCollection();
        }

        internal DataFlow Flow { get; private set; }

        public int ID { get; private set; }

        public string Name { get; set; }

        public IDTSCustomPropertyCollection100 CustomPropertyCollection { get; private set; }
    }

    /// <summary>
    /// An ordered collection of metadata objects, found by index or ID.
    /// </summary>
    internal abstract class MetaDataCollection<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public T New()
        {
            return InsertAt(Items.Count);
        }

        /// <summary>
        /// The object with that ID, or null when there is none.
        /// </summary>
        public T GetObjectByID(int id)
        {
            return Items.Find(i => IdOf(i) == id);
        }

        public void RemoveObjectByID(int id)
        {
            Items.Remove(Existing(id));
        }

        public void RemoveAll()
        {
            Items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Creates an object and puts it at index.
        /// </summary>
        internal T InsertAt(int index)
        {
            T item = Create();
            Items.Insert(index, item);
            return item;
        }

        /// <summary>
        /// Creates an object and puts it before or after the object with the given ID.
        /// </summary>
        internal T InsertBeside(DTSInsertPlacement placement, int id)
        {
            int index = Items.IndexOf(Existing(id));
            return InsertAt(placement == DTSInsertPlacement.IP_AFTER ? index + 1 : index);
        }

        protected abstract T Create();

        private T Existing(int id)
        {
            T item = GetObjectByID(id);
            if (item == null)
            {
                throw new System.ArgumentException(string.Format("No object with ID {0} in the collection.", id));
            }
            return item;
        }

        private static int IdOf(T item)
        {
            return ((MetaDataObject)(object)item).ID;
        }
    }
}
