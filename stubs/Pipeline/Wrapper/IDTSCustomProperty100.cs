// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// This stub has no ID or IdentificationString, both of which the real IDTSCustomProperty100
    /// provides.
    /// </summary>
    public interface IDTSCustomProperty100
    {
        string Name { get; set; }

        string Description { get; set; }

        object Value { get; set; }

        DTSCustomPropertyExpressionType ExpressionType { get; set; }

        bool ContainsID { get; set; }

        bool EncryptionRequired { get; set; }

        string TypeConverter { get; set; }

        string UITypeEditor { get; set; }
    }

    public interface IDTSCustomPropertyCollection100 : IEnumerable
    {
        int Count { get; }

        IDTSCustomProperty100 this[int index] { get; }

        /// <summary>
        /// The property with that name, or null when there is none.
        /// </summary>
        IDTSCustomProperty100 this[string name] { get; }

        IDTSCustomProperty100 New();

        void RemoveAll();
    }

    internal sealed class CustomProperty : IDTSCustomProperty100
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public object Value { get; set; }

        public DTSCustomPropertyExpressionType ExpressionType { get; set; }

        public bool ContainsID { get; set; }

        public bool EncryptionRequired { get; set; }

        public string TypeConverter { get; set; }

        public string UITypeEditor { get; set; }
    }

    internal sealed class CustomPropertyCollection : IDTSCustomPropertyCollection100
    {
        private readonly List<IDTSCustomProperty100> _properties = new List<IDTSCustomProperty100>();

        public int Count
        {
            get { return _properties.Count; }
        }

        public IDTSCustomProperty100 this[int index]
        {
            get { return _properties[index]; }
        }

        public IDTSCustomProperty100 this[string name]
        {
            // A missing name gives null in this stub, and the match is case-sensitive through ==.
            // The real SSIS collection throws a COMException for a name it does not hold.
            get { return _properties.Find(p => p.Name == name); }
        }

        public IDTSCustomProperty100 New()
        {
            CustomProperty property = new CustomProperty();
            _properties.Add(property);
            return property;
        }

        public void RemoveAll()
        {
            _properties.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _properties.GetEnumerator();
        }
    }
}
