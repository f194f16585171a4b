// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Design): only the members the Elmelio code calls.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>The designer's service for the connections of the package being edited.</summary>
    public interface IDtsConnectionService
    {
        Connections GetConnections();

        /// <summary>Lets the user create a connection of this type; returns the created connection managers.</summary>
        ArrayList CreateConnection(string connectionType);

        /// <summary>The package's connection managers of this creation name.</summary>
        ArrayList GetConnectionsOfType(string connectionType);
    }

    /// <summary>
    /// Host side: the connection service over a package's connections. Creating one asks for its
    /// name and connection string (for a FILE connection also its usage) and adds it to the package.
    /// </summary>
    public sealed class ConnectionService : IDtsConnectionService
    {
        private readonly Connections _connections;

        public ConnectionService(Connections connections)
        {
            _connections = connections;
        }

        public Connections GetConnections()
        {
            return _connections;
        }

        public ArrayList GetConnectionsOfType(string connectionType)
        {
            ArrayList list = new ArrayList();
            ConnectionEnumerator enumerator = _connections.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.CreationName == connectionType)
                    list.Add(enumerator.Current);
            }
            return list;
        }

        /// <summary>Empty when the user cancels.</summary>
        public ArrayList CreateConnection(string connectionType)
        {
            ArrayList created = new ArrayList();
            bool file = connectionType == "FILE";
            using (Form dialog = new Form())
            {
                TextBox nameBox = new TextBox { Text = connectionType + " Connection", Location = new Point(120, 12), Width = 200 };
                TextBox stringBox = new TextBox { Location = new Point(120, 40), Width = 200 };
                ComboBox usageBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 68), Width = 200, Visible = file };
                usageBox.Items.AddRange(Enum.GetNames(typeof(DTSFileConnectionUsageType)));
                usageBox.SelectedItem = DTSFileConnectionUsageType.FolderExists.ToString();
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, 104) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, 104) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "Name:", AutoSize = true, Location = new Point(12, 15) }, nameBox,
                    new Label { Text = "Connection string:", AutoSize = true, Location = new Point(12, 43) }, stringBox,
                    new Label { Text = "Usage:", AutoSize = true, Location = new Point(12, 71), Visible = file }, usageBox, ok, cancel });
                dialog.Text = "Add " + connectionType + " Connection";
                dialog.ClientSize = new Size(332, 140);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                while (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        ConnectionManager connection = _connections.Add(nameBox.Text, connectionType, stringBox.Text);
                        if (file)
                            connection.FileUsageType = (DTSFileConnectionUsageType)Enum.Parse(typeof(DTSFileConnectionUsageType), (string)usageBox.SelectedItem);
                        created.Add(connection);
                        break;
                    }
                    catch (ArgumentException ex)
                    {
                        MessageBox.Show(dialog, ex.Message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            return created;
        }
    }
}
