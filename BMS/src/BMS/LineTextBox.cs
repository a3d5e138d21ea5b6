using System;
using System.Drawing;
using System.Windows.Forms;

namespace BMS
{
    /// <summary>
    /// A text box drawn as a line under its text: LineEnterColor while it has the focus or the
    /// mouse, LineLeaveColor otherwise. Meant for BorderStyle None.
    /// </summary>
    public class LineTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private bool mouseOver;

        public Color LineEnterColor { get; set; }
        public Color LineLeaveColor { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The text box paints itself without OnPaint, so the line goes on after its paint.
            if (m.Msg == WM_PAINT)
            {
                using (Graphics g = CreateGraphics())
                using (Pen pen = new Pen((Focused || mouseOver) ? LineEnterColor : LineLeaveColor))
                {
                    g.DrawLine(pen, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
                }
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            base.OnMouseLeave(e);
            Invalidate();
        }
    }
}
