/*
 * Keeps property-grid values in a Hashtable keyed by property name, so the bag's get and set
 * events read and write that table. A name that was never set reads as null.
 */
using System.Collections;

namespace Elmelio.Dts.Design.PropertyHelp
{
	public class PropertyTable : PropertyBag
	{
		private Hashtable propValues;

		public PropertyTable() : base()
		{
			propValues = new Hashtable();
		}

        public virtual object this[string key]
		{
			get	{ return propValues[key]; }
			set { propValues[key] = value; }
		}
		
		/// <summary>
		/// The index maps to the name of Properties[index], so this indexer shares its storage with
		/// the string indexer.
		/// </summary>
		public virtual object this[int index]
        {
			get	{ return propValues[this.Properties[index].Name]; }
			set { propValues[this.Properties[index].Name] = value; }
		}

        protected internal override void OnGetValue(PropertySpecEventArgs e)
		{
			e.Value = propValues[e.Property.Name];
			base.OnGetValue(e);
		}

        protected internal override void OnSetValue(PropertySpecEventArgs e)
		{
			propValues[e.Property.Name] = e.Value;
			base.OnSetValue(e);
		}
	}
}
