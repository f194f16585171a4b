using System;
using System.Windows.Forms;
using Elmelio.Dts.Design.Controls;
using Elmelio.Dts.Design.PropertyHelp;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;

namespace Elmelio.Dts.Tasks.FileWatcherTask
{
    /// <summary>
    /// The editor's form: the task's settings in a property grid (General) and its property
    /// expressions (Expressions). OK writes both to the task host; Cancel writes nothing.
    /// </summary>
    internal sealed class FileWatcherTaskUIForm : Form
    {
        #region Fields
        private PGridGeneralObject _general;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageExpressions;
        private PropertyGrid propertyGridGeneral;
        private ExpressionsPropertyGrid expressionsPropertyGrid;
        private FormFooterBar formFooterBar;
        #endregion

        #region Constructor
        public FileWatcherTaskUIForm(TaskHost taskHost, IDtsConnectionService connectionService, IDtsVariableService variableService)
        {
            InitializeComponent();

            // One bag serves both grids, so an expression set on the Expressions page marks the
            // property on the General page and is evaluated by UpdateTaskHost.
            ExpressionsPropertyBag expressions = new ExpressionsPropertyBag(taskHost);
            _general = new PGridGeneralObject(taskHost, connectionService, variableService, expressions);
            propertyGridGeneral.SelectedObject = _general;
            expressionsPropertyGrid.Initialize(expressions);
            // The footer's OK button closes the form only through formFooterBar_OKButtonClick.
            formFooterBar.OKButton.DialogResult = DialogResult.None;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Rebuilds the General rows after a change, so a label that follows another property
        /// (Path after Path Input Type) and the expression marks are read again.
        /// </summary>
        private void RefreshGeneral(object sender, EventArgs e)
        {
            propertyGridGeneral.Refresh();
        }

        /// <summary>
        /// Closes the form with OK once both are written; a failed write (an expression whose
        /// value the property does not take) keeps it open with the error shown.
        /// </summary>
        private void formFooterBar_OKButtonClick(object sender, EventArgs e)
        {
            try
            {
                _general.UpdateTaskHost();
                expressionsPropertyGrid.UpdateTaskHost();
                DialogResult = DialogResult.OK;
            }
            catch (ArgumentException ex)
            {
                formFooterBar.ErrorMessage.SetError(ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message);
            }
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.tabPageExpressions = new TabPage();
            this.propertyGridGeneral = new PropertyGrid();
            this.expressionsPropertyGrid = new ExpressionsPropertyGrid();
            this.formFooterBar = new FormFooterBar();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();

            this.propertyGridGeneral.Dock = DockStyle.Fill;
            this.propertyGridGeneral.Name = "propertyGridGeneral";
            this.propertyGridGeneral.PropertySort = PropertySort.Categorized;
            this.propertyGridGeneral.ToolbarVisible = false;
            this.propertyGridGeneral.PropertyValueChanged += new PropertyValueChangedEventHandler(this.RefreshGeneral);

            this.expressionsPropertyGrid.Dock = DockStyle.Fill;
            this.expressionsPropertyGrid.Name = "expressionsPropertyGrid";

            this.tabPageGeneral.Controls.Add(this.propertyGridGeneral);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Text = "General";

            this.tabPageExpressions.Controls.Add(this.expressionsPropertyGrid);
            this.tabPageExpressions.Name = "tabPageExpressions";
            this.tabPageExpressions.Text = "Expressions";

            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageExpressions);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndexChanged += new EventHandler(this.RefreshGeneral);

            this.formFooterBar.Dock = DockStyle.Bottom;
            this.formFooterBar.Name = "formFooterBar";
            this.formFooterBar.OKButtonClick += new EventHandler(this.formFooterBar_OKButtonClick);

            this.ClientSize = new System.Drawing.Size(563, 480);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.formFooterBar);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FileWatcherTaskUIForm";
            this.Text = "File Watcher Task Editor";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
