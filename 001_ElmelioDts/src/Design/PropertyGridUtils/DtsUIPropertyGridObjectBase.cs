/*
 * Abstract base for the objects a task's property grid edits, carrying the TaskHost, the
 * connection and variable design services, and the expression bag. The TypeConverter attribute
 * routes the grid through PropertiesDeluxeTypeConverter, which reads Expressions to tag properties
 * that have an expression. Derived classes write values back to the task through SetTaskProperty,
 * which evaluates a registered expression in place of the given value, and they implement
 * UpdateTaskHost. Connection names and IDs are translated by linear searches over the connection
 * service's connections.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DataTransformationServices.Design;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;
using Elmelio.Dts.Design.PropertyHelp;
using Elmelio.Dts.Runtime;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
    public abstract class DtsUIPropertyGridObjectBase : IPropertyRuntimeVariables, IGetStandardValues
    {
        #region private variables
        private TaskHost _taskHost;
        private IDtsConnectionService _dtsConnectionService;
        private IDtsVariableService _dtsVariableService;
        private ExpressionsPropertyBag _expressions;
        /// <summary>
        /// One evaluator is reused for every call, and its Expression is reassigned before each
        /// evaluation.
        /// </summary>
        private ExpressionEvaluator _expressionEvaluator;

        #endregion

        public abstract void UpdateTaskHost();

        protected DtsUIPropertyGridObjectBase(TaskHost taskHost, IDtsConnectionService dtsConnectionService, IDtsVariableService dtsVariableService, ExpressionsPropertyBag expressions)
        {
            // Throws LicenseException, before any field is set, when no license is granted.
            LicenseManager.Validate(typeof(DtsUIPropertyGridObjectBase), this);

            _taskHost = taskHost;
            _dtsConnectionService = dtsConnectionService;
            _dtsVariableService = dtsVariableService;
            _expressions = expressions;
            _expressionEvaluator = new ExpressionEvaluator();
        }

        /// <summary>
        /// The property must exist on the task host; the mapping to a CLR type is left to
        /// RuntimeHelper.
        /// </summary>
        public Type GetPropertyType(string propertyName)
        {
            DtsProperty prop = _taskHost.Properties[propertyName];

            return RuntimeHelper.GetTypeFromDtsProperty(prop);
        }

        #region public properties

        [Browsable(false)]
        public Variables Variables
        {
            get { return _taskHost.Variables; }
        }

        [Browsable(false)]
        public VariableDispenser VariableDispenser
        {
            get { return _taskHost.VariableDispenser; }
        }

        #endregion

        #region protected internal properties

        protected internal TaskHost TaskHost
        {
            get { return _taskHost; }
            set { _taskHost = value; }
        }

        protected internal IDtsConnectionService ConnectionService
        {
            get { return _dtsConnectionService; }
            set { _dtsConnectionService = value; }
        }

        protected internal IDtsVariableService VariableService
        {
            get { return _dtsVariableService; }
            set { _dtsVariableService = value; }
        }

        protected internal ExpressionsPropertyBag Expressions
        {
            get { return _expressions; }
            set { _expressions = value; }
        }
        #endregion

        #region protected internal methods

        /// <summary>
        /// When the bag holds a non-empty expression for this name, the value argument is ignored
        /// and the expression result is stored instead, evaluated against the task host's
        /// VariableDispenser. Failures in the property lookup, the evaluation or the assignment are
        /// rethrown as ArgumentException naming the property with the cause as inner exception. The
        /// expression lookup itself sits outside the try.
        /// </summary>
        protected internal void SetTaskProperty(string propertyName, object value)
        {
            string expression = _expressions[propertyName];

            try
            {
                if (string.IsNullOrEmpty(expression))
                {
                    _taskHost.Properties[propertyName].SetValue(_taskHost, value);
                }
                else
                {
                    _expressionEvaluator.Expression = expression;
                    _taskHost.Properties[propertyName].SetValue(_taskHost, _expressionEvaluator.Evaluate(this.VariableDispenser));
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("Task property '{0}' assignment failed. See inner exception for more details.", propertyName), e);
            }
        }

        /// <summary>
        /// Returns the ID of the first connection whose name matches exactly, or null when none
        /// matches.
        /// </summary>
        public string GetConnectionId(string connectionName)
        {
            Connections connections = _dtsConnectionService.GetConnections();
            ConnectionEnumerator enumerator = connections.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ConnectionManager conn = enumerator.Current;

                if (conn.Name == connectionName)
                {
                    return conn.ID;
                }
            }
            return null;
        }

        /// <summary>
        /// The inverse of GetConnectionId: returns the name of the first connection whose ID equals
        /// id, or null.
        /// </summary>
        public string GetConnectionName(string id)
        {
            Connections connections = _dtsConnectionService.GetConnections();
            ConnectionEnumerator enumerator = connections.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ConnectionManager conn = enumerator.Current;

                if (conn.ID == id)
                {
                    return conn.Name;
                }
            }

            return null;
        }

        #endregion

        #region IGetStandardValues Members

        /// <summary>
        /// True tells the grid that the standard values are the only accepted ones; derived classes
        /// can override this.
        /// </summary>
        public virtual bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns null, meaning no list of values, until a derived class supplies values for the
        /// given property.
        /// </summary>
        public virtual TypeConverter.StandardValuesCollection GetStandardValues(PropertyDescriptor property)
        {
            return null;
        }

        #endregion
    }
}
