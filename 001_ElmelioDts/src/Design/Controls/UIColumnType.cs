namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// The columns a DtsColumnsForm lists.
    /// </summary>
    public enum UIColumnType
    {
        /// <summary>The upstream columns of an input (its virtual input).</summary>
        InputVirtualInputColumns,
        /// <summary>The external metadata columns of an input.</summary>
        InputExternalMetadataColumns,
        /// <summary>The external metadata columns of an output.</summary>
        OutputExternalMetadataColumns
    }
}
