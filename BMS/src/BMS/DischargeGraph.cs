/*
 * Draws a battery discharge chart into a fresh bitmap on a PictureBox and turns a point clicked on
 * that bitmap back into a time and a voltage or current reading. DrawGraph sets up to two
 * recordings, main and sub, and calls DisplayLineGraph. That method sets the margins and works out
 * the total time, then lets graphScaleX and graphScaleY build the grid and trim the plot size. It
 * then paints the sub fill, the grid, the sub and main voltage lines, an optional main current
 * line and the frame, in that order. GetPointValue depends on the margins, sizes and rounded total
 * time left by the last redraw, and on the exact line colours used when drawing.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

namespace BMS
{
    public class DischargeGraph
    {
        #region private
        private PictureBox  pictureBox;
        /// <summary>
        /// Bitmap from the latest redraw; it stays null until the first DisplayLineGraph call, and
        /// GetPointValue returns null until then.
        /// </summary>
        private Bitmap      GraphBmp;

        /// <summary>
        /// Pen width for the voltage and current lines; the grid and the frame always use 1.
        /// </summary>
        private float       penSize;

        private GraphInfo   mainGrpInfo;
        private bool        mainEnable;

        private GraphInfo   subGrpInfo;
        private bool        subEnable;

        /// <summary>
        /// Upper limit on the number of vertical grid lines; graphScaleX lengthens the step in
        /// half-hour units until the line count fits.
        /// </summary>
        private int         x_maxScaleLines;    //最大XScale線の数
        /// <summary>
        /// true gives 8 rows in 1 V / 1 A steps; false gives 4 rows in 2 V / 2 A steps.
        /// </summary>
        private bool        y_scaleFull;        //表示Yスケール数

        private bool        currentCurve;       //描画電流(true=Main.Curr描画,false=描画なし)

        /// <summary>
        /// The margins are set again on every DisplayLineGraph call, and GetPointValue reads them
        /// for its hit test.
        /// </summary>
        private int         t_margin;           //外周枠（上側）
        private int         b_margin;           //外周枠（下側）
        private int         l_margin;           //外周枠（左側）
        private int         r_margin;           //外周枠（右側）

        /// <summary>
        /// These start as the box size less the margins, and graphScaleX/graphScaleY then trim them
        /// so the frame ends on the last grid line.
        /// </summary>
        private int         g_width;            //枠数
        private int         g_height;           //枠数

        /// <summary>
        /// Seconds shown across the full width, raised by graphScaleX to a whole number of grid
        /// steps.
        /// </summary>
        private int         x_totalTime;        //表示 Total時間

        private void    DrawOuterframe(Graphics g)
        {
            using (Pen pen = new Pen(Color.Black, 1))
            {
                // Called last in DisplayLineGraph so the frame sits on top of the fill and the
                // curves.
                g.DrawRectangle(pen, l_margin, t_margin, g_width, g_height);
            }
        }

        /// <summary>
        /// xp and yp are the coordinates returned by graphScaleX/graphScaleY, so x_totalTime must
        /// already be rounded before this runs. The labels count down from the top: 16V and 6A in
        /// 2V and 2A steps, or 17V and 7A in 1V and 1A steps.
        /// </summary>
        private void    DrawGridScale(Graphics g, int[] xp, int[] yp, bool withCur)
        {
            // xp[0] is one step right of the left edge, so the first label is one step, not 00:00;
            // for example 5400 s over 3 lines gives 00:30, 01:00, 01:30.
            int seconds = x_totalTime / xp.Length;
            int step_seconds = seconds;
            int voltage = 17;
            int step_voltage = 1;
            if(y_scaleFull == false){
                voltage = 16;
                step_voltage = 2;
            }

            // The current axis runs from 8 A at the top to 0 A at the bottom, so four rows read
            // 6,4,2,0 A and eight rows read 7..0 A.
            int current = y_scaleFull ? 7 : 6;
            int step_current = y_scaleFull ? 1 : 2;

            using (Font font = new Font("Arial", 9))
            using (Pen penScale = new Pen(Color.LightGray, 1))
            using (Pen penLine = new Pen(Color.Black, 1))
            {
                Point[] lines = new Point[2];
                int x,y;

                //Y
                for (int i = 0; i < yp.Length; i++)
                {
                    x = l_margin; y = yp[i];
                    lines[0] = new Point(x, y);
                    x = l_margin + g_width; y = yp[i];
                    lines[1] = new Point(x, y);
                    // Light grey horizontal grid line across the plot width.
                    g.DrawLines(penScale, lines);

                    //Vol
                    //vertical line
                    x = l_margin; y = yp[i];
                    lines[0] = new Point(x, y);
                    x = l_margin - 3; y = yp[i];
                    lines[1] = new Point(x, y);
                    g.DrawLines(penLine, lines);
                    //label
                    string text = string.Format("{0}V", voltage);
                    // The label is measured within the left margin and placed so its right edge
                    // meets the tick, centred on the line vertically.
                    SizeF size = g.MeasureString(text, font, l_margin);
                    x -= (int)size.Width;
                    y -= (int)size.Height/2;
                    g.DrawString(text, font, Brushes.Black, x, y);
                    voltage -= step_voltage;

                    //Current
                    if (withCur)
                    {
                        //vertical line
                        x = l_margin + g_width; y = yp[i];
                        lines[0] = new Point(x, y);
                        lines[1] = new Point(x + 3, y);
                        g.DrawLines(penLine, lines);
                        //label
                        text = string.Format("{0}A", current);
                        size = g.MeasureString(text, font, r_margin);
                        // The current label goes outside the right edge of the frame and sits just
                        // above its grid line rather than centred on it.
                        y -= (int)size.Height;
                        g.DrawString(text, font, Brushes.Black, x, y);
                        current -= step_current;
                    }
                }
                //X
                for (int i = 0; i < xp.Length; i++)
                {
                    //grid
                    x = xp[i];
                    y = t_margin;
                    lines[0] = new Point(x, y);
                    x = xp[i];
                    y = t_margin + g_height;
                    lines[1] = new Point(x, y);
                    g.DrawLines(penScale, lines);

                    //horizontal line
                    x = xp[i];
                    y = t_margin + g_height + 1;
                    lines[0] = new Point(x, y);
                    x = xp[i];
                    y = t_margin + g_height + 4;
                    lines[1] = new Point(x, y);
                    g.DrawLines(penLine, lines);

                    //label
                    int hour = seconds / 60 / 60;
                    int min = (seconds / 60) % 60;
                    string text = string.Format("{0:00}:{1:00}", hour, min);
                    SizeF size = g.MeasureString(text, font);
                    x -= (int)size.Width / 2;
                    g.DrawString(text, font, Brushes.Black, x, y);
                    seconds += step_seconds;
                }
            }
        }

        private void DrawVol(Graphics g, GraphInfo gi, Color lineColor)
        {
            // mt is the number of sample intervals that span the full width; with 5400 s and 60 s
            // per sample, mt=90, and a 531 px width gives about 5.9 px per sample.
            double mt = (double)x_totalTime / (double)gi.interval;
            double x_step = (double)g_width / mt;

            // The first sample is placed at r_margin, which DisplayLineGraph sets to the same
            // value as l_margin.
            double cx = (double)r_margin;
            Point[] points = new Point[gi.rec_count];
            for (int i = 0; i < gi.rec_count; i++)
            {
                int vl = gi.gRec.vol[i];
                // Readings below 10000 are drawn on the bottom edge (10 V). Readings above 18000
                // are not limited and plot above the top of the frame.
                if (vl < 10000) vl = 10000;
                // The axis covers 18000 at the top down to 10000 at the bottom; 14000 with
                // g_height 252 gives 4000*252/8000=126, plus t_margin.
                int y = (int)((18000 - vl) * g_height / 8000.0);
                y += t_margin;

                points[i] = new Point((int)cx, y);

                cx += x_step;
            }
            using (Pen penVol = new Pen(lineColor, penSize))
            {
                penVol.LineJoin = LineJoin.Round;
                // DrawLines needs at least two points, which is why every caller checks rec_count
                // > 1.
                g.DrawLines(penVol, points);
            }
        }
        private void DrawVolFill(Graphics g, GraphInfo gi, Color brushColor)
        {
            double mt = (double)x_totalTime / (double)gi.interval;
            double x_step = (double)g_width / mt;

            double cx = (double)r_margin;
            // Two extra points close the curve into a polygon along the bottom of the frame.
            Point[] points = new Point[gi.rec_count + 2];

            for (int i = 0; i < gi.rec_count; i++)
            {
                int vl = gi.gRec.vol[i];
                if (vl < 10000) vl = 10000;
                int y = (int)((18000 - vl) / 8000.0 * g_height);
                y += t_margin;

                points[i] = new Point((int)cx, y);

                cx += x_step;
            }

            // The fill drops to the baseline under the last sample, where the curve ends.
            points[gi.rec_count] = new Point(points[gi.rec_count - 1].X, t_margin + g_height);
            // The last point returns to the lower-left corner, so the area under the curve gets
            // filled.
            points[gi.rec_count + 1] = new Point(l_margin, t_margin + g_height);

            using (SolidBrush fillBrush = new SolidBrush(brushColor))
            {
                // This is painted before the grid, so the grid lines stay visible on top of the
                // fill.
                g.FillPolygon(fillBrush, points);
            }
        }

        private void DrawCur(Graphics g, GraphInfo gi, Color lineColor)
        {
            double mt = (double)x_totalTime / (double)gi.interval;
            double x_step = (double)g_width / mt;

            double cx = (double)r_margin;
            Point[] points = new Point[gi.rec_count];
            for (int i = 0; i < gi.rec_count; i++)
            {
                int current = gi.gRec.cur[i];
                // Current runs from 8000 at the top down to 0 at the bottom; negative readings
                // fall below the frame.
                int y = (int)((8000.0 - (double)current) * g_height / 8000.0);
                y += t_margin;
                points[i] = new Point((int)cx, y);
                cx += x_step;
            }
            using (Pen penCur = new Pen(lineColor, penSize))
            {
                g.DrawLines(penCur, points);
            }
        }

        /// <summary>
        /// Rec データの総時間が長い方の Graph 情報を返す
        /// </summary>
        /// <returns></returns>
        private GraphInfo graphInfo()
        {
            // Totals are rec_count * interval seconds; on a tie the main recording wins, and the
            // result is null when both are null.
            int mainTotal = 0;
            int subTotal = 0;
            if (mainGrpInfo != null)
                mainTotal = mainGrpInfo.rec_count * mainGrpInfo.interval;
            if (subGrpInfo != null)
                subTotal = subGrpInfo.rec_count * subGrpInfo.interval;
            if (mainTotal < subTotal)
                return subGrpInfo;
            return mainGrpInfo;
        }

        private int graphInfoTotalTime()
        {
            int mainTotal = 0;
            int subTotal = 0;
            if (mainGrpInfo != null)
                mainTotal = mainGrpInfo.rec_count * mainGrpInfo.interval;
            if (subGrpInfo != null)
                subTotal = subGrpInfo.rec_count * subGrpInfo.interval;
            int total = 0;
            if (mainTotal < subTotal)
                total = subTotal;
            else
                total = mainTotal;

            // A short or empty recording still gets at least 1800 s across the width.
            if (total < 1800) total = 1800; //Scope最小０．５Ｈ
            return total;
        }

        /// <summary>
        /// Graph の総時間からグラフＸの表示間隔を決めて、
        /// Ｘの表示区切りの座標リストを返す
        /// </summary>
        /// <returns></returns>
        private int[] graphScaleX()
        {
            int tally=0;    //表示回数
            int stepSeconds=0; //１回の表示時間（秒=インターバル）
            // n runs from 1 to 24, so steps go from 0.5 h to 12 h; if no step fits
            // x_maxScaleLines, the 12 h result is kept.
            for(int n=1; n<25 ;n++)
            {
                stepSeconds = 1800 * n; //１回の表示時間
                tally = x_totalTime / stepSeconds; //１回の表示時に完全に収まる回数
                // Rounds up, so a partial last step still gets its own grid line; 5000 s at 1800 s
                // gives 2 plus 1, which is 3.
                if (x_totalTime % stepSeconds > 0) tally++;
                if(tally <= x_maxScaleLines){   //X scale line数に収まる回数
                    break;
                }
            }
            // g_width / tally is integer division; 532 px over 3 gives 177, so xp is 211, 388, 565
            // with l_margin 34.
            double step = g_width / tally;

            int[] xp = new int[tally];
            for (int i = 0; i < tally; i++)
            {
                xp[i] = (int)(step * (i+1) + l_margin);
            }
            // The total becomes a whole number of steps (5000 gives 5400), so the curves and
            // labels share one time scale.
            x_totalTime = stepSeconds * tally; //表示総時間　直して再表示する
            // The width shrinks to the last grid line (565-34=531), which takes up the pixels lost
            // to integer division.
            g_width = xp[tally-1] - r_margin; //枠数

            return xp;
        }
        private int[] graphScaleY()
        {
            int divY = 0;
            if (y_scaleFull)
            {
                divY = 8;
            }
            else
            {
                divY = 4;
            }

            // Integer division again; height 254 over 4 gives 63, and g_height then becomes 252.
            double step = g_height / divY;  //枠の数

            int[] yp = new int[divY];   //座標の数
            for (int i = 0; i < divY; i++)
            {
                yp[i] = (int)(step * (i + 1) + t_margin);
            }

            g_height = yp[divY - 1] - t_margin; //枠数

            return yp;
        }

        private void DisplayLineGraph()
        {
            const  int GRAPH_ARROW = 6;

            // GRAPH_ARROW only adds to the bottom, left and right margins; the bottom also leaves
            // room for the time labels.
            t_margin = 20;
            b_margin = GRAPH_ARROW + 20; //table captionを表示するスペース
            l_margin = GRAPH_ARROW + 28;
            r_margin = GRAPH_ARROW + 28;

            g_width = pictureBox.Width - l_margin - r_margin;
            g_height = pictureBox.Height - t_margin - b_margin;

            //Total seconds
            x_totalTime = graphInfoTotalTime(); 

            // graphScaleX must run after x_totalTime is set and before any drawing, because it
            // changes both x_totalTime and g_width that the draw methods use.
            int[] xPorint = graphScaleX();
            int[] yPoint = graphScaleY();

            bool withCur = false;
            // The current curve and the amp labels are drawn only when the main recording is shown
            // alone, CurrentCurve is set and it has at least two samples.
            if (subGrpInfo == null && mainGrpInfo != null)
            {
                if (currentCurve && mainGrpInfo.rec_count > 1)
                    withCur = true;
            }
            // A fresh bitmap is built for every redraw; GetPointValue reads its pixels. The one
            // it replaces is released once the box shows the new one.
            Bitmap oldBmp = GraphBmp;
            GraphBmp = new Bitmap(pictureBox.Width, pictureBox.Height);
            pictureBox.Image = GraphBmp;
            oldBmp?.Dispose();
            using (Graphics g = Graphics.FromImage(pictureBox.Image))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // The sub fill is drawn only when both recordings are enabled.
                if (subGrpInfo != null && subEnable && mainEnable && subGrpInfo.rec_count > 1)
                    DrawVolFill(g, subGrpInfo, Color.LightCyan);

                DrawGridScale(g, xPorint, yPoint, withCur);

                if (subGrpInfo != null && subEnable && subGrpInfo.rec_count > 1)
                    DrawVol(g, subGrpInfo, Color.SteelBlue);

                if (mainGrpInfo != null && mainEnable && mainGrpInfo.rec_count > 1)
                    DrawVol(g, mainGrpInfo, Color.Red);

                if (withCur)
                    DrawCur(g, mainGrpInfo, Color.Blue);

                // The frame is drawn last so it sits over the curve ends at the edges.
                DrawOuterframe(g);
            }//using (Graphics g)
        }

        #endregion

        /// <summary>
        /// DischargeGraphコンストラクタ
        /// </summary>
        /// <param name="pb">PictureBox</param>
        public DischargeGraph(PictureBox pb)
        {
            pictureBox = pb;
            GraphBmp = null;

            // Defaults: both recordings shown, 3 vertical grid lines at most, 4 rows, no current
            // curve.
            penSize = 4;

            mainGrpInfo = null;
            mainEnable = true;

            subGrpInfo = null;
            subEnable = true;

            x_maxScaleLines = 3;
            y_scaleFull = false; //true=8目盛(1V刻み)、通常4目盛=2V刻みのスケールとする
            currentCurve = false;
        }

        /// <summary>
        /// 最大XScale線の数
        /// </summary>
        public int MaxScaleLinesX
        {
            // Settings made through these properties take effect on the next DrawGraph call.
            set { x_maxScaleLines = value; }
            get { return x_maxScaleLines; }
        }

        /// <summary>
        /// 表示Yスケール数
        /// </summary>
        public bool FulScaleY
        {
            set { y_scaleFull = value; }
            get { return y_scaleFull; }
        }

        /// <summary>
        /// ペンサイズ
        /// </summary>
        public float PenSize
        {
            set { penSize = value; }
            get { return penSize; }
        }

        /// <summary>
        /// 描画電流(true=Main.Curr描画,false=描画なし)
        /// </summary>
        public bool CurrentCurve
        {
            set { currentCurve = value; }
            get { return currentCurve; }
        }

        /// <summary>
        /// メインのGraph情報
        /// </summary>
        public GraphInfo MainGraph
        {
            get { return mainGrpInfo; }
        }

        /// <summary>
        /// メインのGraphを描画するか否か
        /// </summary>
        public bool MainGraphEnable
        {
            set { mainEnable = value; }
            get { return mainEnable; }
        }

        /// <summary>
        /// サブのGraph情報
        /// </summary>
        public GraphInfo SubGraph
        {
            get { return subGrpInfo; }
        }

        /// <summary>
        /// サブのGraphを描画するか否か
        /// </summary>
        public bool SubGraphEnable
        {
            set { subEnable = value; }
            get { return subEnable; }
        }

        /// <summary>
        /// Graphを描画する
        /// </summary>
        public void DrawGraph()
        {
            // Redraws with the stored recordings and flags, for use after a property change or a
            // resize.
            DisplayLineGraph();
        }

        /// <summary>
        /// Graphを描画する
        /// </summary>
        /// <param name="main"></param>
        /// <param name="sub"></param>
        public void DrawGraph(GraphInfo main, GraphInfo sub = null)
        {
            // Passing new data turns both enable flags back on, which clears any earlier
            // MainGraphEnable/SubGraphEnable change.
            mainGrpInfo = main;
            mainEnable = true;
            subGrpInfo = sub;
            subEnable = true;

            DisplayLineGraph();
        }

        /// <summary>
        /// 指定の座標の値を取得する
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <param name="gi"></param>
        /// <returns></returns>
        public string GetPointValue(int mouseX, int mouseY, out GraphInfo gi)
        {
            gi = null;
            // No bitmap yet means DisplayLineGraph has not run, so the margins and sizes are not
            // set.
            if (GraphBmp == null)
                return null;
            //範囲内かどうか
            if (mouseX < l_margin || mouseX > l_margin + g_width)
                return null;
            if (mouseY < t_margin || mouseY > t_margin + g_height)
                return null;

            int vc = 0; //vol=1, cur=2
            // The pixel must match a line colour exactly; anti-aliased edge pixels are blended and
            // do not match, so only the solid centre of a line hits, and the mouse position is
            // used directly as a bitmap pixel.
            int argb = GraphBmp.GetPixel(mouseX, mouseY).ToArgb();
            if (argb == Color.Red.ToArgb())
            {
                gi = mainGrpInfo;
                vc = 1;
            }
            else if (argb == Color.SteelBlue.ToArgb())
            {
                gi = subGrpInfo;
                vc = 1;
            }
            else if (argb == Color.Blue.ToArgb())
            {
                gi = mainGrpInfo;
                vc = 2;
            }
            else
                return null;

            // Both positions are turned into fractions of the plot frame, 0 at the top-left and 1
            // at the bottom-right.
            double x = (double)(mouseX - l_margin) / (double)g_width;
            double y = (double)(mouseY - t_margin) / (double)g_height;

            string text = "---";
            if (vc == 1)
            {
                // This reverses DrawVol's scale; halfway down gives 18000-4000=14000, shown as
                // Voltage=14.0V.
                double vol = 18000 - 8000 * y;
                vol = System.Math.Round(vol / 1000, 1);
                text = string.Format("Voltage={0:0.0}V", vol);
            }
            else if (vc == 2)
            {
                double cur = 8000 - 8000 * y;
                cur = System.Math.Round(cur / 1000, 1);
                text = string.Format("Current={0:0.0}A", cur);
            }
            else return null;

            // x_totalTime is the rounded total, so halfway across 5400 s gives 45 min, shown as
            // Time 00:45 (45min).
            double min = x_totalTime * x / 60;
            min = System.Math.Round(min, 0, MidpointRounding.AwayFromZero);
            int hour = (int)min / 60;
            int minute = (int)min % 60;

            return string.Format("Time {0:00}:{1:00} ({2}min)  {3}", hour, minute, min, text);
        }
    }
}
