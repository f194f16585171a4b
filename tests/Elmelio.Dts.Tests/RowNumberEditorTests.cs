/*
 * Tests the Row Number editor and the VariablesComboBox it uses. The editor test runs the
 * example's command, which blocks in a modal form, while a timer plays the user through a small
 * state machine. Step 0 reads and edits the form, step 1 names a new variable in the Add Variable
 * dialog, and step 2 presses OK or Cancel once that variable is selected. The test then compares
 * the command's printed rows and variable value. The combo box tests build a package with three
 * variables and a Row Number component through Populate, then check which variables are listed and
 * which one is selected.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Example;
using Elmelio.Dts.Pipeline.RowNumberTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Xunit;

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The Row Number editor opened by the example as the designer does (windows: run under Xvfb).
    /// </summary>
    public class RowNumberEditorTests
    {
        #region Job

        [Theory]
        [InlineData(true, "Editor: OK", "Seed = 20", "Increment = 3", "OutputVariable = User::Total", "a\t20", "b\t23", "User::Total = 23")]
        [InlineData(false, "Editor: Cancel", "Seed = 10", "Increment = 5", "OutputVariable = User::Count", "a\t10", "b\t15", "User::Count = 15")]
        public void Editor_ShowsStoredValues_OkWritesEditsForTheRun_CancelWritesNothing(bool ok, params string[] expected)
        {
            string shown = null;
            // Shared with the tick handler, so each tick acts only when the form it expects for
            // the current step is on top.
            int step = 0;
            Timer timer = new Timer { Interval = 100 };
            // Plays the user: reads the form, edits Seed and Increment, creates User::Total
            // through the new-variable entry, then presses OK or Cancel.
            timer.Tick += (sender, e) =>
            {
                // Takes the most recently opened form, so once Add Variable is opened over the
                // editor, that dialog is the one found.
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault();
                if (step == 0 && form is RowNumberTransformUIForm)
                {
                    NumericUpDown seed = (NumericUpDown)form.Controls["seedNumericUpDown"];
                    NumericUpDown increment = (NumericUpDown)form.Controls["incrementNumericUpDown"];
                    VariablesComboBox variable = (VariablesComboBox)form.Controls["variablesComboBox"];
                    // Records the values loaded from the command's seed, increment and variable
                    // arguments before anything is edited.
                    shown = seed.Value + " " + increment.Value + " " + variable.Text;
                    seed.Value = 20;
                    increment.Value = 3;
                    step = 1;
                    // Deferred with BeginInvoke: choosing index 0 is expected to open the Add
                    // Variable dialog, and that must happen after this tick returns rather than
                    // inside it.
                    form.BeginInvoke(new Action(() => variable.SelectedIndex = 0));
                }
                else if (step == 1 && form != null && form.Text == "Add Variable")
                {
                    form.Controls.OfType<TextBox>().First().Text = "Total";
                    // Set before the click, because the click's handling may let another tick run.
                    step = 2;
                    ((Button)form.AcceptButton).PerformClick();
                }
                else if (step == 2 && form is RowNumberTransformUIForm && ((ComboBox)form.Controls["variablesComboBox"]).SelectedIndex != 0)
                {
                    FormFooterBar footer = form.Controls.OfType<FormFooterBar>().Single();
                    // Stopped before the final click, so no tick acts on a closing form.
                    timer.Stop();
                    (ok ? footer.OKButton : footer.CancelButton).PerformClick();
                }
            };
            StringWriter output = new StringWriter();

            timer.Start();
            // Blocks until the timer's handler closes the editor. The run then uses either the
            // edited values or the stored ones.
            RowNumberEditorCommand.Execute(new[] { "columns=Name", "row=a", "row=b", "seed=10", "increment=5", "variable=User::Count" }, output);

            Assert.Equal("10 5 User::Count", shown);
            string[] lines = output.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // The validation line and the column header are dropped. For OK, rows a and b get 20
            // and 20 + 3 = 23, and 23 is written to User::Total. For Cancel, they get 10 and 15,
            // and 15 goes to User::Count.
            Assert.Equal(expected, lines.Where(l => !l.StartsWith("Validation") && !l.StartsWith("Name")));
        }

        #endregion

        #region VariablesComboBox rules

        [Theory]
        [InlineData(false, null, "User::Count,User::Name")]
        [InlineData(true, null, "User::Count,User::Name,System::LocaleID")]
        [InlineData(true, TypeCode.Int32, "User::Count,System::LocaleID")]
        public void VariablesComboBox_HidesSystemVariablesUnlessAsked_AndFiltersByType(bool showSystemVariables, TypeCode? filter, string expected)
        {
            // With an Int32 filter, User::Name is dropped because it holds a string, while Count
            // (0) and LocaleID (1033) stay.
            VariablesComboBox box = Populate(showSystemVariables, filter, "");

            Assert.Equal(expected, string.Join(",", box.Items.Cast<object>()));
        }

        [Theory]
        [InlineData("User::Name", null, "User::Name")]
        [InlineData("Name", null, "")]
        [InlineData("User::Name", TypeCode.Int32, "")]
        public void VariablesComboBox_SelectsTheStoredVariableByQualifiedNameWhenListed(string stored, TypeCode? filter, string expected)
        {
            // "Name" has no namespace and so selects nothing. User::Name is selected only when it
            // is listed, and the Int32 filter hides it.
            VariablesComboBox box = Populate(false, filter, stored);

            Assert.Equal(expected, box.Text);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A VariablesComboBox in pipeline-component mode over a Row Number component whose
        /// OutputVariable holds stored.
        /// </summary>
        private static VariablesComboBox Populate(bool showSystemVariables, TypeCode? filter, string stored)
        {
            Variables variables = new Variables("\\Package");
            variables.Add("User", "Count", 0);
            variables.Add("User", "Name", "");
            // The only System variable, so it shows up in the lists only when ShowSystemVariables
            // is true.
            variables.Add("System", "LocaleID", 1033);
            DataFlow dataFlow = new DataFlow(new VariableDispenser(variables));
            RowNumberTransform rowNumber = new RowNumberTransform();
            IDTSComponentMetaData100 component = dataFlow.AddComponent(rowNumber);
            // Called after AddComponent, because the OutputVariable custom property set on the
            // next line exists only once this has run.
            rowNumber.ProvideComponentProperties();
            component.CustomPropertyCollection["OutputVariable"].Value = stored;

            VariablesComboBox box = new VariablesComboBox { ShowSystemVariables = showSystemVariables };
            if (filter != null)
            {
                box.TypeFilter = new[] { filter.Value };
            }
            // The box reads and selects the stored variable through the component's OutputVariable
            // property.
            box.Populate(variables, new ServiceContainer(), component, component.Instantiate(), "OutputVariable");
            return box;
        }

        #endregion
    }
}
