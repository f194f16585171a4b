using System;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// OperationClass holds the value and description of an operation such as comparison=equal to
	/// </summary>
    public class OperationClass
    {
        private object _value;
        private string _description;
        private int _index;

        /// <summary>
        /// Initializes a new instance of <see cref="OperationClass"/>.
        /// </summary>
        /// <param name="value">int</param>
        /// <param name="description">string</param>
		public OperationClass(int value, string description)
		{
			// The int is stored boxed, so comparisons against it go through object Equals.
			_value = value;
			_description = description;
		}

        /// <summary>
        /// Initializes a new instance of <see cref="OperationClass"/>.
        /// </summary>
        /// <param name="value">object</param>
        /// <param name="description">string</param>
		public OperationClass(object value, string description)
		{
			_value = value;
			_description = description;
		}

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
		public string Description
		{
			get {return _description;}
            set { _description = value; }
		}

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
		public object Value
		{
            get { return _value; }
			set { _value = value; }
		}

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
		public int Index
		{
			get {return _index;}
			set {_index = value;}
		}
    }
}
