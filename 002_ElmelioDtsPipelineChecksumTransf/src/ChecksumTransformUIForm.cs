using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Elmelio.Dts.Design.Controls;

namespace Elmelio.Dts.Pipeline.ChecksumTransform
{
    /// <summary>
    /// Editor form of the checksum step: ticking an upstream column makes it a read-only input
    /// column of the step (through the design-time component); OK returns DialogResult.OK.
    /// </summary>
    public class ChecksumTransformUIForm : Form
    {
        private DtsTransformControlsContainer dtsTransformControlsContainer;
        private FormFooterBar formFooterBar;

        public ChecksumTransformUIForm()
        {
            InitializeComponent();
        }

        [CLSCompliant(false)]
        public void Initialize(IDTSComponentMetaData100 componentMetaData, IServiceProvider serviceProvider)
        {
            dtsTransformControlsContainer.ErrorCollectionService = (IErrorCollectionService)serviceProvider.GetService(typeof(IErrorCollectionService));
            dtsTransformControlsContainer.ErrorMessage = formFooterBar.ErrorMessage;
            dtsTransformControlsContainer.DesignTimeComponent = componentMetaData.Instantiate();
            dtsTransformControlsContainer.UsageType = DTSUsageType.UT_READONLY;
            // A cell is edited when clicked once it is current, or on a key: on entering it (the
            // grid's EditOnEnter) Mono would already edit the first row while rows are added, before
            // that row is selected, and so empty its column's name.
            dtsTransformControlsContainer.ColumnSettings.Settings.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dtsTransformControlsContainer.SetupControl(UIComponentType.InputColumnSelection, componentMetaData.InputCollection[0]);
        }

        /// <summary>
        /// Two Mono accommodations for the column lists hosted in this form: Mono disables every
        /// other form with a handle while a dialog is modal, so they are enabled again; and Mono
        /// toggles a clicked check box cell itself on top of the list's own click handling, so
        /// their check boxes are made read-only for the user (the list still sets them).
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            foreach (DtsColumnsForm columnsForm in dtsTransformControlsContainer.ColumnsControlContainer.ColumnsControlCollection)
            {
                columnsForm.Enabled = true;
                foreach (DataGridViewRow row in columnsForm.Rows)
                {
                    row.Cells[0].ReadOnly = true;
                }
            }
        }

        private void InitializeComponent()
        {
            this.dtsTransformControlsContainer = new DtsTransformControlsContainer();
            this.formFooterBar = new FormFooterBar();
            this.SuspendLayout();
            // 
            // dtsTransformControlsContainer
            // 
            this.dtsTransformControlsContainer.Dock = DockStyle.Fill;
            this.dtsTransformControlsContainer.Name = "dtsTransformControlsContainer";
            this.dtsTransformControlsContainer.TabIndex = 0;
            // 
            // formFooterBar
            // 
            this.formFooterBar.Dock = DockStyle.Bottom;
            this.formFooterBar.Name = "formFooterBar";
            this.formFooterBar.TabIndex = 1;
            // 
            // ChecksumTransformUIForm
            // 
            this.ClientSize = new Size(563, 520);
            this.Controls.Add(this.dtsTransformControlsContainer);
            this.Controls.Add(this.formFooterBar);
            this.MinimizeBox = false;
            this.Name = "ChecksumTransformUIForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Checksum Transformation Editor";
            this.ResumeLayout(false);
        }
    }
}
