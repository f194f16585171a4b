// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Wrapper); not the real product.
using System;
using System.Globalization;
using System.Text;

namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
    /// <summary>
    /// A plain evaluator: string literals ("..." with \" \\ \n \t), number literals, variable
    /// references @[Namespace::Name] or @[Name], and + between two strings. Anything else is
    /// reported as an error through Events, then an InvalidOperationException is thrown.
    /// </summary>
    public class ExpressionEvaluatorClass
    {
        #region Private Variables

        private string _text;
        private int _position;
        private IDTSVariableDispenser100 _variableDispenser;

        #endregion

        #region Properties

        public IDTSInfoEvents100 Events { get; set; }

        public string Expression { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Evaluates Expression, reading variables through the dispenser. The stand-in has no
        /// separate validation pass, so fullEvaluation does not change the result.
        /// </summary>
        public void Evaluate(IDTSVariableDispenser100 variableDispenser, out object result, bool fullEvaluation)
        {
            _text = Expression ?? "";
            _position = 0;
            _variableDispenser = variableDispenser;

            SkipSpaces();
            if (_position == _text.Length)
            {
                Fail("The expression is empty.");
            }

            result = ReadOperand();
            SkipSpaces();
            while (_position < _text.Length)
            {
                if (_text[_position] != '+')
                {
                    Fail(string.Format("Unexpected '{0}' at position {1}.", _text[_position], _position + 1));
                }
                _position++;
                object right = ReadOperand();
                if (!(result is string) || !(right is string))
                {
                    Fail("The + operator needs two strings.");
                }
                result = (string)result + (string)right;
                SkipSpaces();
            }
        }

        public void IsBooleanExpression(IDTSVariableDispenser100 variableDispenser, out bool result)
        {
            object value;
            Evaluate(variableDispenser, out value, false);
            result = value is bool;
        }

        #endregion

        #region Private Methods

        private object ReadOperand()
        {
            SkipSpaces();
            if (_position == _text.Length)
            {
                Fail("An operand is missing at the end of the expression.");
            }

            char c = _text[_position];
            if (c == '"')
            {
                return ReadString();
            }
            if (c == '@')
            {
                return ReadVariable();
            }
            if (char.IsDigit(c) || c == '-' || c == '.')
            {
                return ReadNumber();
            }
            // Keywords such as TRUE and FALSE, functions and casts are valid in SSIS expressions,
            // but in this stub they all end here as an error.
            Fail(string.Format("Unexpected '{0}' at position {1}.", c, _position + 1));
            return null;
        }

        private string ReadString()
        {
            StringBuilder sb = new StringBuilder();
            _position++;
            while (_position < _text.Length && _text[_position] != '"')
            {
                char c = _text[_position++];
                if (c == '\\' && _position < _text.Length)
                {
                    char e = _text[_position++];
                    switch (e)
                    {
                        case '"': case '\\': c = e; break;
                        case 'n': c = '\n'; break;
                        case 't': c = '\t'; break;
                        default: Fail(string.Format("Unknown escape \\{0} in a string literal.", e)); break;
                    }
                }
                sb.Append(c);
            }
            if (_position == _text.Length)
            {
                Fail("A string literal is not closed.");
            }
            _position++;
            return sb.ToString();
        }

        private object ReadNumber()
        {
            int start = _position;
            if (_text[_position] == '-') _position++;
            while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.')) _position++;
            string number = _text.Substring(start, _position - start);

            int i;
            long l;
            double d;
            if (int.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i)) return i;
            if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return l;
            if (double.TryParse(number, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d)) return d;
            Fail(string.Format("'{0}' is not a number.", number));
            return null;
        }

        private object ReadVariable()
        {
            int close = _text.IndexOf(']', _position);
            if (_position + 1 >= _text.Length || _text[_position + 1] != '[' || close < 0)
            {
                Fail(string.Format("A variable reference must look like @[User::Name] (position {0}).", _position + 1));
            }
            string name = _text.Substring(_position + 2, close - _position - 2);
            _position = close + 1;

            if (_variableDispenser == null || !_variableDispenser.Contains(name))
            {
                Fail(string.Format("The variable {0} was not found.", name));
            }
            IDTSVariables100 variables = null;
            _variableDispenser.LockOneForRead(name, ref variables);
            object value = variables[0].Value;
            variables.Unlock();
            return value;
        }

        private void SkipSpaces()
        {
            while (_position < _text.Length && char.IsWhiteSpace(_text[_position])) _position++;
        }

        private void Fail(string message)
        {
            bool cancel;
            if (Events != null)
            {
                Events.FireError(0, "ExpressionEvaluator", message, "", 0, out cancel);
            }
            throw new InvalidOperationException(message);
        }

        #endregion
    }
}
