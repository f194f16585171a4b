/*
 * Static helpers for task and component runtime code. They map TypeCode values to Type objects,
 * resolve a path from a variable, a connection or literal text, create and return company folders
 * under the application data locations, and read package variables while holding a read lock. The
 * class has only a private constructor, so every member is reached statically. The folder methods
 * build on the CompanyFolderName field, and the one-argument ApplicationDataFolder builds on the
 * parameterless one.
 */
using Elmelio.Dts.Design;
using Microsoft.SqlServer.Dts.Runtime;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Elmelio.Dts.Runtime
{
    public sealed class RuntimeHelper
    {
        #region Constructors

        private RuntimeHelper()
        {
        }

        #endregion

        #region Tasks/Component Runtime Helpers

        /// <summary>
        /// Retrieves the System.Type that is equivalent to the provided TypeCode.
        /// </summary>
        /// <param name="typeCode">The TypeCode to convert to a Type.</param>
        /// <returns>The System.Type that is equivalent to the provided TypeCode.</returns>
        public static Type GetTypeFromTypeCode(System.TypeCode typeCode)
        {
            // TypeCode.Empty and any value not listed return null, so callers must check the
            // result before using it.
            switch (typeCode)
            {
                case TypeCode.Boolean:
                    return typeof(System.Boolean);
                case TypeCode.Byte:
                    return typeof(System.Byte);
                case TypeCode.Char:
                    return typeof(System.Byte);
                case TypeCode.DateTime:
                    return typeof(System.DateTime);
                case TypeCode.DBNull:
                    return typeof(DBNull);
                case TypeCode.Decimal:
                    return typeof(System.Decimal);
                case TypeCode.Double:
                    return typeof(System.Double);
                case TypeCode.Empty:
                    return null;
                case TypeCode.Int16:
                    return typeof(System.Int16);
                case TypeCode.Int32:
                    return typeof(System.Int32);
                case TypeCode.Int64:
                    return typeof(System.Int64);
                case TypeCode.Object:
                    return typeof(System.Object);
                case TypeCode.SByte:
                    return typeof(System.SByte);
                case TypeCode.Single:
                    return typeof(System.Single);
                case TypeCode.String:
                    return typeof(System.String);
                case TypeCode.UInt16:
                    return typeof(System.Char);
                case TypeCode.UInt32:
                    return typeof(System.UInt32);
                case TypeCode.UInt64:
                    return typeof(System.UInt64);
                default:
                    return null;
            }
        }

        public static Type GetTypeFromDtsProperty(DtsProperty property)
        {
            // Passes DtsProperty.Type straight to the mapping above, so a property of type Empty
            // also yields null.
            return GetTypeFromTypeCode(property.Type);
        }

        /// <summary>
        /// A Variable input reads the named variable through GetVariableValue and calls ToString on
        /// it. An unknown name therefore throws IndexOutOfRangeException, and a null value throws
        /// on ToString. Any input type other than Variable or Connection returns the text
        /// unchanged.
        /// </summary>
        public static string GetPath(ControlInputType inputType, string input, Connections connections, VariableDispenser variableDispenser, object txn)
        {
            if (inputType == ControlInputType.Variable)
            {
                return GetVariableValue(input, variableDispenser).ToString();
            }
            else if (inputType == ControlInputType.Connection)
            {
                // Asks the named connection manager for its connection inside txn and casts the
                // result with as, so a connection object that is not a string yields null.
                return connections[input].AcquireConnection(txn) as string;
            }
            else
            {
                return input;
            }
        }

        /// <summary>
        /// Returns the company folder in the common application data folder. 
        /// </summary>
        /// <returns></returns>
        public static string CommonApplicationDataFolder()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // Only the base special folder has to exist. The company subfolder is created on
            // demand, so the first call gives <CommonApplicationData>\Elmelio with
            // CompanyFolderName left at its default.
            if (Directory.Exists(path))
            {
                string elmelioPath = Path.Combine(path, RuntimeHelper.CompanyFolderName);

                // CreateDirectory also succeeds when the folder already exists, so another process
                // creating it between the check and the call causes no failure.
                if (!Directory.Exists(elmelioPath)) Directory.CreateDirectory(elmelioPath);

                return elmelioPath;
            }
            else
                throw new DirectoryNotFoundException(string.Format("Directory for SpecialFolder.CommonApplicationData was not found, '{0}'", path)); ;
        }

        public static string CommonApplicationLicenseFolder()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (Directory.Exists(path))
            {
                // Nests two levels to give <CommonApplicationData>\Elmelio\Licenses;
                // CreateDirectory creates both missing levels in one call.
                string elmelioPath = Path.Combine(Path.Combine(path, RuntimeHelper.CompanyFolderName), "Licenses");

                if (!Directory.Exists(elmelioPath)) Directory.CreateDirectory(elmelioPath);

                return elmelioPath;
            }
            else
                throw new DirectoryNotFoundException(string.Format("Directory for SpecialFolder.CommonApplicationData was not found, '{0}'", path)); ;
        }

        public static string ApplicationDataFolder()
        {
            // Uses the same pattern under the per-user ApplicationData folder instead of the
            // machine-wide one.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (Directory.Exists(path))
            {

                string elmelioPath = Path.Combine(path, RuntimeHelper.CompanyFolderName);

                if (!Directory.Exists(elmelioPath)) Directory.CreateDirectory(elmelioPath);

                return elmelioPath;
            }
            else
                throw new DirectoryNotFoundException(string.Format("Directory for SpecialFolder.CommonApplicationData was not found, '{0}'", path)); ;
        }

        public static string ApplicationDataFolder(string applicationName)
        {
            // Because this calls the parameterless overload first, both the company folder and the
            // application subfolder exist on return. For example, "Reports" gives
            // <ApplicationData>\Elmelio\Reports.
            string path = Path.Combine(ApplicationDataFolder(), applicationName);

            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            return path;
        }

        public static string GetVariableStringValue(Variable variable)
        {
            // String values are wrapped in single quotes, so abc becomes 'abc'. UInt16 values go
            // through Convert.ToChar and are written as that one character, so 65 becomes A. Every
            // other type uses its own ToString.
            if (variable.DataType == TypeCode.String)
            {
                return string.Format("'{0}'", variable.Value);
            }
            else if (variable.DataType == TypeCode.UInt16)
            {
                return Convert.ToChar(variable.Value).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                return variable.Value.ToString();
            }
        }

        public static object GetVariableValue(string variableName, VariableDispenser variableDispenser)
        {
            // Unknown names are rejected before any lock is taken, with an
            // IndexOutOfRangeException that includes the variable name.
            if (variableDispenser.Contains(variableName))
            {
                Variables variables = null;
                // LockOneForRead fills variables with a locked collection. The finally block
                // unlocks it even though the value is returned from inside the try, so the lock is
                // released on both the success and the failure path.
                variableDispenser.LockOneForRead(variableName, ref variables);
                try
                {
                    return variables[variableName].Value;
                }
                finally
                {
                    variables.Unlock();
                }
            }
            else
            {
                throw new IndexOutOfRangeException("Variable not found (" + variableName + "). Critical error and validation failure.");
            }
        }

        public static Variable[] GetLocalVariables(Variables variables)
        {
            // Keyed by QualifiedName. When a name repeats, the variable whose GetPackagePath
            // string is longer replaces the stored one, and on equal lengths the first one seen
            // stays. The returned array follows the dictionary's value order.
            Dictionary<string, Variable> localVariables = new Dictionary<string, Variable>();

            foreach (Variable variable in variables)
            {
                if (localVariables.ContainsKey(variable.QualifiedName))
                {
                    if (variable.GetPackagePath().Length > localVariables[variable.QualifiedName].GetPackagePath().Length)
                    {
                        localVariables[variable.QualifiedName] = variable;
                    }
                }
                else
                {
                    localVariables.Add(variable.QualifiedName, variable);
                }
            }

            Variable[] localVariableArray = new Variable[localVariables.Count];

            localVariables.Values.CopyTo(localVariableArray, 0);

            return localVariableArray;
        }


        public static string GetVariableScope(Variable variable)
        {
            // Cuts the last ".Variables[" and everything after it, then everything up to and
            // including the last backslash. For example, \Package\Loop.Variables[User::X] becomes
            // \Package\Loop and then Loop. A path without ".Variables[" makes LastIndexOf return
            // -1, and Remove throws ArgumentOutOfRangeException.
            string path = variable.GetPackagePath();
            path = path.Remove(path.LastIndexOf(".Variables["));
            return path.Remove(0, 1 + path.LastIndexOf('\\'));
        }


        #endregion

        #region Constants

        /// <summary>
        /// A static field that is not readonly, so assigning it changes the folder name used by
        /// every later call to the folder methods.
        /// </summary>
        public static string CompanyFolderName = "Elmelio";

        #endregion
    }
}
