using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Hosts the floating column lists (DtsColumnsForm) of a DtsTransformControlsContainer; each
    /// list is a non-top-level child of this control, sized and centred from it.
    /// </summary>
    [ToolboxItem(false)]
    public class DtsColumnsControlContainer : UserControl
    {
        private DtsColumnsFormCollection _columnsControlCollection = new DtsColumnsFormCollection();

        public DtsColumnsFormCollection ColumnsControlCollection
        {
            get { return _columnsControlCollection; }
        }

        /// <summary>
        /// Adds a column list with the given title and returns its index in ColumnsControlCollection.
        /// </summary>
        public int AddColumnsControl(string title)
        {
            DtsColumnsForm columnsForm = new DtsColumnsForm(this);
            columnsForm.Title = title;
            return _columnsControlCollection.Add(columnsForm);
        }

        /// <summary>
        /// Removes and disposes every column list.
        /// </summary>
        public void RemoveColumnsControl()
        {
            foreach (DtsColumnsForm columnsForm in _columnsControlCollection)
            {
                Controls.Remove(columnsForm);
                columnsForm.Dispose();
            }
            _columnsControlCollection.Clear();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            foreach (DtsColumnsForm columnsForm in _columnsControlCollection)
            {
                columnsForm.SetSize();
            }
        }
    }
}
