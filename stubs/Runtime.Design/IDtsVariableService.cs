// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Design): only the members the Elmelio code calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>The designer's service for the variables of the package being edited.</summary>
    public interface IDtsVariableService
    {
        /// <summary>Asks the user for a new variable in the container; null when none was created.</summary>
        Variable PromptAndCreateVariable(IWin32Window parentWindow, DtsContainer container, string name, string nameSpace, Type type);
    }

    /// <summary>
    /// Host side: the variable service over a package's variables. The prompt asks for the name,
    /// namespace and type; the new variable holds the type's default value and goes into the
    /// container's variables, or the package's when no container is given.
    /// </summary>
    public sealed class VariableService : IDtsVariableService
    {
        private static readonly Type[] Types = { typeof(int), typeof(long), typeof(double), typeof(bool), typeof(DateTime), typeof(string), typeof(object) };
        private readonly Variables _variables;

        public VariableService(Variables variables)
        {
            _variables = variables;
        }

        public Variable PromptAndCreateVariable(IWin32Window parentWindow, DtsContainer container, string name, string nameSpace, Type type)
        {
            using (Form dialog = new Form())
            {
                TextBox nameBox = new TextBox { Text = name, Location = new Point(100, 12), Width = 180 };
                TextBox namespaceBox = new TextBox { Text = nameSpace, Location = new Point(100, 40), Width = 180 };
                ComboBox typeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 68), Width = 180 };
                typeBox.Items.AddRange(Types);
                typeBox.SelectedItem = Array.IndexOf(Types, type) < 0 ? typeof(int) : type;
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(124, 104) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, 104) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "Name:", AutoSize = true, Location = new Point(12, 15) }, nameBox,
                    new Label { Text = "Namespace:", AutoSize = true, Location = new Point(12, 43) }, namespaceBox,
                    new Label { Text = "Value type:", AutoSize = true, Location = new Point(12, 71) }, typeBox, ok, cancel });
                dialog.Text = "Add Variable";
                dialog.ClientSize = new Size(292, 140);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                while (dialog.ShowDialog(parentWindow) == DialogResult.OK)
                {
                    Type valueType = (Type)typeBox.SelectedItem;
                    object value = valueType == typeof(string) ? string.Empty : valueType.IsValueType ? Activator.CreateInstance(valueType) : null;
                    try
                    {
                        return (container == null ? _variables : container.Variables).Add(namespaceBox.Text, nameBox.Text, value);
                    }
                    catch (ArgumentException ex)
                    {
                        MessageBox.Show(dialog, ex.Message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                return null;
            }
        }
    }
}
