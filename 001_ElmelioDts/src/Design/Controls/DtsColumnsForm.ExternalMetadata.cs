using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Elmelio.Dts.Design.Controls
{
    public partial class DtsColumnsForm
    {
        /// <summary>
        /// One row per external metadata column of the input, tagged with its ID; a row is checked
        /// when an input column maps to that external column.
        /// </summary>
        private void SetInputExternalMetadataColumns()
        {
            for (int i = 0; i < _input.ExternalMetadataColumnCollection.Count; i++)
            {
                IDTSExternalMetadataColumn100 emc = _input.ExternalMetadataColumnCollection[i];
                bool found = false;

                for (int j = 0; j < _input.InputColumnCollection.Count; j++)
                {
                    if (_input.InputColumnCollection[j].ExternalMetadataColumnID == emc.ID)
                    {
                        found = true;
                        break;
                    }
                }

                int rowIndex = dgColumns.Rows.Add(found ? CheckState.Checked : CheckState.Unchecked, " " + emc.Name);
                dgColumns.Rows[rowIndex].Cells[1].ToolTipText = CommonUI.GetColumnToolTipText(emc);
                dgColumns.Rows[rowIndex].Tag = emc.ID;
                ((DataGridViewCheckBoxCell)dgColumns.Rows[rowIndex].Cells[0]).ThreeState = false;
            }
        }
    }
}
