namespace Elmelio.Dts.Design
{
    /// <summary>
    /// Folders of the SSIS install. Every member but Root is the name of a sub-folder of the DTS
    /// root, used as such by CommonUI.GetDtsPath.
    /// </summary>
    public enum DtsFolderType
    {
        Root = 0,
        PipelineComponents
    }
}
