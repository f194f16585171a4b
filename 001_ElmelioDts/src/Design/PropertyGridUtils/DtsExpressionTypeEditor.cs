/*
 * Opens a modal expression dialog from the property grid. It takes the variables, the variable
 * dispenser and the required type from the edited object through
 * PropertyHelp.IPropertyRuntimeVariables. The dialog's expression replaces the value on OK; any
 * other result keeps the old value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    internal class DtsExpressionTypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Gets the editor style used by the 
        /// System.Drawing.Design.UITypeEditor.EditValue(System.IServiceProvider,System.Object)
        /// method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button, and clicking it calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style 
        /// indicated by System.Drawing.Design.UITypeEditor.GetEditStyle.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ExpressionEditor.ExpressionEditorPublic form;

            IWindowsFormsEditorService svc =
                 (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // The edited object must implement IPropertyRuntimeVariables; the property's name is
            // used to ask it for the expected result type.
            PropertyHelp.IPropertyRuntimeVariables prv = context.Instance as PropertyHelp.IPropertyRuntimeVariables;
            PropertyDescriptor p = context.PropertyDescriptor;
            string propertyName = p.Name;

            // Get variable type from metadata
            System.Type reqType = prv.GetPropertyType(propertyName);

            // A null value opens the dialog with an empty expression; otherwise the dialog edits
            // the value's ToString text.
            if (value == null)
                form = new Elmelio.Dts.ExpressionEditor.ExpressionEditorPublic(prv.Variables, prv.VariableDispenser, reqType, propertyName, string.Empty);
            else
                form = new Elmelio.Dts.ExpressionEditor.ExpressionEditorPublic(prv.Variables, prv.VariableDispenser, reqType, propertyName, value.ToString());

            DialogResult ret = svc.ShowDialog(form);

            // Only OK commits the new expression; Cancel, or closing the dialog, returns the
            // unchanged value.
            if (ret == DialogResult.OK)
            {
                return form.Expression;
            }
            else
            {
                return value;
            }
        }
    }
}
