/*
 * Draws a ProgressBar itself with a vertical gradient fill and a coloured border. OnPaint draws
 * the background and the meter onto an offscreen bitmap, copies it to the screen, then draws the
 * border straight on the screen. The VisualStyle, DarkForeColor and BorderColor properties only
 * hold values that OnPaint reads; the constructor leaves both colours at the default Color value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BMS
{
    /// <summary>
    /// ProgressBarExクラス
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
        /// <summary>VisualStyle フラグ </summary>
        private bool IsVisualStyle;
        /// <summary> メータ着色色 </summary>
        private Color darkForeColor;
        /// <summary> メータ枠線の色 </summary>
        private Color borderColor;

        /// <summary>コンテナ</summary>
        private IContainer components;

        /// <summary>
        /// ProgressBarExコンストラクタ
        /// </summary>
        public ProgressBarEx()
        {
            // Creates the Container that Dispose later releases.
            InitializeComponent();
            //スタイルを設定する
            this.SetStyle(ControlStyles.UserPaint, true);
            // UserPaint routes all drawing through OnPaint; together with DoubleBuffer and
            // AllPaintingInWmPaint this cuts flicker during repaints.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            IsVisualStyle = false;
        }

        /// <summary>
        /// VisualStyle ビジュアルスタイルを使用するか否か
        /// </summary>
        /// <value>true=ビジュアルスタイルを使用する</value>
        public bool VisualStyle
        {
            get { return IsVisualStyle; }
            set { IsVisualStyle = value; }
        }

        /// <summary>
        /// DarkForeColor メータ着色色のプロパティ
        /// </summary>
        public Color DarkForeColor
        {
            get { return darkForeColor; }
            set { darkForeColor = value; }
        }

        /// <summary>
        /// BorderColor	メータ枠線の色のプロパティ
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The meter is composed on a bitmap the size of the control and then copied to the
            // screen in one DrawImage call.
            using (Image ig = new Bitmap(this.Width, this.Height))
            {
                using (Graphics g = Graphics.FromImage(ig))
                {
                    //プログレスバーの外側
                    Rectangle backRect = new Rectangle(0, 0, this.Width, this.Height);
                    // The themed bar background is used only when the system supports it and
                    // VisualStyle is true.
                    if (ProgressBarRenderer.IsSupported && IsVisualStyle)
                    {
                        //ビジュアルスタイルが有効な場合、
                        //プログレスバーの外側を描画する
                        ProgressBarRenderer.DrawHorizontalBar(g, backRect);
                    }
                    else
                    {
                        //プログレスバーの外側を背景色で塗りつぶす
                        SolidBrush b = new SolidBrush(this.BackColor);
                        e.Graphics.FillRectangle(b, 0, 0, this.Width, this.Height);
                        b.Dispose();
                    }

                    //メーター部分の四角
                    backRect.Inflate(new Size(-2, -2));
                    //(現在値-最小値)/(最大値-最小値)
                    backRect.Width = (int)(backRect.Width * ((double)(this.Value - this.Minimum) / (double)(this.Maximum - this.Minimum)));
                    // A zero-width gradient rectangle is rejected by LinearGradientBrush, so at
                    // Value Minimum a 1-pixel sliver is drawn instead.
                    if (backRect.Width == 0)
                    {
                        backRect.Width = 1;
                    }
                    //メーター部分を描画
                    LinearGradientBrush gb = new LinearGradientBrush(backRect,
                        this.ForeColor, darkForeColor, LinearGradientMode.Vertical);
                    // The fill starts at (2,2) to match the rectangle shrunk by 2 on each side;
                    // width 200 with Value 25 of 0..100 gives 196*0.25=49 px.
                    g.FillRectangle(gb, 2, 2, backRect.Width, backRect.Height);
                    gb.Dispose();

                    // The whole bitmap is copied, including its unpainted parts outside the meter.
                    e.Graphics.DrawImage(ig, 0, 0);

                    //全体に枠線を引く 
                    Pen p = new Pen(borderColor, 1);
                    // Width-1 and Height-1 keep the 1 px border inside the control on its right
                    // and bottom edges.
                    e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                    p.Dispose();

                    ig.Dispose();

                    return;
                }
            }
        }

        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing"> 
        /// マネージ リソースが破棄される場合 true、破棄されない場合は false です。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード 

        /// <summary> 
        /// Designerサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }

        #endregion

    }//class
}//namespace
