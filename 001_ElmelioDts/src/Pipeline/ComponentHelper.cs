/*
 * Static helpers for SSIS data flow components, built on the DTS pipeline wrapper interfaces. One
 * group refuses metadata edits: it fires an error event on the component and then throws a
 * PipelineComponentHResultException. The PostError and PostWarning methods send messages through
 * FireError and FireWarning on the same metadata object. Another group creates, finds and reads
 * custom properties, and every public lookup overload hands its collection to one private name
 * search. The column helpers copy input columns to outputs and record each source lineage ID in
 * the InputColumnLineageID property, which RemoveOutputColumn later uses to find the copy, while
 * the type helpers map buffer data types to managed types and Excel type strings.
 */
using System;
using System.Collections;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Elmelio.Dts.Pipeline
{

    /// <summary>
    /// Holds only static members; the private constructor below keeps it from being instantiated.
    /// </summary>
    public sealed class ComponentHelper
    {
        #region Constants

        /// <summary>
        /// Custom property names used as collection keys. The search loops in this class compare
        /// names with ==, an ordinal, case-sensitive match, so spelling and case must agree
        /// exactly.
        /// </summary>
        public const string ExternalColumnName = "ExternalColumnName";
        /// <summary>
        /// Names the output-column property that stores the LineageID of the input column the
        /// output column was copied from. AddOutputColumn writes it as an Int32, and
        /// RemoveOutputColumn and the rename step in AddOutputColumn read it back, so all three
        /// must agree on this name and that type.
        /// </summary>
        public const string InputColumnLineageIDProperty = "InputColumnLineageID";
        public const string InputColumnName = "InputColumnName";
        
        public const string OutputColumnName = "OutputColumnName";
        public const string OutputColumnDataLength = "OutputColumnDataLength";

        /// <summary>
        /// Composite format strings whose {0} placeholder takes a property name, meant for
        /// string.Format when a write to that property is rejected.
        /// </summary>
        public const string PropertyReadOnly = "The {0} property is read-only.";
        public const string PropertyReadOnlyAndInternal = "The {0} property is read-only. It is used internally by the component and cannot be changed.";
        #endregion
        #region Constructors

        /// <summary>
        /// Private so no instance can be created; every member is static.
        /// </summary>
        private ComponentHelper()
        {}

        #endregion
        #region Methods

        /// <summary>
        /// Fires an error event and then throws with a fixed HRESULT, so control never returns
        /// normally. The IDTSOutput100 return type only lets a caller use the call as a return
        /// expression. The resource message is formatted with the component name as argument {0}.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSOutput100 PreventInsertOutput(IDTSComponentMetaData100 componentMetaData)
        {
            PostErrorFormat(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorInsertOutput, componentMetaData.Name);
            // The order matters: the error is posted first, because nothing after the throw runs.
            throw new PipelineComponentHResultException(-1071611889);
        }

        /// <summary>
        /// Same pattern for deleting an output: an error event carrying the component name, then an
        /// HResult exception, so the method never returns.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventDeleteOutput(IDTSComponentMetaData100 componentMetaData)
        {
            PostErrorFormat(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorDeleteOutput, componentMetaData.Name);
            throw new PipelineComponentHResultException(-1071611887);
        }


        /// <summary>
        /// Same pattern for inserting an input; the return type is never produced because the
        /// method always throws.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSInput100 PreventInsertInput(IDTSComponentMetaData100 componentMetaData)
        {
            PostErrorFormat(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorInsertInput, componentMetaData.Name);
            throw new PipelineComponentHResultException(-1071611890);
        }


        /// <summary>
        /// Same pattern for deleting an input: a formatted error event, then a throw.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventDeleteInput(IDTSComponentMetaData100 componentMetaData)
        {
            PostErrorFormat(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorDeleteInput, componentMetaData.Name);
            throw new PipelineComponentHResultException(-1071611888);
        }


        /// <summary>
        /// Unlike the insert and delete guards above, this one posts its resource message unchanged
        /// through PostError and does not format in the component name.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventOnDeletingInputColumn(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorOnDeletingInputColumn);
            throw new PipelineComponentHResultException(-1071611880);
        }


        /// <summary>
        /// Returns IDTSOutputColumn100 in type only; it always throws after posting the unformatted
        /// resource message.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSOutputColumn100 PreventInsertOutputColumnAt(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorInsertOutputColumnAt );
            throw new PipelineComponentHResultException(-1071611879);
        }


        /// <summary>
        /// Posts the message formatted with the component name, then throws the same HRESULT as
        /// PreventOnDeletingInputColumn.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventDeleteOutputColumn(IDTSComponentMetaData100 componentMetaData)
        {
            PostErrorFormat(componentMetaData, Elmelio.Dts.Properties.Resources.ErrorDeleteOutputColumn, componentMetaData.Name);
            throw new PipelineComponentHResultException(-1071611880);
        }


        /// <summary>
        /// Throws at once without firing any error event, so the exception's HRESULT is the only
        /// signal the caller gets.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSCustomProperty100 PreventSetOutputColumnPropertyReadOnly(IDTSComponentMetaData100 componentMetaData)
        {
            throw new PipelineComponentHResultException(-1073614815); 
        }


        /// <summary>
        /// Like the method above, it fires no event before throwing.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSCustomProperty100 PreventSetOutputColumnProperty(IDTSComponentMetaData100 componentMetaData)
        {
            throw new PipelineComponentHResultException(-1071628288);
        }


        /// <summary>
        /// The four external-metadata guards share one literal message, posted unformatted, and
        /// differ only in the HRESULT they throw.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventDeleteExternalMetadataColumn(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, "No modifications to external metadata are permitted.");
            throw new PipelineComponentHResultException(-1071611880);
        }


        /// <summary>
        /// Always throws after posting the shared message; no column is ever returned.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSExternalMetadataColumn100 PreventInsertExternalMetadataColumnAt(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, "No modifications to external metadata are permitted.");
            throw new PipelineComponentHResultException(-1071611879);
        }


        /// <summary>
        /// Posts the shared external-metadata message, then throws its own HRESULT.
        /// </summary>
        [CLSCompliant(false)]
        public static void PreventSetExternalMetadataColumnDataTypeProperties(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, "No modifications to external metadata are permitted.");
            throw new PipelineComponentHResultException(-1071628246);
        }


        /// <summary>
        /// Posts the shared external-metadata message, then throws; no property is ever returned.
        /// </summary>
        [CLSCompliant(false)]
        public static IDTSCustomProperty100 PreventSetExternalMetadataColumnProperty(IDTSComponentMetaData100 componentMetaData)
        {
            PostError(componentMetaData, "No modifications to external metadata are permitted.");
            throw new PipelineComponentHResultException(-1071628282);
        }

        /// <summary>
        /// Allows the component to post a standard error message.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="message">The message.</param>
        [CLSCompliant(false)]
        public static void PostError(IDTSComponentMetaData100 componentMetaData, string message)
        {
            // Passes 0 as the error code and help context, an empty help file, and the component
            // name as subcomponent. The cancel flag from FireError is discarded, so a caller that
            // needs it must use the overload with the out parameter.
            componentMetaData.FireError(0, componentMetaData.Name, message , "", 0, out _);
        }


        [CLSCompliant(false)]
        public static void PostError(IDTSComponentMetaData100 componentMetaData, string message, out bool cancel)
        {
            // Makes the same FireError call as above but passes the cancel flag back to the
            // caller.
            componentMetaData.FireError(0, componentMetaData.Name, message, "", 0, out cancel);
        }


        [CLSCompliant(false)]
        public static void PostErrorFormat(IDTSComponentMetaData100 componentMetaData, string message, params object[] args)
        {
            // Example: message "Cannot add to {0}." with argument "Loader" fires "Cannot add to
            // Loader.". A message with literal braces must escape them as {{ and }}, or
            // string.Format throws FormatException.
            componentMetaData.FireError(0, componentMetaData.Name, string.Format(message, args), "", 0, out _);
        }
        
        
        /// <summary>
        /// Because a params array must come last, cancel sits before args here; the caller receives
        /// the cancel flag that FireError sets.
        /// </summary>
        [CLSCompliant(false)]
        public static void PostErrorFormat(IDTSComponentMetaData100 componentMetaData, string message, out bool cancel , params object[] args)
        {
            componentMetaData.FireError(0, componentMetaData.Name, string.Format(message, args), "", 0, out cancel);
        }


        [CLSCompliant(false)]
        public static void PostWarning(IDTSComponentMetaData100 componentMetaData, string message, params object[] args)
        {
            // Formats message with args and fires it as a warning with error code 0, an empty help
            // file and help context 0; a warning has no cancel flag to return.
            componentMetaData.FireWarning(0, componentMetaData.Name, string.Format(message, args), "", 0);
        }


        [CLSCompliant(false)]
        public static void PostWarningFormat(IDTSComponentMetaData100 componentMetaData, string message, params object[] args)
        {
            // Builds and fires the warning exactly as PostWarning does: string.Format, then
            // FireWarning with the same fixed arguments.
            componentMetaData.FireWarning(0, componentMetaData.Name, string.Format(message, args), "", 0);
        }


        /// <summary>
        /// Sets the static component metadata.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        [CLSCompliant(false)]
        public static void SetStaticComponentMetaData(IDTSComponentMetaData100 componentMetaData)
        {
            // GetCallingAssembly returns the assembly of the method that called this one, so the
            // attributes below come from the caller's assembly, not from this helper's own when
            // the two differ.
            System.Reflection.Assembly  assembly = System.Reflection.Assembly.GetCallingAssembly();


            System.Reflection.AssemblyProductAttribute assemblyProduct = (System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof (System.Reflection.AssemblyProductAttribute));
            componentMetaData.Name = assemblyProduct.Product;
            

            System.Reflection.AssemblyDescriptionAttribute assemblyInfo = (System.Reflection.AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof (System.Reflection.AssemblyDescriptionAttribute));
            componentMetaData.Description = assemblyInfo.Description;

            System.Reflection.AssemblyCopyrightAttribute assemblyCopyright = (System.Reflection.AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof (System.Reflection.AssemblyCopyrightAttribute));

            System.Reflection.AssemblyCompanyAttribute assemblyCompany = (System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly, typeof (System.Reflection.AssemblyCompanyAttribute));

            componentMetaData.ContactInfo = componentMetaData.Name + "; " + assemblyCompany.Company + "; " + assemblyCopyright.Copyright + "; http://www.vendor.example";
        }


        [CLSCompliant(false)]
        public static bool CompareColumn(IDTSOutputColumn100 outputColumn, IKDataColumn baseColumn)
        {
            // Compares only DataType, Length, Scale and CodePage. Precision is not checked, so two
            // numeric columns that differ only in precision count as equal.
            return outputColumn.DataType == baseColumn.DataType && outputColumn.Length == baseColumn.Length && outputColumn.Scale == baseColumn.Scale && outputColumn.CodePage == baseColumn.CodePage;
        }


        [CLSCompliant(false)]
        public static bool CompareColumn(IDTSExternalMetadataColumn100 externalColumn, IKDataColumn baseColumn)
        {
            // Applies the same four-property check between an external metadata column and the
            // base column.
            return externalColumn.DataType == baseColumn.DataType && externalColumn.Length == baseColumn.Length && externalColumn.Scale == baseColumn.Scale && externalColumn.CodePage == baseColumn.CodePage;
        }


        [CLSCompliant(false)]
        public static bool CompareColumn(IDTSOutputColumn100 outputColumn, IDTSExternalMetadataColumn100 externalColumn)
        {
            // Applies the same four-property check between an output column and an external
            // metadata column; precision is again ignored.
            return outputColumn.DataType == externalColumn.DataType && outputColumn.Length == externalColumn.Length && outputColumn.Scale == externalColumn.Scale && outputColumn.CodePage == externalColumn.CodePage;
        }


        [CLSCompliant(false)]
        public static object GetPropertyValue(string propertyName, IDTSComponentMetaData100 componentMetaData)
        {
            // Looks the property up by name through the collection indexer; a null result becomes
            // an InvalidPipelinePropertyException that names the requested property.
            IDTSCustomProperty100 property = componentMetaData.CustomPropertyCollection[propertyName];
            
            if (property == null)
            {
                throw new InvalidPipelinePropertyException(string.Format("The component property '{0}' does not exist.", propertyName));
            }

            // The stored value is returned boxed and unconverted.
            return property.Value;
        }


        [CLSCompliant(false)]
        public static object GetPropertyVariableValue(string propertyName, IDTSComponentMetaData100 componentMetaData, IDTSVariableDispenser100 variableDispenser)
        {
            // Two-step lookup: the named component property holds a variable name, and the method
            // returns that variable's value, read under a read lock from the variable dispenser.
            object variable = GetPropertyValue(propertyName, componentMetaData);
            // Null and a value whose ToString is empty both fail here, so an unset property is
            // rejected before the dispenser is consulted.
            if (variable == null || variable.ToString().Length == 0)
            {
                throw new InvalidPipelinePropertyException(string.Format("The component property '{0}' value is null or empty.", propertyName));
            }
            
            string variableName = variable.ToString();

            IDTSVariables100 variables = null;

            // Checking Contains first lets an unknown name raise a message that cites both the
            // property and the name it held.
            if (!variableDispenser.Contains(variableName))
            {
                throw new InvalidPipelinePropertyException(string.Format("The component property '{0}' value of '{1}' does not match a valid variable name.", propertyName, variableName));
            }

            // LockOneForRead fills variables with a collection holding only the one locked
            // variable, which is why the value is read at index 0.
            variableDispenser.LockOneForRead(variableName, ref variables);

            object runtimeValue = variables[0].Value;

            // The lock is released right after the value is copied out, so the result is what the
            // variable held at read time.
            variables.Unlock();

            return runtimeValue;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, string propertyValue, bool exposeExpression)
        {
            // AddComponentCustomProperty reuses any existing property with this name, so a second
            // call overwrites the description and value instead of adding a duplicate.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            // CPET_NOTIFY lets the property be set through a property expression. When
            // exposeExpression is false the expression type is left as it was, which matters for a
            // reused property.
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">if set to <c>true</c> [property value].</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, bool propertyValue, bool exposeExpression)
        {
            // Same flow as the string overload but stores a boxed bool; an existing property with
            // this name is reused and overwritten.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">Value of the property.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, int propertyValue, bool exposeExpression)
        {
            // Same flow with a boxed int value, reusing any property of the same name.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">Value of the property.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, ulong propertyValue, bool exposeExpression)
        {
            // Same flow with the value stored boxed as ulong.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="typeConverter">Fully name type converter .NET class.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        /// <param name="typeEditor">Fully name type editor .NET class.</param>
        /// <param name="containsID">if set to <c>true</c> [contains ID].</param>
        /// <param name="encryptionRequired">if set to <c>true</c> [encryption required].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, string propertyValue, string typeConverter, bool exposeExpression, string typeEditor, bool containsID, bool encryptionRequired)
        {
            // Besides the value and expression support, this overload always sets ContainsID and
            // EncryptionRequired, even on a reused property.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            property.ContainsID = containsID;
            property.EncryptionRequired = encryptionRequired;
            // A null or empty converter or editor name leaves TypeConverter and UITypeEditor
            // untouched, so a reused property keeps whatever was set before.
            if (!string.IsNullOrEmpty(typeConverter)) property.TypeConverter = typeConverter;
            if (!string.IsNullOrEmpty(typeEditor)) property.UITypeEditor = typeEditor;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="typeConverter">Fully name type converter .NET class.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        /// <param name="typeEditor">Fully name type editor .NET class.</param>
        /// <param name="containsID">if set to <c>true</c> [contains ID].</param>
        /// <param name="encryptionRequired">if set to <c>true</c> [encryption required].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, int propertyValue, string typeConverter, bool exposeExpression, string typeEditor, bool containsID, bool encryptionRequired)
        {
            // Same as the string version of this extended overload, but stores a boxed int.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            property.ContainsID = containsID;
            property.EncryptionRequired = encryptionRequired;
            if (!string.IsNullOrEmpty(typeConverter)) property.TypeConverter = typeConverter;
            if (!string.IsNullOrEmpty(typeEditor)) property.UITypeEditor = typeEditor;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds a component property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="typeConverter">Fully name type converter .NET class.</param>
        /// <param name="exposeExpression">if set to <c>true</c> [expose expression].</param>
        /// <param name="typeEditor">Fully name type editor .NET class.</param>
        /// <param name="containsID">if set to <c>true</c> [contains ID].</param>
        /// <param name="encryptionRequired">if set to <c>true</c> [encryption required].</param>
        [CLSCompliant(false)]
        public static void AddComponentProperty(IDTSComponentMetaData100 componentMetaData, string propertyName, string propertyDescription, Enum propertyValue, string typeConverter, bool exposeExpression, string typeEditor, bool containsID, bool encryptionRequired)
        {
            // Same as the other extended overloads; the value is stored boxed as its own enum
            // type.
            IDTSCustomProperty100 property = AddComponentCustomProperty(componentMetaData, propertyName);
            property.Name = propertyName;
            property.Description = propertyDescription;
            property.Value = propertyValue;
            property.ContainsID = containsID;
            property.EncryptionRequired = encryptionRequired;
            if (!string.IsNullOrEmpty(typeConverter)) property.TypeConverter = typeConverter;
            if (!string.IsNullOrEmpty(typeEditor)) property.UITypeEditor = typeEditor;
            if (exposeExpression) property.ExpressionType = DTSCustomPropertyExpressionType.CPET_NOTIFY;
        }

        /// <summary>
        /// Adds component CustomProperty.
        /// </summary>
        /// <param name="propertyCollection">The property collection.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property default value.</param>
        /// <param name="valueTypeCode">The property type.</param>
        /// <returns>The new custom property.</returns>
        [CLSCompliant(false)]
        public static IDTSCustomProperty100 AddCustomProperty(IDTSCustomPropertyCollection100 propertyCollection, string propertyName, object propertyValue, TypeCode valueTypeCode)
        {
            // Unlike AddComponentCustomProperty, this always creates a new entry. Calling it twice
            // with one name gives two properties of that name, and the name searches in this class
            // then find the first.
            IDTSCustomProperty100 customProperty = propertyCollection.New();
            customProperty.Name = propertyName;
            // Convert.ChangeType converts the value before it is stored. Example: the boxed int 42
            // with TypeCode.Int32 stays 42, and the string "42" becomes the int 42; a value that
            // can't be converted throws.
            customProperty.Value = Convert.ChangeType(propertyValue, valueTypeCode);
            return customProperty;
        }

        /// <summary>
        /// Adds the custom property.
        /// </summary>
        /// <param name="componentMetaData">The component meta data.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The existing or new custom property.</returns>
        private static IDTSCustomProperty100 AddComponentCustomProperty(IDTSComponentMetaData100 componentMetaData, string propertyName)
        {
            // Searches linearly for an exact ordinal name match and returns the first hit. With no
            // hit it creates a new entry, which is why every AddComponentProperty overload assigns
            // Name straight afterwards.
            IDTSCustomPropertyCollection100 propertyCollection = componentMetaData.CustomPropertyCollection;
            IDTSCustomProperty100 property = null;
            for (int i = 0; i < propertyCollection.Count; i++)
            {
                if (propertyCollection[i].Name == propertyName)
                {
                    property = propertyCollection[i];
                    break;
                }
            }

            if (property == null) property = propertyCollection.New();
            return property;
        }

        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSComponentMetaData100 componentMetaData, string propertyName)
        {
            // Each public CustomPropertyExists overload passes its object's
            // CustomPropertyCollection to the private collection version, which relies on
            // GetCustomPropertyIndex.
            return CustomPropertyExists(componentMetaData.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSInput100 input, string propertyName)
        {
            return CustomPropertyExists(input.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSOutput100 output, string propertyName)
        {
            return CustomPropertyExists(output.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSInputColumn100 inputColumn, string propertyName)
        {
            return CustomPropertyExists(inputColumn.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSOutputColumn100 outputColumn, string propertyName)
        {
            return CustomPropertyExists(outputColumn.CustomPropertyCollection, propertyName);
        }

        [CLSCompliant(false)]
        public static bool CustomPropertyExists(IDTSExternalMetadataColumn100 externalColumn, string propertyName)
        {
            return CustomPropertyExists(externalColumn.CustomPropertyCollection, propertyName);
        }

        private static bool CustomPropertyExists(IDTSCustomPropertyCollection100 propertyCollection, string propertyName)
        {
            // Returns true for any index other than -1, the not-found result of the search.
            if (GetCustomPropertyIndex(propertyCollection, propertyName) == -1) return false;
            else return true;
        }

        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSComponentMetaData100 componentMetaData, string propertyName)
        {
            // The public index overloads forward to the collection search below, where -1 means no
            // property has that name.
            return GetCustomPropertyIndex(componentMetaData.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSInput100 input, string propertyName)
        {
            return GetCustomPropertyIndex(input.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSOutput100 output, string propertyName)
        {
            return GetCustomPropertyIndex(output.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSInputColumn100 inputColumn, string propertyName)
        {
            return GetCustomPropertyIndex(inputColumn.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSOutputColumn100 outputColumn, string propertyName)
        {
            return GetCustomPropertyIndex(outputColumn.CustomPropertyCollection, propertyName);
        }


        [CLSCompliant(false)]
        public static int GetCustomPropertyIndex(IDTSExternalMetadataColumn100 externalColumn, string propertyName)
        {
            return GetCustomPropertyIndex(externalColumn.CustomPropertyCollection, propertyName);
        }

        private static int GetCustomPropertyIndex(IDTSCustomPropertyCollection100 propertyCollection, string propertyName)
        {
            // Count is read once before the loop. The first position whose Name equals
            // propertyName wins, so among duplicates the earliest is returned, and an empty
            // collection gives -1.
            int count = propertyCollection.Count;
            for (int counter = 0; counter < count; counter++)
            {
                if (propertyCollection[counter].Name == propertyName)
                {
                    return counter;
                }
            }
            return -1;
        }


        [CLSCompliant(false)]
        public static void RemoveOutputColumn(IDTSComponentMetaData100 component, int outputID, int lineageID)
        {
            // Removes the first column of the given output whose InputColumnLineageID equals
            // lineageID. If no column matches, the output is left as it is.
            IDTSOutput100 currentOutput = component.OutputCollection.GetObjectByID(outputID);
            foreach (IDTSOutputColumn100 column in currentOutput.OutputColumnCollection)
            {
                if (CustomPropertyExists(column, ComponentHelper.InputColumnLineageIDProperty))
                {
                    IDTSCustomProperty100 property = column.CustomPropertyCollection[ComponentHelper.InputColumnLineageIDProperty];
                    // The unboxing cast needs the stored value to be an Int32, which
                    // AddOutputColumn ensures by storing it through TypeCode.Int32.
                    if (property.Value != null && (int)property.Value == lineageID)
                    {
                        // Breaking right after the removal stops the foreach from going on over a
                        // collection that has just changed, and it means at most one column is
                        // removed.
                        currentOutput.OutputColumnCollection.RemoveObjectByID(column.ID);
                        break;
                    }
                }
            }
        }


        [CLSCompliant(false)]
        public static IDTSOutputColumn100 AddOutputColumn(IDTSComponentMetaData100 component, int outputID, int inputID, IDTSInputColumn100 inputColumn)
        {
            // Copies an input column into the given output with the same data type properties and
            // records its LineageID. If the name clashes with an existing column, both columns get
            // an upstream-component prefix.
            IDTSOutput100 currentOutput = component.OutputCollection.GetObjectByID(outputID);

            string columnName = inputColumn.Name;
            foreach (IDTSOutputColumn100 column in currentOutput.OutputColumnCollection)
            {
                // Example: the output already has "Id", whose lineage property points to an input
                // column from upstream "SrcA". Adding "Id" from "SrcB" names the new column
                // "SrcB.Id" and renames the existing one to "SrcA.Id". An existing column without
                // the lineage property keeps its name.
                if (column.Name == inputColumn.Name)
                {
                    columnName = string.Format("{0}.{1}", inputColumn.UpstreamComponentName, inputColumn.Name);
                    if (CustomPropertyExists(column, ComponentHelper.InputColumnLineageIDProperty))
                    {
                        IDTSInput100 input = component.InputCollection.GetObjectByID(inputID);
                        // The stored lineage ID finds the input column the existing output column
                        // came from, and that column's upstream component gives the prefix.
                        // inputID must therefore name the input that holds that column.
                        int lineageID = Convert.ToInt32(column.CustomPropertyCollection[ComponentHelper.InputColumnLineageIDProperty].Value); 
                        IDTSInputColumn100 inputColumnThatOwnsName = input.InputColumnCollection.GetInputColumnByLineageID(lineageID);
                        column.Name = string.Format("{0}.{1}", inputColumnThatOwnsName.UpstreamComponentName, column.Name);
                    }
                }
            }

            var outputColumn = currentOutput.OutputColumnCollection.New();
            outputColumn.Name = columnName;
            // Stores the LineageID as an Int32 so that RemoveOutputColumn's unboxing cast reads
            // the type it expects.
            ComponentHelper.AddCustomProperty(outputColumn.CustomPropertyCollection, ComponentHelper.InputColumnLineageIDProperty, inputColumn.LineageID, TypeCode.Int32);
            // Copies length, precision, scale and code page unchanged from the input column.
            outputColumn.SetDataTypeProperties(inputColumn.DataType, inputColumn.Length, inputColumn.Precision, inputColumn.Scale, inputColumn.CodePage);
            return outputColumn;
        }


        [CLSCompliant(false)]
        public static IDTSOutputColumn100 GetColumnByProperty(IDTSOutputColumnCollection100 columnCollection, string propertyName, object propertyValue)
        {
            // Returns the first output column whose named custom property equals propertyValue, or
            // null when none does. The Count check skips columns that have no properties before
            // the name search runs.
            for (int i = 0, iii = columnCollection.Count; i < iii; i++)
            {
                IDTSOutputColumn100 column = columnCollection[i];
                // Equals on boxed values also compares types, so a stored Int32 5 does not match a
                // long 5 passed as propertyValue.
                if (column.CustomPropertyCollection.Count > 0 && CustomPropertyExists(column, propertyName) && column.CustomPropertyCollection[propertyName].Value.Equals(propertyValue)) return column;
            }
            return null;
        }


        [CLSCompliant(false)]
        public static IDTSInputColumn100 GetColumnByProperty(IDTSInputColumnCollection100 columnCollection, string propertyName, object propertyValue)
        {
            // Input-column version with the same first-match result and the same type-sensitive
            // comparison.
            for (int i = 0, iii = columnCollection.Count; i < iii; i++)
            {
                IDTSInputColumn100 column = columnCollection[i];
                if (column.CustomPropertyCollection.Count > 0 && CustomPropertyExists(column, propertyName) && column.CustomPropertyCollection[propertyName].Value.Equals(propertyValue)) return column;
            }
            return null;
        }


        /// <summary>
        /// Maps the buffer type to one compatible with Excel.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns>The mapped data type.</returns>
        [CLSCompliant(false)]
        public static DataType ConvertBufferDataTypeToFitExcel(DataType dataType, ref int length, ref int precision, ref int scale)
        {
            // Date and time types become DT_DATE. Decimal, numeric, every integer type and DT_R4
            // become DT_R8, with length, precision and scale reset through the ref parameters.
            // DT_STR widens to Unicode and DT_TEXT becomes DT_NTEXT; any other type, such as DT_R8
            // or DT_WSTR, comes back unchanged.
            switch (dataType)
            {
                case DataType.DT_DBDATE:
                case DataType.DT_DBTIME:
                case DataType.DT_DBTIMESTAMP:
                    {
                        return DataType.DT_DATE;
                    }

                case DataType.DT_DECIMAL:
                case DataType.DT_NUMERIC:
                    {
                        precision = 0;
                        scale = 0;
                        length = 0;
                        return DataType.DT_R8;
                    }
                case DataType.DT_I2:
                case DataType.DT_I4:
                case DataType.DT_R4:
                case DataType.DT_I1:
                case DataType.DT_UI1:
                case DataType.DT_UI2:
                case DataType.DT_UI4:
                case DataType.DT_I8:
                case DataType.DT_UI8:
                    {
                        precision = 0;
                        scale = 0;
                        length = 0;
                        return DataType.DT_R8;
                    }
                case DataType.DT_STR:
                    {
                        // Example: DT_STR of length 100 becomes DT_WSTR and keeps length 100,
                        // while length 300 becomes DT_NTEXT. GetExcelTypeString applies the same
                        // 255 cutoff to DT_WSTR.
                        if (length > 255) return DataType.DT_NTEXT;
                        return DataType.DT_WSTR;
                    }
                case DataType.DT_TEXT:
                    {
                        return DataType.DT_NTEXT;
                    }
            }
            return dataType;
        }


        /// <summary>
        /// Converts the type of the buffer data to a managed type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns>The managed type.</returns>
        [CLSCompliant(false)]
        public static Type ConvertBufferDataTypeToManagedType(DataType dataType)
        {
            bool isLong;
            // Drops the isLong flag from the full overload; call that overload to tell DT_TEXT and
            // DT_NTEXT apart from short strings.
            return ConvertBufferDataTypeToManagedType(dataType, out isLong);
        }


        /// <summary>
        /// Converts the type of the buffer data to a managed type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="isLong">if set to <c>true</c> [is long].</param>
        /// <returns>The managed type.</returns>
        [CLSCompliant(false)]
        public static Type ConvertBufferDataTypeToManagedType(DataType dataType, out bool isLong)
        {
            // isLong is cleared first so that it stays false for every type except the two
            // long-text ones.
            isLong = false;
            switch (dataType)
            {
                case DataType.DT_DBDATE:
                case DataType.DT_DBTIME:
                case DataType.DT_DBTIMESTAMP:
                    {
                        return typeof(DateTime);
                    }

                case DataType.DT_DECIMAL:
                case DataType.DT_NUMERIC:
                    {
                        return typeof(decimal);
                    }

                case DataType.DT_I1:
                    return typeof (sbyte);
                case DataType.DT_I2:
                    return typeof (short);
                case DataType.DT_I4:
                    return typeof (int);
                case DataType.DT_I8:
                    return typeof (long);
                case DataType.DT_R4:
                    return typeof (float);
                case DataType.DT_UI1:
                    return typeof (byte);
                case DataType.DT_UI2:
                    return typeof (ushort);
                case DataType.DT_UI4:
                    return typeof (uint);
                case DataType.DT_UI8:
                    return typeof (ulong);
                case DataType.DT_STR:
                case DataType.DT_WSTR:
                    {
                        return typeof(string);
                    }
                case DataType.DT_NTEXT:
                case DataType.DT_TEXT:
                    {
                        isLong = true;
                        return typeof(string);
                    }
                default:
                    {
                        // Any type without a case, for example DT_BOOL, DT_R8, DT_DATE, DT_CY or
                        // DT_GUID, throws ArgumentOutOfRangeException instead of returning a type.
                        throw new ArgumentOutOfRangeException("dataType");
                    }
            }
        }


        /// <summary>
        /// Gets the type of the string used to represent the specified data type value in the Excel table.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="length">The length.</param>
        /// <param name="precision">The precision.</param>
        /// <param name="scale">The scale.</param>
        /// <returns>the Excel data type as string</returns>
        [CLSCompliant(false)]
        public static string GetExcelTypeString(DataType dataType, int length, int precision, int scale)
        {
            // Normalizes the type first, so the switch below needs cases only for the types that
            // mapping can produce, plus DT_CY and DT_BOOL, which pass through unchanged. length,
            // precision and scale are local copies here and may be reset.
            dataType = ConvertBufferDataTypeToFitExcel(dataType, ref length, ref precision, ref scale);

            switch (dataType)
            {
                case DataType.DT_R8:
                    {
                        // Precision is fixed at 18. For decimal or integer input the mapping above
                        // has set scale to 0, so the result is NUMERIC(18,0); a DT_R8 input keeps
                        // the scale passed in, so scale 4 gives NUMERIC(18,4).
                        return string.Format("NUMERIC({0},{1})", 18, scale);
                    }
                case DataType.DT_CY:
                    {
                        return "MONEY";
                    }
                case DataType.DT_BOOL:
                    {
                        return "BIT";
                    }
                case DataType.DT_DATE:
                    {
                        return "DATETIME";
                    }
                case DataType.DT_WSTR:
                    {
                        // Example: DT_WSTR of length 50 gives NVARCHAR(50), while length 256 gives
                        // NTEXT.
                        if (length > 255) return "NTEXT";
                        return string.Format("NVARCHAR({0})", length);
                    }
                case DataType.DT_NTEXT:
                    {
                        return "NTEXT";
                    }
            }
            // Any type without a case here, such as DT_GUID or DT_BYTES, yields null, so callers
            // must check the result.
            return null;
        }

        [CLSCompliant(false)]
        public static ArrayList GetErrorDispositionInputsAndOutputs(IDTSComponentMetaData100 componentMetadata)
        {
            // Returns an empty list when the component does not use dispositions. Otherwise the
            // matching inputs come first and the matching outputs after them, as IDTSInput100 and
            // IDTSOutput100 objects mixed in one ArrayList.
            var componentInputsAndOutputs = new ArrayList();

            if (componentMetadata.UsesDispositions)
            {
                componentInputsAndOutputs.AddRange(GetErrorDispositionInputs(componentMetadata));
                componentInputsAndOutputs.AddRange(GetErrorDispositionOutputs(componentMetadata));
            }

            return componentInputsAndOutputs;
        }

        private static ArrayList GetErrorDispositionInputs(IDTSComponentMetaData100 componentMetadata)
        {
            var errorDispositionInputs = new ArrayList();

            foreach (IDTSInput100 input in componentMetadata.InputCollection)
            {
                // An input whose own error or truncation disposition is set is added without
                // scanning its columns; continue stops the column scan from adding it a second
                // time.
                if (input.ErrorRowDisposition != DTSRowDisposition.RD_NotUsed ||
                    input.TruncationRowDisposition != DTSRowDisposition.RD_NotUsed)
                {
                    errorDispositionInputs.Add(input);
                    continue;
                }

                // Otherwise the first column with a disposition other than RD_NotUsed adds the
                // input and ends the scan. Each input therefore appears at most once, and an input
                // with no such settings is left out.
                var columnIndexer = 0;
                while (columnIndexer < input.InputColumnCollection.Count)
                {
                    var column = input.InputColumnCollection[columnIndexer];
                    if (column.ErrorRowDisposition != DTSRowDisposition.RD_NotUsed ||
                        column.TruncationRowDisposition != DTSRowDisposition.RD_NotUsed)
                    {
                        errorDispositionInputs.Add(input);
                        break;
                    }

                    columnIndexer++;
                }
            }

            return errorDispositionInputs;
        }

        private static ArrayList GetErrorDispositionOutputs(IDTSComponentMetaData100 componentMetadata)
        {
            // Applies the same rules as GetErrorDispositionInputs to outputs and their output
            // columns, adding each qualifying output once.
            var errorDispositionOutputs = new ArrayList();

            foreach (IDTSOutput100 output in componentMetadata.OutputCollection)
            {
                if (output.ErrorRowDisposition != DTSRowDisposition.RD_NotUsed ||
                    output.TruncationRowDisposition != DTSRowDisposition.RD_NotUsed)
                {
                    errorDispositionOutputs.Add(output);
                    continue;
                }

                var columnIndexer = 0;
                while (columnIndexer < output.OutputColumnCollection.Count)
                {
                    var column = output.OutputColumnCollection[columnIndexer];
                    if (column.ErrorRowDisposition != DTSRowDisposition.RD_NotUsed ||
                        column.TruncationRowDisposition != DTSRowDisposition.RD_NotUsed)
                    {
                        errorDispositionOutputs.Add(output);
                        break;
                    }

                    columnIndexer++;
                }
            }

            return errorDispositionOutputs;
        }

        #endregion
    }
}
