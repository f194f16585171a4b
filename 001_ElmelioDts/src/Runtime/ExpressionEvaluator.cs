using System;
using Mw = Microsoft.SqlServer.Dts.Runtime.Wrapper;
using Dt = Microsoft.SqlServer.Dts.Runtime;
using System.Diagnostics.CodeAnalysis;

namespace Elmelio.Dts.Runtime
{
    /// <summary>
    /// Yet another Expression evaluator. The combination of this and ExpressionException
    /// should give you better error reporting.
    /// </summary>
    public sealed class ExpressionEvaluator
    {
        /// <summary>
        /// Receives the native evaluator's error and warning events. It is cleared at the start of
        /// every call below.
        /// </summary>
        private DTSInfoEvents _errorEvents;

        private string _expression;

        private Mw.ExpressionEvaluatorClass _expressionEvaluator = new Mw.ExpressionEvaluatorClass();

        /// <summary>
        /// Wires up the same event sink as the public constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Static Type.")]
        internal ExpressionEvaluator(Type type)
        {
            _errorEvents = new DTSInfoEvents();

            // The sink must be attached before any evaluation. Without it, error descriptions are
            // not captured, and failures surface only as the raw exception.
            _expressionEvaluator.Events = _errorEvents;
        }

        public ExpressionEvaluator()
        {
            _errorEvents = new DTSInfoEvents();

            _expressionEvaluator.Events = _errorEvents;
        }

        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        /// <summary>
        /// Converts the managed dispenser to the native wrapper interface that the evaluator
        /// expects.
        /// </summary>
        public object Evaluate(Dt.VariableDispenser variableDispenser)
        {
            Mw.IDTSVariableDispenser100 wVariableDispenser = Dt.DtsConvert.GetExtendedInterface(variableDispenser);
            return Evaluate(wVariableDispenser);
        }

        [CLSCompliant(false)]
        public object Evaluate(Mw.IDTSVariableDispenser100 variableDispenser)
        {
            object result;

            try
            {
                // Cleared first so that messages from an earlier expression do not end up in this
                // call's exception.
                _errorEvents.ClearErrors();

                // Copied in on every call, so a change to Expression takes effect on the next
                // evaluation.
                _expressionEvaluator.Expression = _expression;

                // Evaluate and Validate differ only in the last argument: true here and false in
                // Validate.
                _expressionEvaluator.Evaluate(variableDispenser, out result, true);

            }
            catch
            {
                // you could check the result tree, but I believe that if
                // error events handle it, then the contents will be there
                if (_errorEvents.Count > 0)
                {
                    // If the evaluator reported errors, they are wrapped into one
                    // ExpressionException that carries the joined text and the separate
                    // descriptions. Otherwise the original exception is rethrown unchanged.
                    string message = _errorEvents.GetMessage();

                    throw new ExpressionException(message, _errorEvents.Errors);
                }
                else
                {
                    // some other exception
                    throw;
                }
            }

            return result;
        }

        public object Validate(Dt.VariableDispenser variableDispenser)
        {
            Mw.IDTSVariableDispenser100 wVariableDispenser = Dt.DtsConvert.GetExtendedInterface(variableDispenser);
            return Validate(wVariableDispenser);
        }

        [CLSCompliant(false)]
        public object Validate(Mw.IDTSVariableDispenser100 variableDispenser)
        {
            object result;

            try
            {
                _errorEvents.ClearErrors();

                _expressionEvaluator.Expression = _expression;

                // Same steps as Evaluate, but false is passed as the last argument of the native
                // call.
                _expressionEvaluator.Evaluate(variableDispenser, out result, false);

            }
            catch
            {
                // you could check the result tree, but I believe that if
                // error events handle it, then the contents will be there
                if (_errorEvents.Count > 0)
                {
                    string message = _errorEvents.GetMessage();

                    throw new ExpressionException(message, _errorEvents.Errors);
                }
                else
                {
                    // some other exception
                    throw;
                }
            }

            return result;
        }

        public bool IsBoolean(Dt.VariableDispenser variableDispenser)
        {
            Mw.IDTSVariableDispenser100 wVariableDispenser = Dt.DtsConvert.GetExtendedInterface(variableDispenser);
            return IsBoolean(wVariableDispenser);
        }

        [CLSCompliant(false)]
        public bool IsBoolean(Mw.IDTSVariableDispenser100 variableDispenser)
        {
            bool result;

            try
            {
                _errorEvents.ClearErrors();

                _expressionEvaluator.Expression = _expression;

                // Reports through result whether the expression yields a Boolean. Errors are
                // handled as in Evaluate.
                _expressionEvaluator.IsBooleanExpression(variableDispenser, out result);

            }
            catch
            {
                // you could check the result tree, but I believe that if
                // error events handle it, then the contents will be there
                if (_errorEvents.Count > 0)
                {
                    string message = _errorEvents.GetMessage();

                    throw new ExpressionException(message, _errorEvents.Errors);
                }
                else
                {
                    // some other exception
                    throw;
                }
            }

            return result;
        }
    }
}
