using System.Drawing;
using System.Windows.Forms;

namespace BMS
{
    /// <summary>
    /// The grid type the views' designers create.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        /// <summary>
        /// The views give the grid, its columns and rows cell styles that set no colours. .NET
        /// fills those from the grid's defaults; Mono leaves them empty and the text would not
        /// show, so the same defaults are filled in here.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.CellStyle != null)
            {
                if (e.CellStyle.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = ForeColor;
                if (e.CellStyle.SelectionBackColor.IsEmpty)
                    e.CellStyle.SelectionBackColor = SystemColors.Highlight;
                if (e.CellStyle.SelectionForeColor.IsEmpty)
                    e.CellStyle.SelectionForeColor = SystemColors.HighlightText;
            }
            base.OnCellFormatting(e);
        }
    }
}
