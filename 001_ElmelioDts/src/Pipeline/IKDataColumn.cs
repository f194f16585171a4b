using System;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Elmelio.Dts.Pipeline
{
    /// <summary>
    /// The data type properties of a column that ComponentHelper.CompareColumn compares with an
    /// output or external metadata column.
    /// </summary>
    [CLSCompliant(false)]
    public interface IKDataColumn
    {
        DataType DataType { get; }

        int Length { get; }

        int Scale { get; }

        int CodePage { get; }
    }
}
