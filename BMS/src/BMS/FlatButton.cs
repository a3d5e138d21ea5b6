using System;
using System.Drawing;
using System.Windows.Forms;

namespace BMS
{
    /// <summary>
    /// A flat button that takes the Enter colours while the mouse is over it and the Leave
    /// colours when the mouse leaves it.
    /// </summary>
    public class FlatButton : Button
    {
        public Color BackColorEnter { get; set; }
        public Color BackColorLeave { get; set; }
        public Color ForeColorEnter { get; set; }
        public Color ForeColorLeave { get; set; }

        public FlatButton()
        {
            FlatStyle = FlatStyle.Flat;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            BackColor = BackColorEnter;
            ForeColor = ForeColorEnter;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            BackColor = BackColorLeave;
            ForeColor = ForeColorLeave;
            base.OnMouseLeave(e);
        }
    }
}
