#define TRACE

using System;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// EventArgs for control's SelectColumn events
    /// </summary>
    public class ColumnSelectionEventArgs : EventArgs
    {
        private bool _selected;
        private int _dtsColumnLineageID;
        private string _columnName;
        private bool _cancel;

        /// <summary>
        /// Initializes a new instance of <see cref="ColumnSelectionEventArgs"/>.
        /// </summary>
        /// <param name="selected">bool</param>
        /// <param name="dtsColumnId">int</param>
        /// <param name="columnName">string</param>
        public ColumnSelectionEventArgs(bool selected, int dtsColumnId, string columnName)
        {
            // Cancel starts false; a handler sets it to true to stop the selection change.
            Cancel = false;
            Selected = selected;
            // The id passed as dtsColumnId is kept as the column lineage id.
            DtsColumnLineageID = dtsColumnId;
            ColumnName = columnName;
        }

        /// <summary>
        /// Gets or sets if the column is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// Gets or sets the column identifier within the DTS data flow pipeline.
        /// </summary>
        /// <value>The DTS column lineaged ID.</value>
        public int DtsColumnLineageID
        {
            get { return _dtsColumnLineageID; }
            set { _dtsColumnLineageID = value; }
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// Gets or sets whether an action should be cancelled.
        /// </summary>
        /// <value><c>true</c> to cancel; otherwise, <c>false</c>.</value>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
