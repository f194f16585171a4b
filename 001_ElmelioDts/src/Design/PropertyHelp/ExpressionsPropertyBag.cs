namespace Elmelio.Dts.Design.PropertyHelp
{
	using System;
	using Microsoft.SqlServer.Dts.Runtime;
	using System.Reflection;
	using System.ComponentModel;
	using Elmelio.Dts.Runtime;

	/// <summary>
	/// A collection of mangaged properties that are expressions, presented in the ExpressionTaskGroupBox control.
	/// </summary>
	public sealed class ExpressionsPropertyBag : PropertyTable, IPropertyRuntimeVariables
	{
		private bool[] _hasExpression;
		/// <summary>
		/// This constant provides the information to Load the correct type editor for the property grid control.
		/// </summary>
		private const string Expression_TypeEditor = "Elmelio.Dts.Design.PropertyGridUtils.DtsExpressionTypeEditor";
		private TaskHost _taskHost;
		private PropertyInfo[] _innerObjectProperties;

		/// <summary>
		/// A PropertyBag that is uses to populate the expression editing panel in the custom UI.
		/// </summary>
		/// <param name="taskHost">The task host whose property expressions are edited.</param>
		public ExpressionsPropertyBag(TaskHost taskHost)
		{
			// LicenseManager.Validate throws LicenseException when no valid license is available
			// for this type.
			System.ComponentModel.LicenseManager.Validate(typeof(ExpressionsPropertyBag), this);
			_taskHost = taskHost;
			object innerObject = _taskHost.InnerObject;
			Type t = innerObject.GetType();
			_innerObjectProperties = t.GetProperties();

			// The array is sized to all task host properties, while indexes come from
			// Properties.Add over the shown subset only, so every index stays in range.
			_hasExpression = new bool[_taskHost.Properties.Count];

			DtsProperties properties = _taskHost.Properties;
			PropertyEnumerator enumerator = properties.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DtsProperty dtsProperty = enumerator.Current;
				// Only properties whose Set flag is true are listed.
				if (dtsProperty.Set)
				{
					string category;
					bool hide;
					// The digit prefixes make the property grid's alphabetical category order list
					// task settings before container settings.
					if (InnerObjectPropertiesExists(dtsProperty.Name, out hide))
						category = "1 Task Settings";
					else
						category = "2 Container Settings";

					// Properties whose inner-object declaration is marked Browsable(false) get no
					// entry.
					if (!hide)
					{
						int index = Properties.Add(new PropertySpec(dtsProperty.Name, typeof(string), category, null, null, Expression_TypeEditor, string.Empty));
						string expression = dtsProperty.GetExpression(taskHost);
						if (expression != null)
						{
							_hasExpression[index] = true;
						}
						this[dtsProperty.Name] = expression;
					}
				}
			}
		}

		/// <summary>
		/// Determins if a expression exists for the property name
		/// </summary>
		/// <param name="propertyName">A valid property name.</param>
		/// <returns>Returns true of a expression exists in the expression bag, otherwise false</returns>
		public bool IsExpression(string propertyName)
		{
			if ((this.Properties.Contains(propertyName) && this[propertyName] != null))
				return true;
			else
				return false;
		}

		/// <summary>
		/// This method gets a type of a custom task property passed in on TaskHost.InnerObject
		/// The System.Reflecttion.PropertyInfo has its managed type overwritten with it unmanaged type.
		/// This allows the DtsExpressionTypeEditor to create the correct editor for the control.
		/// </summary>
		/// <param name="propertyName">A propertname for in the task host UI Properties</param>
		/// <returns>Returns the Managed type of the Dts TaskHost property with the property name.</returns>
		public Type GetPropertyType(string propertyName)
		{
			DtsProperty dtsProperty = _taskHost.Properties[propertyName];
			return RuntimeHelper.GetTypeFromDtsProperty(dtsProperty);
		}

		/// <summary>
		/// A collecton of variables from the TaskHost.
		/// </summary>
		public Variables Variables
		{
			get
			{
				return _taskHost.Variables;
			}
		}

		/// <summary>
		/// Returns the VariableDipenser from the taskHost.
		/// </summary>
		[Browsable(false)]
		public VariableDispenser VariableDispenser
		{
			get
			{
				return _taskHost.VariableDispenser;
			}
		}

		/// <summary>
		/// A string containing an expression for the property identified by the index parameter.
		/// </summary>
		public string this[string key]
		{
			get
			{
				string s = base[key] as string;
				return s;
			}
			set
			{
				string s = value;
				// Empty text is stored as null, so an empty expression and no expression look the
				// same to IsExpression and UpdateTaskHost.
				if (s != null && s.Length == 0) s = null;
				base[key] = s;
			}
		}

		/// <summary>
		/// This method provides an override to the OnSetValue handler to clean up the incoming string value.
		/// </summary>
		/// <param name="e">An event containing information about the property changed.</param>
		protected internal override void OnSetValue(PropertySpecEventArgs e)
		{
			string s = e.Value as string;
			// The value is normalised before the indexer and the base handler see it, so both
			// receive null for empty text.
			if (s != null && s.Length == 0) s = null;
			e.Value = s;
			this[e.Property.Name] = s;

			base.OnSetValue (e);
		}

		/// <summary>
		/// This method when called will update the expression collection in the TaskHost.
		/// </summary>
		internal void UpdateTaskHost()
		{
			for (int idx = 0; idx < Properties.Count; idx++)
			{
				string val = null;
				if (this[idx] != null) val = this[idx].ToString();
				
				// Every listed property is written back, including those without an expression,
				// which are passed null.
				_taskHost.SetExpression(Properties[idx].Name, val);
			}
		}

		/// <summary>
		/// This method will determine whether the property names exist in the innerobject, and whether the property name should be hidden.
		/// </summary>
		/// <param name="name">The name to search for.</param>
		/// <param name="hide">Whether the Browseable attribute is set to hide the property.</param>
		/// <returns>Whether the property name exists in the inner object.</returns>
		private bool InnerObjectPropertiesExists(string name, out bool hide)
		{
			hide = false;
			// DebugMode always goes under container settings, even if the inner object declares
			// it.
			if (name == "DebugMode") return false;
			for (int i = 0; i < _innerObjectProperties.Length; i++)
			{
				if (_innerObjectProperties[i].Name == name) 
				{
					PropertyInfo property = _innerObjectProperties[i];
					// Only the first BrowsableAttribute found, inherited ones included, decides
					// whether the property is hidden.
					object[] attribs = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
					if (attribs != null && attribs.Length > 0 && !((BrowsableAttribute)attribs[0]).Browsable)
					{
						hide = true;
					}
					return true;
				}
			}
			return false;
		}
	}
}
