using System;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A modal editor for a grid cell's text; implementers need a public parameterless constructor.
    /// </summary>
    public interface IKUIColumnEditorDialog : IDisposable
    {
        /// <summary>
        /// Shows the editor with the cell's text and the column caption, and returns the text to keep.
        /// </summary>
        string Edit(string value, string caption);
    }
}
