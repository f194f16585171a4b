/*
 * Shows an ExpressionsPropertyBag in a PropertyGrid whose built-in help and toolbar are hidden,
 * with a fixed help panel docked underneath. The constructor checks the license before building
 * any controls, then replaces the designer's placeholder help text. Callers must call Initialize
 * to bind a bag before using UpdateTaskHost, since the bag field is null until then. Initialize
 * moves the selection to the first property row it can reach, and each edit refreshes the whole
 * grid.
 */
using Elmelio.Dts.Component;
using Elmelio.Dts.Design.PropertyHelp;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
namespace Elmelio.Dts.Design.Controls
{
    [DisplayName("Expressions Property Grid Control")]
    [LicenseProvider(typeof(LibraryLicenseProvider))]
    public class ExpressionsPropertyGrid : UserControl
    {
        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ExpressionsPropertyBag _expressions;
        private Panel panelWorkArea;
        private PropertyGrid propertyGrid;
        private Panel panelPadding;
        private BorderedPanel borderedPanelHelp;
        private Label labelHelpText;
        private Label labelHelpTitle;
        #endregion
        #region Designer
        public ExpressionsPropertyGrid()
        {
            // Validate throws if no valid license is granted, so no child controls are created in
            // that case.
            LicenseManager.Validate(typeof(ExpressionsPropertyGrid), this);

            InitializeComponent();

            // Overwrites the placeholder title and text set in InitializeComponent.
            labelHelpTitle.Text = "Expressions";
            labelHelpText.Text = "Expressions set on a property are evaluated at run-time, and override any existing property value.";
        }
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelWorkArea = new System.Windows.Forms.Panel();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.panelPadding = new System.Windows.Forms.Panel();
            this.borderedPanelHelp = new Elmelio.Dts.Design.Controls.BorderedPanel();
            this.labelHelpText = new System.Windows.Forms.Label();
            this.labelHelpTitle = new System.Windows.Forms.Label();
            this.panelWorkArea.SuspendLayout();
            this.borderedPanelHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWorkArea
            // 
            this.panelWorkArea.Controls.Add(this.propertyGrid);
            this.panelWorkArea.Controls.Add(this.panelPadding);
            this.panelWorkArea.Controls.Add(this.borderedPanelHelp);
            this.panelWorkArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWorkArea.Location = new System.Drawing.Point(0, 0);
            this.panelWorkArea.Name = "panelWorkArea";
            this.panelWorkArea.Size = new System.Drawing.Size(180, 200);
            this.panelWorkArea.TabIndex = 30;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(180, 143);
            this.propertyGrid.TabIndex = 11;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // panelPadding
            // 
            this.panelPadding.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPadding.Location = new System.Drawing.Point(0, 143);
            this.panelPadding.Name = "panelPadding";
            this.panelPadding.Size = new System.Drawing.Size(180, 3);
            this.panelPadding.TabIndex = 13;
            // 
            // borderedPanelHelp
            // 
            this.borderedPanelHelp.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.borderedPanelHelp.Controls.Add(this.labelHelpText);
            this.borderedPanelHelp.Controls.Add(this.labelHelpTitle);
            this.borderedPanelHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.borderedPanelHelp.Location = new System.Drawing.Point(0, 146);
            this.borderedPanelHelp.Name = "borderedPanelHelp";
            this.borderedPanelHelp.Size = new System.Drawing.Size(180, 54);
            this.borderedPanelHelp.TabIndex = 14;
            // 
            // labelHelpText
            // 
            this.labelHelpText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHelpText.BackColor = System.Drawing.SystemColors.Control;
            this.labelHelpText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelHelpText.Location = new System.Drawing.Point(1, 16);
            this.labelHelpText.Name = "labelHelpText";
            this.labelHelpText.Padding = new System.Windows.Forms.Padding(2);
            this.labelHelpText.Size = new System.Drawing.Size(178, 35);
            this.labelHelpText.TabIndex = 1;
            this.labelHelpText.Text = "This is the Help Text area.";
            // 
            // labelHelpTitle
            // 
            this.labelHelpTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHelpTitle.BackColor = System.Drawing.SystemColors.Control;
            this.labelHelpTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHelpTitle.Location = new System.Drawing.Point(1, 1);
            this.labelHelpTitle.Name = "labelHelpTitle";
            this.labelHelpTitle.Padding = new System.Windows.Forms.Padding(2);
            this.labelHelpTitle.Size = new System.Drawing.Size(178, 23);
            this.labelHelpTitle.TabIndex = 0;
            this.labelHelpTitle.Text = "Help Title";
            // 
            // ExpressionsPropertyGrid
            // 
            this.Controls.Add(this.panelWorkArea);
            this.Name = "ExpressionsPropertyGrid";
            this.Size = new System.Drawing.Size(180, 200);
            this.panelWorkArea.ResumeLayout(false);
            this.borderedPanelHelp.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region Methods
        public void Initialize(ExpressionsPropertyBag expressions)
        {
            _expressions = expressions;
            // Setting SelectedObject rebuilds the grid rows, so the selection is adjusted only
            // after this.
            propertyGrid.SelectedObject = _expressions;
            SelectFirstGridItem();
        }
        /// <summary>
        /// Selects the first valid GridItem we find, as an attempt to clean up the 
        /// mess that the PropertyGrid control makes when being shared across forms
        /// when it is the active control and is hidden.
        /// </summary>
        public void SelectFirstGridItem()
        {
            // The assertion fires only in debug builds; release builds fall through to the null
            // check and return.
            Debug.Assert(propertyGrid.SelectedGridItem != null, "this.propertyGrid.SelectedGridItem is null");

            // Climbs parent links from the current selection until it reaches the item of type
            // Root.
            GridItem root = propertyGrid.SelectedGridItem;
            if (root == null)
                return;
            //search up for the root grid item
            while (root.GridItemType != GridItemType.Root)
                root = root.Parent;

            if (root.GridItems.Count == 0)
                return;
            // Returns null when no property row is reachable, leaving the current selection as it
            // is.
            GridItem item = GetValidSelectionGridItem(root);
            if (item == null)
                return;
            propertyGrid.SelectedGridItem = item;
        }
        /// <summary>
        /// Recursively searches for the first available GridItem with the type of GridItemType.Property
        /// </summary>
        private GridItem GetValidSelectionGridItem(GridItem gridItem)
        {
            // Depth-first in display order: the first Property item wins. Non-property items are
            // searched only when expanded, so the children of a collapsed category are never
            // picked.
            for (int i = 0; i < gridItem.GridItems.Count; i++)
            {
                GridItem temp = gridItem.GridItems[i];
                if (temp.GridItemType == GridItemType.Property)
                {
                    return temp;
                }
                else if (temp.Expandable && temp.Expanded)
                {
                    GridItem item = GetValidSelectionGridItem(temp);
                    if (item != null)
                        return item;
                }
            }
            return null;
        }
        public void UpdateTaskHost()
        {
            // Needs Initialize to have run first, or _expressions is still null.
            _expressions.UpdateTaskHost();
        }
        #endregion Methods
        #region Properties
        public ExpressionsPropertyBag Expressions
        {
            get { return _expressions; }
        }

        #endregion Properties
        #region EventHandlers
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PropertyGrid g = (PropertyGrid)s;
            // Refresh re-reads and redraws every row, not just the edited one.
            g.Refresh();
        }
        #endregion EventHandlers

    }
}
