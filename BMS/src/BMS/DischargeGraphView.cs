/*
 * A user control that draws a main discharge curve and an optional comparison curve into pboxGraph
 * through a DischargeGraph, and shows above them a title, a capacity ratio, both capacities and
 * the main graph's metadata. Callers pass data through either UpdateGraph overload with arguments.
 * These store it in the fields, and the parameterless UpdateGraph redraws from those fields. The
 * parameterless form also runs from InitializeView and the current-curve menu item. The context
 * menu is built in InitializeView, so the picture box has no menu until that runs. Print, save
 * plot and save data work from the labels, the picture box image and mainGraph as they were last
 * set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS
{
    /// <summary>
    /// The large form of BatteryDetailView's mini graph: the main curve, an optional comparison
    /// curve, their capacities and ratio, and the main graph's metadata.
    /// </summary>
    public partial class DischargeGraphView : UserControl
    {
        private frmMain fmain = null;
        private ContextMenuStrip contextMenu;

        private DischargeGraph disGraph;
        /// <summary>
        /// The stored state that the parameterless UpdateGraph redraws from. adapterChannel means
        /// something only while adapterInfo is non-null.
        /// </summary>
        private GraphInfo mainGraph = null;
        private GraphInfo subGraph = null;
        private AdapterInfo adapterInfo = null;
        private int adapterChannel;

        public DischargeGraphView()
        {
            InitializeComponent();

            // Created after InitializeComponent, because pboxGraph exists only once the designer
            // code has run.
            disGraph = new DischargeGraph(pboxGraph);
        }

        public frmMain MainForm
        {
            set { fmain = value; }
        }

        /// <summary>
        /// Items are looked up by Name through the BmsConst keys.
        /// </summary>
        private void InitializeContextMenu()
        {
            contextMenu = new ContextMenuStrip();

            ToolStripMenuItem t = new ToolStripMenuItem();
            // The Name is the key that contextMenu.Items[string] matches, which is how
            // contextMenu_Opening finds items.
            t.Name = BmsConst.CurrentCurve;
            t.Text = Resources.CurrentCurve;
            t.CheckOnClick = true;
            // Starts in step with disGraph. CheckOnClick flips Checked before Click fires, so the
            // handler reads the new state.
            t.Checked = disGraph.CurrentCurve;
            t.Click += menuCurrentCurve_Click;
            contextMenu.Items.Add(t);

            ToolStripSeparator s = new ToolStripSeparator();
            s.Name = BmsConst.CurrentCurveSeparator;
            contextMenu.Items.Add(s);

            t = new ToolStripMenuItem();
            t.Name = BmsConst.Print;
            t.Text = Resources.Print;
            t.Click += menuPrint_Click;
            contextMenu.Items.Add(t);

            t = new ToolStripMenuItem();
            t.Name = BmsConst.SavePlot;
            t.Text = Resources.SavePlot;
            t.Click += menuSavePlot_Click;
            contextMenu.Items.Add(t);

            t = new ToolStripMenuItem();
            t.Name = BmsConst.SaveData;
            t.Text = Resources.SaveData;
            t.Click += menuSaveData_Click;
            contextMenu.Items.Add(t);

            contextMenu.Opening += contextMenu_Opening;
            pboxGraph.ContextMenuStrip = contextMenu;
        }

        public void InitializeView()
        {
            InitializeContextMenu();

            lblLegend.Text = Resources.LifeTitleBlueRedCurve;

            // Cleared so the first draw shows an empty frame, dashed capacities and an empty
            // title.
            mainGraph = null;
            subGraph = null;
            adapterInfo = null;

            UpdateGraph();
        }

        public void ClosignView()
        {
        }

        /// <summary>
        /// The channel's graph, as frmMain.GraphInfoUpdate left it, becomes the main curve.
        /// </summary>
        public void UpdateGraph(AdapterInfo ai, int ch)
        {
            // ai.Channel[ch] must exist. With no comparison graph, the ratio is taken against the
            // main graph's initialCap.
            UpdateGraph(ai.Channel[ch].Graph, null, ai, ch);
        }

        public void UpdateGraph(GraphInfo mainGraph, GraphInfo subGraph, AdapterInfo ai, int ch)
        {
            this.mainGraph = mainGraph;
            this.subGraph = subGraph;
            adapterInfo = ai;
            adapterChannel = ch;

            UpdateGraph();
        }

        /// <summary>
        /// Redraws what is shown at the current size. A graph without samples is not drawn, so
        /// the frame stays empty.
        /// </summary>
        public void UpdateGraph()
        {
            // Nothing is drawn while the box has no area. The labels then keep their previous
            // texts.
            if (pboxGraph.Width <= 0 || pboxGraph.Height <= 0)
                return;

            // A graph whose gRec is null counts as absent here, for drawing, capacities and
            // metadata alike.
            GraphInfo main = (mainGraph != null && mainGraph.gRec != null) ? mainGraph : null;
            GraphInfo sub = (subGraph != null && subGraph.gRec != null) ? subGraph : null;
            disGraph.DrawGraph(main, sub);

            lblTitle.Text = (adapterInfo != null) ? adapterInfo.ChannelViewID(adapterChannel) : "";
            lblPointValue.Text = "";

            lblGraphRatio.Text = "---%";
            lblGraphRatio.ForeColor = SystemColors.ControlText;
            lblMainGraphCap.Text = "---";
            lblGraphPer.Text = "/";
            lblSubGraphCap.Text = "---";

            // The reference is the comparison graph's capacity, or else the main graph's
            // initialCap, as on the battery detail page.
            double subCap = 0;
            if (sub != null)
            {
                // capacity is kept in tenths of a watt-hour: 523 becomes 52.3 and shows as
                // "52.3Wh".
                subCap = sub.capacity / 10.0;
                lblSubGraphCap.Text = string.Format("{0:0.0}Wh", subCap);
            }
            else if (main != null)
            {
                // initialCap is used as it stands, with no division by ten, and the label names it
                // instead of showing a number.
                subCap = main.initialCap;
                lblSubGraphCap.Text = Resources.NominalCapacity;
            }

            double mainCap = 0;
            if (main != null)
            {
                mainCap = main.capacity / 10.0;
                lblMainGraphCap.Text = string.Format("{0:0.0}Wh", mainCap);
            }

            // The ratio is coloured by the per mille thresholds Graph.LifeFair and LifePoor.
            if (subCap > 0)
            {
                // Percent of the reference, rounded half away from zero: 45.6 Wh against 50 gives
                // 91.2, so 91%. The cap at 100 means a comparison smaller than the main curve
                // still shows 100%. Multiplying by ten compares per mille, so 91 is tested as 910
                // against LifeFair and LifePoor. If the reference is 0 (no graphs, or initialCap
                // 0), this block is skipped and the texts stay "---%", "---" and "/".
                double ratio = Math.Round((mainCap * 100.0) / subCap, 0, MidpointRounding.AwayFromZero);
                if (ratio > 100)
                    ratio = 100;
                lblGraphRatio.Text = string.Format("{0}%", ratio);
                if (ratio * 10 >= BmsConfig.Graph.LifeFair)
                    lblGraphRatio.ForeColor = Color.Green;
                else if (ratio * 10 >= BmsConfig.Graph.LifePoor)
                    lblGraphRatio.ForeColor = Color.DarkOrange;
                else
                    lblGraphRatio.ForeColor = Color.Red;
            }

            // Each label is chained to the right edge of the one before it, so texts that changed
            // length above do not overlap.
            lblMainGraphCap.Left = lblGraphRatio.Left + lblGraphRatio.Width;
            lblGraphPer.Left = lblMainGraphCap.Left + lblMainGraphCap.Width;
            lblSubGraphCap.Left = lblGraphPer.Left + lblGraphPer.Width;

            lblMetadata.Text = (main != null) ? Metadata(main) : "";
        }

        /// <summary>
        /// The items that Graph.Metadata switches on.
        /// </summary>
        private string Metadata(GraphInfo gi)
        {
            // Each nonzero flag adds its item, followed by four spaces. TrimEnd drops the trailing
            // spaces when FfcDate is not the last item added. FfcDate is also left out when
            // gi.ffcdate is null.
            GraphMetadata md = BmsConfig.Graph.Metadata;
            string s = "";
            if (md.Model != 0)
                s += string.Format("{0}: {1}    ", Resources.BatteryModel, gi.BatteryModelStr(BmsConfig.BatteryConfigs));
            if (md.Serial != 0)
                s += string.Format("{0}: {1}    ", Resources.SerialNumber, gi.SerialStr());
            if (md.Load != 0)
                s += string.Format("{0}: {1}    ", BmsConst.Load, gi.LoadToStr("W"));
            if (md.Time != 0)
                s += string.Format("{0}: {1}    ", BmsConst.Time, gi.TimeToStr("min"));
            if (md.Capacity != 0)
                s += string.Format("{0}: {1}    ", BmsConst.Capacity, gi.CapacityToStr("Wh"));
            if (md.FfcDate != 0 && gi.ffcdate != null)
                s += string.Format("{0}: {1}", BmsConst.FfcDate, gi.ffcdate.Str());
            return s.TrimEnd();
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The && short-circuit keeps mainGraph.ffcdate from being read when there is no main
            // graph. menuSaveData_Click relies on SaveData being enabled only in this case, since
            // it writes mainGraph without checking it.
            bool hasMain = (mainGraph != null && mainGraph.gRec != null);
            contextMenu.Items[BmsConst.SaveData].Enabled = hasMain && mainGraph.ffcdate != null;
        }

        private void menuCurrentCurve_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked already holds the toggled value here, and the redraw applies it.
                disGraph.CurrentCurve = ((ToolStripMenuItem)sender).Checked;
                UpdateGraph();
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(DischargeGraphView), x);
            }
        }

        private void menuPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Print runs synchronously, so PrintPage fires while doc is still alive inside the
                // using blocks.
                using (PrintDocument doc = new PrintDocument())
                using (PrintDialog dlg = new PrintDialog())
                {
                    doc.DocumentName = "BMS " + lblTitle.Text;
                    doc.PrintPage += printDocument_PrintPage;
                    dlg.Document = doc;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        doc.Print();
                    }
                }
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(DischargeGraphView), x);
                MessageBox.Show(x.Message, Resources.Print, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The graph as shown, with the lines above it, scaled into the page margins.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The three label lines are stacked from the top margin. Each is wrapped to the margin
            // width and followed by half a font line of space.
            Rectangle m = e.MarginBounds;
            float y = m.Top;
            string[] lines = { lblTitle.Text, lblMetadata.Text,
                lblGraphRatio.Text + "  " + lblMainGraphCap.Text + " " + lblGraphPer.Text + " " + lblSubGraphCap.Text };
            foreach (string line in lines)
            {
                SizeF size = e.Graphics.MeasureString(line, Font, m.Width);
                e.Graphics.DrawString(line, Font, Brushes.Black, new RectangleF(m.Left, y, m.Width, size.Height));
                y += size.Height + Font.GetHeight(e.Graphics) / 2;
            }

            Image img = pboxGraph.Image;
            if (img != null)
            {
                // Uniform scale that fits both the margin width and the height left below the
                // text, keeping the aspect ratio. For example, an 800×600 image with 650 wide and
                // 800 high left gives min(0.8125, 1.333) = 0.8125, so it prints at 650×487.5.
                float scale = Math.Min(m.Width / (float)img.Width, (m.Bottom - y) / img.Height);
                e.Graphics.DrawImage(img, m.Left, y, img.Width * scale, img.Height * scale);
            }
            // Everything goes on one page.
            e.HasMorePages = false;
        }

        private void menuSavePlot_Click(object sender, EventArgs e)
        {
            try
            {
                // With no image drawn there is nothing to save, so no dialog is shown.
                if (pboxGraph.Image == null)
                    return;
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg";
                    dlg.FileName = "graph.png";
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;

                    ImageFormat format;
                    // The format follows the extension in the chosen name, not the selected
                    // filter. "plot.JPEG" saves as JPEG, while any other extension warns and
                    // writes nothing.
                    switch (Path.GetExtension(dlg.FileName).ToLowerInvariant())
                    {
                        case ".png": format = ImageFormat.Png; break;
                        case ".bmp": format = ImageFormat.Bmp; break;
                        case ".jpg":
                        case ".jpeg": format = ImageFormat.Jpeg; break;
                        default:
                            MessageBox.Show(Resources.MessageUnknownFile, Resources.SavePlot, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                    // The image's background is transparent: the box's colour goes under it, as
                    // on screen, since JPEG keeps no transparency.
                    Image img = pboxGraph.Image;
                    // A fresh bitmap the size of the image, so the saved file matches the
                    // displayed plot pixel for pixel.
                    using (Bitmap bmp = new Bitmap(img.Width, img.Height))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.Clear(pboxGraph.BackColor);
                            g.DrawImage(img, 0, 0, img.Width, img.Height);
                        }
                        bmp.Save(dlg.FileName, format);
                    }
                }
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(DischargeGraphView), x);
                MessageBox.Show(x.Message, Resources.SavePlot, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuSaveData_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "CSV (*.csv)|*.csv";
                    dlg.FileName = "graph.csv";
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;
                    // Reached only while the menu item is enabled, which contextMenu_Opening
                    // allows only when mainGraph has samples and an ffcdate.
                    mainGraph.WriteCsvFile(dlg.FileName);
                }
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(DischargeGraphView), x);
                MessageBox.Show(x.Message, Resources.SaveData, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the value of the curve under the mouse.
        /// </summary>
        private void pboxGraph_MouseMove(object sender, MouseEventArgs e)
        {
            GraphInfo gi;
            // The label is blanked when GetPointValue returns null. The graph it reports through
            // gi is not used here.
            lblPointValue.Text = disGraph.GetPointValue(e.X, e.Y, out gi) ?? "";
        }
    }
}
