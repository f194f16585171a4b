using System;
using System.Collections;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// A collection to hold the values for the operation editor
	/// Intialised with a type (Enumeration) the value and descriptions are added to the collection
	/// there are methods to return an operation by its enumeration value.
	/// </summary>
    public class OperationCollection : CollectionBase
    {
	    private Type _enumerationType;

        /// <summary>
        /// Initializes a new instance of <see cref="OperationCollection"/>.
        /// </summary>
        public OperationCollection(){}

        /// <summary>
        /// Initializes a new instance of <see cref="OperationCollection"/> for a specified <see cref="Type"/>.
        /// </summary>
        /// <param name="enumerationType">Type</param>
        public OperationCollection(Type enumerationType)
		{
			_enumerationType = enumerationType;
			// Each value takes its own description.
			Array values = Enum.GetValues(enumerationType);
			for(int i=0;i<values.Length;i++)
			{
				Add(new OperationClass(values.GetValue(i),CommonUI.GetEnumDescription((Enum)values.GetValue(i))));
			}
		}

        /// <summary>
        /// Adds the specified operation.
        /// </summary>
        /// <param name="operation">OperationClass</param>
        public void Add(OperationClass operation)
		{
			// The index stored on the operation is its position in the list at the time of adding;
			// it is not updated if items are later removed or replaced.
			operation.Index = List.Add( operation );
		}

        /// <summary>
        /// Gets the type of the enumeration.
        /// </summary>
        /// <value>The type of the enumeration.</value>
		public Type EnumerationType
		{
			get { return _enumerationType; }
		}

        /// <summary>
        /// Gets or sets the <see cref="OperationClass"/> at the specifed index.
        /// </summary>
        /// <value></value>
		public OperationClass this[int index]
		{
			get { return List[index] as OperationClass; }
            set { List[index] = value; }
		}

        /// <summary>
        /// Searches the collection for the OperationClass with the value specified and returns it.
        /// </summary>
        /// <param name="value">object</param>
        /// <returns></returns>
		public OperationClass GetOperationByValue(object value)
		{
			foreach(OperationClass o in List) 
			{
                // Equals compares boxed values by type as well, so an int never matches an enum
                // member here; use the int overload for integers.
                if (o.Value.Equals(value))
				{
					return o;
				}
			}
			return null;
		}

        /// <summary>
        /// return an OperationClass by its value int
        /// </summary>
        /// <param name="value">int</param>
        /// <returns></returns>
		public OperationClass GetOperationByValue(int value)
		{
			foreach(OperationClass o in List) 
			{
				// The cast throws if a stored value is not an int, and a boxed enum cannot be
				// unboxed straight to int unless its underlying type matches.
				if ((int)o.Value == value)
				{
					return o;
				}
			}
			return null;
		}
    }
}
