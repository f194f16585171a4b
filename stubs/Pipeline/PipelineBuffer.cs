// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    /// <summary>
    /// Rows of one buffer, read one after the other; DataFlow.CreateBuffer makes one.
    /// </summary>
    public class PipelineBuffer
    {
        private readonly DataType[] _columnTypes;
        private readonly List<object[]> _rows;
        private int _current = -1;

        internal PipelineBuffer(DataType[] columnTypes, List<object[]> rows)
        {
            _columnTypes = columnTypes;
            _rows = rows;
        }

        /// <summary>
        /// Host side: the rows, each holding one value per buffer column.
        /// </summary>
        public IList<object[]> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// Moves to the next row; false when there is none.
        /// </summary>
        public bool NextRow()
        {
            if (_current < _rows.Count)
            {
                _current++;
            }
            return _current < _rows.Count;
        }

        /// <summary>
        /// The value in that column of the current row (null for a null).
        /// </summary>
        public object this[int columnIndex]
        {
            get { return CurrentRow()[columnIndex]; }
        }

        public bool IsNull(int columnIndex)
        {
            return CurrentRow()[columnIndex] == null;
        }

        public void SetInt32(int columnIndex, int value)
        {
            object[] row = CurrentRow();
            if (_columnTypes[columnIndex] != DataType.DT_I4)
            {
                throw new InvalidOperationException(string.Format("Column {0} holds {1}, not DT_I4.", columnIndex, _columnTypes[columnIndex]));
            }
            row[columnIndex] = value;
        }

        private object[] CurrentRow()
        {
            if (_current < 0 || _current >= _rows.Count)
            {
                throw new InvalidOperationException("The buffer is not on a row.");
            }
            return _rows[_current];
        }
    }
}
