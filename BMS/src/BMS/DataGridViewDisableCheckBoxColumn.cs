using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BMS
{
    /// <summary>
    /// A check box column whose cells are DataGridViewDisableCheckBoxCell.
    /// </summary>
    public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewDisableCheckBoxColumn()
        {
            CellTemplate = new DataGridViewDisableCheckBoxCell();
        }
    }

    /// <summary>
    /// A check box cell that can be hidden (no check box painted) or disabled (a grey check box
    /// that cannot be ticked). New cells are shown and enabled.
    /// </summary>
    public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
    {
        public bool Hide { get; set; }
        public bool Enabled { get; set; }

        public DataGridViewDisableCheckBoxCell()
        {
            Hide = false;
            Enabled = true;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (Enabled && !Hide)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // Background and border only; a disabled cell then gets a grey check box in the middle.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            if (Hide || (paintParts & DataGridViewPaintParts.ContentForeground) == 0)
            {
                return;
            }
            CheckBoxState state = (formattedValue is bool && (bool)formattedValue) ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
            Size size = CheckBoxRenderer.GetGlyphSize(graphics, state);
            Point p = new Point(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2);
            CheckBoxRenderer.DrawCheckBox(graphics, p, state);
        }

        // A click or the space key ticks the box: the space key comes as a content click on some
        // runtimes and through OnKeyUp on others.
        // The tick is committed at once, so CellValueChanged comes with the click: .NET raises
        // CurrentCellDirtyStateChanged, where the view commits it; Mono raises none.
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            if (Enabled)
            {
                base.OnContentClick(e);
                if (DataGridView != null && IsInEditMode)
                    DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
        {
            if (Enabled)
            {
                base.OnContentDoubleClick(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            if (Enabled)
            {
                base.OnKeyUp(e, rowIndex);
            }
        }
    }
}
