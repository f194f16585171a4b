/*
 * Tests the regular expression editor by opening it modally, acting on it from a Windows Forms
 * timer tick, and reading what it returns or prints. Each test gets its own temporary SSIS root
 * holding a PipelineComponents folder. The standard-expression file is written there when a test
 * needs one, so the editor's list depends only on the test, and the folder is deleted afterwards.
 * The other tests set the combo box and text box directly on an editor that is never shown, to
 * check how the two stay in step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Example;
using Xunit;

namespace Elmelio.Dts.Tests
{
    /// <summary>
    /// The regular expression editor: its OK and Cancel rules, the standard expressions it reads
    /// from RegExTransform.xml in the PipelineComponents folder of the SSIS root (the setup key's
    /// value) and the syncing of that list with the text.
    /// </summary>
    public class RegularExpressionEditorTests : IDisposable
    {
        /// <summary>
        /// A new folder name per test class instance, so no two tests share a standard-expression
        /// file.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "elmelio-ssis-" + Guid.NewGuid().ToString("N"));

        public RegularExpressionEditorTests()
        {
            // Mono keeps LocalMachine in files under MONO_REGISTRY_PATH, read at the first registry
            // use: a store of this run's own keeps the machine's registry out of the tests.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "elmelio-registry-" + Process.GetCurrentProcess().Id));
            Directory.CreateDirectory(Path.Combine(_root, "PipelineComponents"));
            // Points the editor at this test's root, where WriteStandardExpressions puts
            // RegExTransform.xml.
            RegexEditorCommand.SetDtsRoot(_root);
        }

        public void Dispose()
        {
            // Deletes recursively, because the folder holds PipelineComponents and possibly the
            // XML file.
            Directory.Delete(_root, true);
        }

        [Theory]
        [InlineData("cmdOK", "Returned: [a-z]+")]
        [InlineData("cmdCancel", "Returned: abc")]
        public void RegexEditorCommand_OkReturnsTheEdit_CancelTheValueAsItWas(string button, string printed)
        {
            string caption = null, shown = null;
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Captures Console output, because RegexEditorCommand.Run reports the returned value
            // there. The finally block restores the original writer even if the editor never
            // closes cleanly.
            Console.SetOut(output);
            try
            {
                WhenOpen(editor =>
                {
                    caption = editor.Text;
                    shown = Control(editor, "textBoxExpression").Text;
                    // The edit is made before the button is pressed: OK must return "[a-z]+",
                    // while Cancel must return the "abc" passed to Run.
                    Control(editor, "textBoxExpression").Text = "[a-z]+";
                    ((Button)Control(editor, button)).PerformClick();
                }, () => RegexEditorCommand.Run(new[] { "abc", "Match pattern", "root=" + _root }));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal("Match pattern", caption);
            Assert.Equal("abc", shown);
            // The newline is part of the match, so the returned value must be exactly "[a-z]+" or
            // "abc" with nothing after it.
            Assert.Contains(printed + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void ChoosingTheFirstStandardExpression_FillsTheText()
        {
            WriteStandardExpressions();
            string returned;
            using (RegularExpressionEditor editor = new RegularExpressionEditor())
            {
                returned = null;
                WhenOpen(e =>
                {
                    ((ComboBox)Control(e, "cmbStdExpressions")).SelectedItem = "Digits";
                    ((Button)Control(e, "cmdOK")).PerformClick();
                }, () => returned = editor.Edit("abc", "Pattern"));
            }

            // The text returned is the expression stored for "Digits" in the file, not the name
            // "Digits".
            Assert.Equal("^[0-9]+$", returned);
        }

        [Theory]
        [InlineData("^[a-z]+$", "Letters")]
        [InlineData("^[0-9a-z]+$", "(Custom)")]
        public void TypedText_SelectsTheStandardExpressionItMatches_ElseCustom(string text, string selected)
        {
            WriteStandardExpressions();
            using (RegularExpressionEditor editor = new RegularExpressionEditor())
            {
                ComboBox list = (ComboBox)Control(editor, "cmbStdExpressions");
                // Selecting Digits first means any text not in the list has to move the selection
                // away from it, to "(Custom)".
                list.SelectedItem = "Digits";
                Control(editor, "textBoxExpression").Text = text;

                Assert.Equal(selected, list.SelectedItem);
                // Changing the selection to match the text must not overwrite the text that was
                // typed.
                Assert.Equal(text, Control(editor, "textBoxExpression").Text);
            }
        }

        [Theory]
        [InlineData(true, new[] { "(Custom)", "Digits", "Letters" })]
        [InlineData(false, new[] { "(Custom)" })]
        public void StandardExpressions_AreReadFromRegExTransformXmlUnderTheSsisRoot(bool fileExists, string[] listed)
        {
            if (fileExists)
                WriteStandardExpressions();
            using (RegularExpressionEditor editor = new RegularExpressionEditor())
            {
                // The file lists Letters before Digits, yet the expected order is "(Custom)",
                // Digits, Letters. With no file, only "(Custom)" is listed.
                Assert.Equal(listed, ((ComboBox)Control(editor, "cmbStdExpressions")).Items.Cast<string>());
            }
        }

        /// <summary>
        /// The SSIS root's standard-expression file, its entries out of order and without "(Custom)".
        /// </summary>
        private void WriteStandardExpressions()
        {
            File.WriteAllText(Path.Combine(_root, "PipelineComponents", "RegExTransform.xml"),
                "<Expressions><Expression Name=\"Letters\">^[a-z]+$</Expression><Expression Name=\"Digits\">^[0-9]+$</Expression></Expressions>");
        }

        private static Control Control(Form editor, string name)
        {
            // Searches only the form's direct children by name; a nested control gives null.
            return editor.Controls[name];
        }

        /// <summary>
        /// Runs show, which opens the editor modally; act gets the open editor and closes it.
        /// </summary>
        private static void WhenOpen(Action<RegularExpressionEditor> act, Action show)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                // Ticks run on the message loop of the modal editor, so act runs on the UI thread
                // while show is still blocked.
                timer.Tick += delegate
                {
                    // Only a visible editor counts, so act always gets the dialog that show
                    // opened.
                    RegularExpressionEditor editor = Application.OpenForms.OfType<RegularExpressionEditor>().FirstOrDefault(f => f.Visible);
                    if (editor != null)
                    {
                        // Stopped first so act runs only once, even if it pumps messages while
                        // closing the dialog.
                        timer.Stop();
                        act(editor);
                    }
                };
                timer.Start();
                // Returns only after act has closed the dialog; the using block then disposes the
                // timer.
                show();
            }
        }
    }
}
