/*
 * Declares the delegate signatures of the column-mapping controls' events; each takes the sender
 * and its matching event-arguments type.
 */
namespace Elmelio.Dts.Design.Controls
{
    public delegate void ColumnSelectionEventHandler(object sender, ColumnSelectionEventArgs e);

    public delegate void ChangedSettingsRowEventHandler(object sender, ChangedSettingsRowEventArgs e);

    public delegate void DeleteSettingsRowEventHandler(object sender, DeleteSettingsRowEventArgs e);

    public delegate void SetComponentPropertyErrorEventHandler(object sender, SetComponentPropertyErrorEventArgs e);
}
