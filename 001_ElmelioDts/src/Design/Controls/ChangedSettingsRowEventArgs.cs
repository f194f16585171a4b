/*
 * Carries one edited grid cell to change listeners: the column it belongs to, its row index and
 * the value, filled by the constructor or set later through the properties.
 */
using System;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    public class ChangedSettingsRowEventArgs: EventArgs
    {
        DataGridViewColumn _column;
        /// <summary>
        /// -1 marks no row, which is what the parameterless constructor leaves.
        /// </summary>
        Int32 _rowIndex = -1;
        Object _value;

        public ChangedSettingsRowEventArgs()
        { }

        public ChangedSettingsRowEventArgs(DataGridViewColumn column, Int32 rowIndex, Object value)
        {
            _column = column;
            _rowIndex = rowIndex;
            _value = value;
        }

        public DataGridViewColumn Column
        {
            get { return _column; }
            set { _column = value;}
        }

        public Int32 RowIndex
        {
            get { return _rowIndex; }
            set {_rowIndex = value;}
        }

        public Object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
