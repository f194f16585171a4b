namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A pipeline column as the column-mapping controls show it (UIColumnName); nothing reads a
    /// column through this interface.
    /// </summary>
    public interface IKUIColumn
    {
    }
}
