namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Kind of grid column DtsColumnSettingsControl.AddColumn builds.
    /// </summary>
    public enum DtsColumnSettingsType
    {
        TextBox,
        TextBoxColumnName,
        Number,
        CheckBox,
        ComboBox,
        ColumnSelector,
        ColumnSelectorUnique,
        /// <summary>The caller's own column, added as it is.</summary>
        ColumnSupplied
    }
}
