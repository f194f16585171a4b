// Stands in for the SSIS host (the package designer's services, Microsoft.SqlServer.Dts.Runtime.Design); not the real product.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>
    /// Host side: the designer's connection and variable services for one package. Creating a
    /// connection or a variable asks the user for its settings in a plain dialog and adds it to
    /// the package.
    /// </summary>
    public class DesignerServices : IDtsConnectionService, IDtsVariableService
    {
        private static readonly string[] VariableTypes = { "String", "Int32", "Int64", "Double", "Boolean", "DateTime", "Object" };
        private readonly Package _package;

        public DesignerServices(Package package)
        {
            _package = package;
        }

        public Connections GetConnections()
        {
            return _package.Connections;
        }

        public ArrayList GetConnectionsOfType(string connectionType)
        {
            ArrayList list = new ArrayList();
            ConnectionEnumerator enumerator = _package.Connections.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.CreationName == connectionType)
                    list.Add(enumerator.Current);
            }
            return list;
        }

        /// <summary>Asks for the name and path (for FILE also the usage); empty when cancelled or refused.</summary>
        public ArrayList CreateConnection(string connectionType)
        {
            ArrayList created = new ArrayList();
            bool file = connectionType == "FILE";
            string[] values = Prompt("New " + connectionType + " connection", new[] { "Name", "Connection string", file ? "Usage" : null },
                new[] { connectionType + " Connection", "", "FolderExists" }, new[] { null, null, Enum.GetNames(typeof(DTSFileConnectionUsageType)) });
            if (values == null)
                return created;
            try
            {
                ConnectionManager connection = _package.Connections.Add(values[0], connectionType, values[1]);
                if (file)
                    connection.FileUsageType = (DTSFileConnectionUsageType)Enum.Parse(typeof(DTSFileConnectionUsageType), values[2]);
                created.Add(connection);
            }
            catch (ArgumentException e)
            {
                MessageBox.Show(e.Message, "New connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return created;
        }

        /// <summary>
        /// Asks for name, namespace, type (preset to type, else String) and value, and adds the
        /// variable to the container's variables (the package's when container is null).
        /// </summary>
        public Variable PromptAndCreateVariable(IWin32Window parentWindow, DtsContainer container, string name, string nameSpace, Type type)
        {
            string typeName = type == null ? "String" : Type.GetTypeCode(type).ToString();
            string[] values = Prompt("New variable", new[] { "Name", "Namespace", "Type", "Value" },
                new[] { name ?? "Variable", nameSpace ?? "User", typeName, "" }, new[] { null, null, VariableTypes, null });
            if (values == null)
                return null;
            try
            {
                TypeCode code = (TypeCode)Enum.Parse(typeof(TypeCode), values[2]);
                object value = code == TypeCode.Object ? null : Convert.ChangeType(values[3], code, CultureInfo.InvariantCulture);
                return (container ?? _package).Variables.Add(values[1], values[0], value);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
            {
                MessageBox.Show(parentWindow, e.Message, "New variable", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>A dialog with one text box (or list, where choices are given) per non-null label; null when cancelled.</summary>
        private static string[] Prompt(string title, string[] labels, string[] defaults, string[][] choices)
        {
            using (Form form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(340, 40 + 30 * labels.Length) })
            {
                Control[] inputs = new Control[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    if (labels[i] == null)
                        continue;
                    form.Controls.Add(new Label { Text = labels[i], Left = 10, Top = 13 + 30 * i, Width = 110 });
                    inputs[i] = choices[i] == null ? (Control)new TextBox() : new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = choices[i] };
                    inputs[i].SetBounds(120, 10 + 30 * i, 210, 20);
                    form.Controls.Add(inputs[i]);
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 174, Top = 10 + 30 * labels.Length };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 255, Top = ok.Top };
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Load += (s, e) => { for (int i = 0; i < inputs.Length; i++) if (inputs[i] != null) inputs[i].Text = defaults[i]; };
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                string[] values = new string[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                    values[i] = inputs[i] == null ? null : inputs[i].Text;
                return values;
            }
        }
    }
}
