using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Column designed for holding member name strings.
    /// </summary>
    public sealed class DataGridViewTextBoxColumnNameColumn : DataGridViewTextBoxColumn
    {
    }
}
