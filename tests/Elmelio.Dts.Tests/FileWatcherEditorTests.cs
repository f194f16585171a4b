/*
 * Each test opens the File Watcher editor form on a package built by FileWatcherCommand around its
 * own temporary folder. It edits the General page's selected object through the property
 * descriptors its type converter returns, as the property grid would. It then either clicks the
 * footer's OK or Cancel, or runs a property's UITypeEditor through EditorSite, which answers the
 * editor's calls for a drop-down or dialog by handing the control to a callback. Dispose closes
 * the form and deletes the folder with its contents.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Example;
using Elmelio.Dts.Tasks.FileWatcherTask;
using Microsoft.SqlServer.Dts.Runtime;
using Xunit;

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The File Watcher task's editor opened as FileWatcherEditorCommand opens it, on the
    /// filewatcher command's package (plus an Int32 variable and a FLATFILE connection), the task
    /// watching the folder directly.
    /// </summary>
    public sealed class FileWatcherEditorTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a folder
        /// of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "fwe-" + Guid.NewGuid().ToString("N"));
        private readonly TaskHost _host;
        private readonly Form _view;
        private readonly object _general;

        public FileWatcherEditorTests()
        {
            Directory.CreateDirectory(_folder);
            Package package = FileWatcherCommand.CreatePackage(_folder);
            package.Variables.Add("User", "Number", 1);
            package.Connections.Add("Flat", "FLATFILE", _folder);
            // Events(null) gives the host an event recorder that these tests never read.
            _host = FileWatcherCommand.CreateTaskHost(package, new FileWatcherCommand.Events(null));
            // The task starts with a Direct path to the folder, which the Cancel and PathInputType
            // cases expect to find unchanged.
            FileWatcherCommand.SetProperty(_host, "Path", _folder);
            _view = FileWatcherEditorCommand.OpenEditor(package, _host);
            // Showing the form creates its controls, so that Find and PerformClick work on them.
            _view.Show();
            // Edits go to this object and reach the task only through OK, which is why the task
            // can be compared before and after.
            _general = Find<PropertyGrid>("propertyGridGeneral").SelectedObject;
        }

        public void Dispose()
        {
            _view.Dispose();
            Directory.Delete(_folder, true);
        }

        private FileWatcherTask Task
        {
            get { return (FileWatcherTask)_host.InnerObject; }
        }

        private T Find<T>(string name) where T : Control
        {
            // Controls.Find searches child controls recursively; indexing with [0] throws if no
            // control has that name.
            return (T)_view.Controls.Find(name, true)[0];
        }

        /// <summary>A row of the General page as the grid gets it, through the object's converter.</summary>
        private PropertyDescriptor Row(string name)
        {
            // Rows are read through the converter rather than the plain type descriptor, so the
            // DisplayName and value are the ones it gives for the current input type.
            return TypeDescriptor.GetConverter(_general).GetProperties(_general)[name];
        }

        private void Set(string name, object value)
        {
            Row(name).SetValue(_general, value);
        }

        /// <summary>
        /// OK is expected to copy all three edits to the task. Cancel is expected to leave the
        /// defaults *.*, Direct and the folder.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OK_WritesTheEditedSettings_Cancel_LeavesTheTaskAsItWas(bool ok)
        {
            Set("Filter", "*.txt");
            Set("PathInputType", InputType.Variable);
            Set("Path", FileWatcherCommand.FolderVariable);

            FormFooterBar footer = Find<FormFooterBar>("formFooterBar");
            (ok ? footer.OKButton : footer.CancelButton).PerformClick();

            Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, _view.DialogResult);
            Assert.Equal(ok ? "*.txt" : "*.*", Task.Filter);
            Assert.Equal(ok ? InputType.Variable : InputType.Direct, Task.PathInputType);
            Assert.Equal(ok ? FileWatcherCommand.FolderVariable : _folder, Task.Path);
        }

        [Theory]
        [InlineData(InputType.Connection, "Path Connection")]
        [InlineData(InputType.Variable, "Path Variable")]
        [InlineData(InputType.Direct, "Path")]
        public void PathInputType_ClearsPathOnAChange_AndNamesThePathRow(InputType type, string label)
        {
            Set("PathInputType", type);

            // Direct is the type the task already has, so the folder stays. Changing to any other
            // type is expected to clear Path to null.
            Assert.Equal(type == InputType.Direct ? _folder : null, Row("Path").GetValue(_general));
            Assert.Equal(label, Row("Path").DisplayName);
        }

        /// <summary>
        /// Each list is expected to begin with its "new" entry. Only FILE connections are listed,
        /// so Flat (FLATFILE) is not, and only string variables, so Number (Int32) is not.
        /// </summary>
        [Theory]
        [InlineData("Path", InputType.Connection, new[] { "<New connection...>", FileWatcherCommand.FolderConnection })]
        [InlineData("Path", InputType.Variable, new[] { "<New variable...>", "User::WatchFolder", "User::FoundFile" })]
        [InlineData("OutputVariableName", InputType.Direct, new[] { "<New variable...>", "User::WatchFolder", "User::FoundFile" })]
        public void DropDown_ListsFileConnectionsOrStringVariables_AndGivesTheChosenOneOrNothing(string property, InputType pathType, string[] expected)
        {
            Set("PathInputType", pathType);
            EditorSite site = new EditorSite(_general, Row(property));
            string[] listed = null;
            // This runs inside Edit and picks the last expected item, as a user would.
            site.DropDown = control =>
            {
                ListBox list = (ListBox)control;
                listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                list.SelectedItem = expected.Last();
            };

            object chosen = site.Edit(null);
            // The second Edit picks nothing, and the editor is then expected to return an empty
            // string.
            site.DropDown = control => { };

            Assert.Equal(expected, listed);
            Assert.Equal(expected.Last(), chosen);
            Assert.Equal("", site.Edit(null));
        }

        /// <summary>
        /// The valid case evaluates to *.csv. The invalid case shows its error, OK leaves
        /// DialogResult at None, and nothing reaches the task.
        /// </summary>
        [Theory]
        [InlineData("@[User::FoundFile] + \"*.csv\"", "*.csv", true)]
        [InlineData("1 + 2", "The + operator needs two strings.", false)]
        public void Expression_IsCheckedByEvaluate_AndOnOKStoredOnTheTaskAndApplied(string expression, string evaluated, bool valid)
        {
            ExpressionsPropertyGrid grid = Find<ExpressionsPropertyGrid>("expressionsPropertyGrid");
            EditorSite site = new EditorSite(grid.Expressions, TypeDescriptor.GetProperties(grid.Expressions)["Filter"]);
            string shown = null;
            // Shows the form so its controls exist, types the expression, clicks Evaluate, reads
            // the result text and closes. Returning OK lets the editor return the typed
            // expression.
            site.Dialog = form =>
            {
                form.Show();
                form.Controls.Find("textBoxExpression", true)[0].Text = expression;
                ((Button)form.Controls.Find("buttonEvaluate", true)[0]).PerformClick();
                shown = form.Controls.Find("textBoxResult", true)[0].Text;
                form.Close();
                return DialogResult.OK;
            };
            // Writes the editor's result back to the Filter row, as the grid does after an edit.
            site.Property.SetValue(grid.Expressions, site.Edit(null));

            Find<FormFooterBar>("formFooterBar").OKButton.PerformClick();

            // TrimEnd drops any trailing whitespace from the result box before the comparison.
            Assert.Equal(evaluated, shown.TrimEnd());
            Assert.Equal(valid ? DialogResult.OK : DialogResult.None, _view.DialogResult);
            // The expression is read from the host's Filter property, where OK is expected to
            // store it.
            Assert.Equal(valid ? expression : null, _host.Properties["Filter"].GetExpression(_host));
            Assert.Equal(valid ? "*.csv" : "*.*", Task.Filter);
        }

        /// <summary>
        /// The grid's side of a property editor: the row being edited and the drop-down and
        /// dialog service, each handing the control to the test.
        /// </summary>
        private sealed class EditorSite : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            /// <summary>
            /// Each test sets whichever callback its editor needs. Calling one that was never set
            /// throws.
            /// </summary>
            public Action<Control> DropDown;
            public Func<Form, DialogResult> Dialog;

            public EditorSite(object instance, PropertyDescriptor property)
            {
                Instance = instance;
                Property = property;
            }

            public object Instance { get; private set; }
            public PropertyDescriptor Property { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get { return Property; } }
            public IContainer Container { get { return null; } }

            public object Edit(object value)
            {
                // Passes this site as both the context and the service provider, so the editor
                // finds the row and the editor service here.
                return ((UITypeEditor)Property.GetEditor(typeof(UITypeEditor))).EditValue(this, this, value);
            }

            /// <summary>
            /// Only the editor service is offered; every other request gets null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { DropDown(control); }
            public DialogResult ShowDialog(Form dialog) { return Dialog(dialog); }
        }
    }
}
