using System;
using System.Collections;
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
            for (int i = ((ICollection)_columnsControlCollection).Count - 1; i >= 0; i--)
            {
                DtsColumnsForm columnsForm = _columnsControlCollection[i];
                _columnsControlCollection.Remove(i);
                Controls.Remove(columnsForm);
                columnsForm.Dispose();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            for (int i = 0; i < ((ICollection)_columnsControlCollection).Count; i++)
            {
                _columnsControlCollection[i].SetSize();
            }
        }
    }
}
