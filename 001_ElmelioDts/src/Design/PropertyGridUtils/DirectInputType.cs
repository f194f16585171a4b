namespace Elmelio.Dts.Design.PropertyGridUtils
{
    /// <summary>
    /// The dialog DtsInputTypeEditor opens for a directly typed value. None (the default of an
    /// attribute that does not set it) shows no editor button.
    /// </summary>
    public enum DirectInputType
    {
        None = 0,
        OpenFile,
        OpenFileFolder,
        OpenFiles,
        OpenFolder,
        String,
        TSql,
        UiPathEditor
    }
}
