/*
 * Carries the index of a settings grid row that is about to be deleted, for DeleteSettingsRow
 * listeners.
 */
using System;

namespace Elmelio.Dts.Design.Controls
{
    public class DeleteSettingsRowEventArgs : EventArgs
    {
        Int32 _index;

        public DeleteSettingsRowEventArgs(Int32 rowIndex)
        {
            RowIndex = rowIndex;
        }

        public Int32 RowIndex
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
