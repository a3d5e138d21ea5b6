/*
 * Shows one battery's details in a user control, taken either from stored database records for a
 * model and serial pair or from the live data of one adapter channel. Update(model, serial, rid)
 * fills the record grid, and Update(AdapterInfo, ch) calls it and then fills the digital view from
 * the channel. Selecting a grid row fills the digital view and the main mini graph from that
 * record, and ticking a row's box adds that record as a second, compared graph. The selected rows,
 * the record and graph caches and the adapter fields are shared by all handlers. MainForm must be
 * set and InitializeView called before any Update, because the main form and the context menu are
 * both used without null checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BMS.Properties;

namespace BMS
{
    public partial class BatteryDetailView : UserControl
    {
        /// <summary>
        /// Main form, set through MainForm; InitializeView and the menu, record, delete and graph
        /// handlers call into it.
        /// </summary>
        private frmMain fmain = null;
        /// <summary>
        /// Rebuilt by InitializeContextMenu; items are looked up by their Name keys from BmsConst
        /// to switch them on or off.
        /// </summary>
        private ContextMenuStrip contextMenu;

        /// <summary>
        /// Records in the current grid keyed by database Id, filled by RecordListUpdate and read by
        /// BatteryDataUpdate(int) and graphInfo; it must be cleared before each refill, because
        /// Dictionary.Add throws on an Id already present.
        /// </summary>
        private Dictionary<int, BatteryDetail> dicBateryRecord;
        /// <summary>
        /// Cache of discharge graphs read from CSV files, keyed by record Id, so a row's file is
        /// parsed once per list load.
        /// </summary>
        private Dictionary<int, GraphInfo> dicGaphInfo;

        /// <summary>
        /// Row styles: default for plain rows, light pink for the main selected row, light steel
        /// blue for the row ticked as the compared graph.
        /// </summary>
        DataGridViewCellStyle cellStyleDefault;
        DataGridViewCellStyle cellStyleMain;
        DataGridViewCellStyle cellStyleSub;

        /// <summary>
        /// Row picked through the current cell (main graph) and row whose checkbox is ticked
        /// (compared graph); they can be the same row, and both are reset when the grid is cleared.
        /// </summary>
        DataGridViewRow recordMainSelectRow = null;
        DataGridViewRow recordSubSelectRow = null;

        /// <summary>
        /// Created on first use by miniGraphUpdate and bound to pboxGraph.
        /// </summary>
        private DischargeGraph disGraph;
        /// <summary>
        /// Graphs drawn in the mini graph: main is the selected record or the channel's live graph,
        /// sub is the ticked record; null means nothing is drawn for that slot.
        /// </summary>
        private GraphInfo miniMainGraph = null;
        private GraphInfo miniSubGraph = null;

        /// <summary>
        /// Non-null only in live channel mode, set at the end of Update(AdapterInfo, ch); null
        /// means the view shows database records only.
        /// </summary>
        private AdapterInfo adapterInfo = null;
        private int adapterChannel;

        /// <summary>
        /// Arguments of the last Update(model, serial, rid), replayed by the reset button when no
        /// adapter is set; defaultRecordListCount is the row count right after that load.
        /// </summary>
        private string defaultBatteryModel;
        private string defaultBatterySerial;
        private int defaultRecordID;
        private int defaultRecordListCount;

        /// <summary>
        /// Model and serial of the records now in the grid, which change when a battery is picked
        /// through the record list button.
        /// </summary>
        private string recordListBatteryModel;
        private string recordListBatterySerial;

        /// <summary>
        /// The grid is built right after the designer controls exist, and the caches start empty;
        /// the context menu is built later by InitializeView.
        /// </summary>
        public BatteryDetailView()
        {
            InitializeComponent();

            InitializeRecordList();

            dicBateryRecord = new Dictionary<int, BatteryDetail>();
            dicGaphInfo = new Dictionary<int, GraphInfo>();

            miniMainGraph = null;
            miniSubGraph = null;
            disGraph = null;
        }

        private void InitializeContextMenu()
        {
            // Disposing the old strip first keeps repeated InitializeView calls from leaving
            // earlier menus undisposed.
            contextMenu?.Dispose();
            contextMenu = new ContextMenuStrip();

            // Both items start disabled; BatteryDataUpdate and the grid handlers enable them once
            // a battery or record allows it.
            ToolStripMenuItem t = new ToolStripMenuItem();
            t.Name = BmsConst.BatteryUserIdSetup;
            t.Text = Resources.BatteryUserIdSetup;
            t.Tag = null;
            t.Enabled = false;
            t.Click += menuUserID_Click;
            contextMenu.Items.Add(t);

            t = new ToolStripMenuItem();
            t.Name = BmsConst.DeleteBatteryRecord;
            t.Text = Resources.DeleteRecordData;
            t.Tag = null;
            t.Enabled = false;
            t.Click += menuDelete_Click;
            contextMenu.Items.Add(t);
        }

        private void InitializeDetailView()
        {
            // Blanks every text in the title, model, serial and digital view, so no values stay
            // from the previous battery.
            lblDetailTitle.Text = "";

            lblModel.Text = "";
            lblSerial.Text = "";

            ibDigitalView.UserIdText = "";
            ibDigitalView.LotNoText = "";
            ibDigitalView.NumberOfCyclesText = "";
            ibDigitalView.NominalCapacityText = "";
            ibDigitalView.FfcDateText = "";

            ibDigitalView.Dr1DateText = "";
            ibDigitalView.Dr1LoadText = "";
            ibDigitalView.Dr1TimeText = "";
            ibDigitalView.Dr1TempText = "";

            ibDigitalView.Dr2DateText = "";
            ibDigitalView.Dr2LoadText = "";
            ibDigitalView.Dr2TimeText = "";
            ibDigitalView.Dr2TempText = "";

            ibDigitalView.Dr3DateText = "";
            ibDigitalView.Dr3LoadText = "";
            ibDigitalView.Dr3TimeText = "";
            ibDigitalView.Dr3TempText = "";

            ibDigitalView.Cr1DateText = "";
            ibDigitalView.Cr1CurrentText = "";
            ibDigitalView.Cr1TimeText = "";
            ibDigitalView.Cr1TempText = "";

            ibDigitalView.Cr2DateText = "";
            ibDigitalView.Cr2CurrentText = "";
            ibDigitalView.Cr2TimeText = "";
            ibDigitalView.Cr2TempText = "";

            ibDigitalView.Cr3DateText = "";
            ibDigitalView.Cr3CurrentText = "";
            ibDigitalView.Cr3TimeText = "";
            ibDigitalView.Cr3TempText = "";

            ibDigitalView.OverDisCountText = "";
            ibDigitalView.OverDisDateText = "";
            ibDigitalView.OverDisVolText = "";

            ibDigitalView.HiLoadsCountText = "";
            ibDigitalView.HiLoadDateText = "";
            ibDigitalView.HiLoadWattText = "";
            ibDigitalView.HiLoadVolText = "";
            ibDigitalView.HiLoadCurrentText = "";
            ibDigitalView.HiLoadTempText = "";

            ibDigitalView.LoTempDateText = "";
            ibDigitalView.LoTempText = "";

            ibDigitalView.HiTempDateText = "";
            ibDigitalView.HiTempText = "";

            ibDigitalView.VersionText = "";
            ibDigitalView.Cell1Text = "";
            ibDigitalView.Cell2Text = "";
            ibDigitalView.Cell3Text = "";
            ibDigitalView.Cell4Text = "";
            ibDigitalView.TempText = "";

        }

        private void InitializeRecordList()
        {
            // The dirty state handler commits checkbox edits at once, so CellValueChanged fires on
            // the click itself rather than when the cell loses focus.
            dgvRecordList.CurrentCellChanged += new EventHandler(dgvRecordList_CurrentCellChanged);
            dgvRecordList.CurrentCellDirtyStateChanged += new EventHandler(dgvRecordList_CurrentCellDirtyStateChanged);
            dgvRecordList.CellValueChanged += new DataGridViewCellEventHandler(dgvRecordList_CellValueChanged);

            dgvRecordList.BorderStyle = BorderStyle.None;
            dgvRecordList.Dock = DockStyle.Fill;
            dgvRecordList.BackgroundColor = Color.WhiteSmoke;
            dgvRecordList.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dgvRecordList.TabStop = false;
            dgvRecordList.ShowCellToolTips = false;

            dgvRecordList.RowHeadersVisible = false;

            dgvRecordList.AllowUserToAddRows = false;
            dgvRecordList.AllowUserToDeleteRows = false;
            dgvRecordList.AllowUserToResizeRows = false;
            dgvRecordList.MultiSelect = false;
            dgvRecordList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgvRecordList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvRecordList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            // The Japanese UI font is used only when the configured language is Japanese; the cell
            // styles below still set Arial for the data cells.
            if(BmsConfig.IsLangJa()){
                dgvRecordList.Font = new System.Drawing.Font("Yu Gothic UI", 9.0F);
            }

            // Column 0 is the checkbox column; the handlers test column index 0 and use column 1
            // as the first selectable cell, so the column order matters.
            DataGridViewDisableCheckBoxColumn ch = new DataGridViewDisableCheckBoxColumn();
            ch.Name = BmsConst.Graph;
            ch.HeaderText = "";
            dgvRecordList.Columns.Add(ch);
            dgvRecordList.Columns[BmsConst.Graph].Width = 30;


            // The "d" format shows the stored DateTime as a short date while the cell keeps the
            // DateTime value, so sorting by this column sorts by date.
            dgvRecordList.Columns.Add(BmsConst.DateOfRecord, Resources.DateOfRecord);
            dgvRecordList.Columns[BmsConst.DateOfRecord].DefaultCellStyle.Format = "d";
            dgvRecordList.Columns[BmsConst.DateOfRecord].ReadOnly = true;

            dgvRecordList.Columns.Add(BmsConst.NumberOfCycles, Resources.NumberOfCycle_Header);
            dgvRecordList.Columns[BmsConst.NumberOfCycles].ReadOnly = true;

            dgvRecordList.Columns.Add(BmsConst.LastDischargeCapacity, Resources.LastDischargeCapacity_Header);
            dgvRecordList.Columns[BmsConst.LastDischargeCapacity].ReadOnly = true;
            dgvRecordList.Columns[BmsConst.LastDischargeCapacity].Width = 120;

            dgvRecordList.Columns.Add(BmsConst.LastDischargeDuration, Resources.LastDischargeDuration_Header);
            dgvRecordList.Columns[BmsConst.LastDischargeDuration].ReadOnly = true;
            dgvRecordList.Columns[BmsConst.LastDischargeDuration].Width = 120;

            dgvRecordList.Columns.Add(BmsConst.LastDischargeLoad, Resources.LastDischargeLoad_Header);
            dgvRecordList.Columns[BmsConst.LastDischargeLoad].ReadOnly = true;
            dgvRecordList.Columns[BmsConst.LastDischargeLoad].Width = 120;

            dgvRecordList.Columns.Add(BmsConst.NumberOfOverDischarge, Resources.NumberOfOverDischarge);
            dgvRecordList.Columns[BmsConst.NumberOfOverDischarge].ReadOnly = true;

            dgvRecordList.Columns.Add(BmsConst.NumberOfHighLoads, Resources.NumberOfHighLoads);
            dgvRecordList.Columns[BmsConst.NumberOfHighLoads].ReadOnly = true;

            // Hidden column that carries each row's database Id; every handler reads the Id from
            // here to find the record.
            dgvRecordList.Columns.Add(BmsConst.RecordID, BmsConst.RecordID);
            dgvRecordList.Columns[BmsConst.RecordID].Visible = false;

            cellStyleDefault = new DataGridViewCellStyle();
            cellStyleDefault.Font = new Font("Arial", 9.0F);

            cellStyleMain = new DataGridViewCellStyle();
            cellStyleMain.BackColor = Color.LightPink;
            cellStyleMain.Font = new Font("Arial", 9.0F);

            cellStyleSub = new DataGridViewCellStyle();
            cellStyleSub.BackColor = Color.LightSteelBlue;
            cellStyleSub.Font = new Font("Arial", 9.0F);


            // Assigning the default style last makes plain rows use it; selected rows override it
            // through their own DefaultCellStyle.
            dgvRecordList.DefaultCellStyle = cellStyleDefault;
        }

        /// <summary>
        /// Clears rows and both row references together, since references to removed rows would
        /// otherwise survive, then removes any sort arrows left by the last sort.
        /// </summary>
        private void RecoedListClear()
        {
            dgvRecordList.Rows.Clear();

            recordMainSelectRow = null;
            recordSubSelectRow = null;

            dgvRecordList.Columns[BmsConst.Graph].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.DateOfRecord].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.NumberOfCycles].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.LastDischargeCapacity].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.LastDischargeDuration].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.LastDischargeLoad].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.NumberOfOverDischarge].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.NumberOfHighLoads].HeaderCell.SortGlyphDirection = SortOrder.None;
            dgvRecordList.Columns[BmsConst.RecordID].HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        /// <summary>
        /// Adds one row per record in list order and returns the row index whose Id equals rid, or
        /// -1 if none matches; this index is valid only until the grid is sorted.
        /// </summary>
        private int RecordListUpdate(List<BatteryDetail> list, int rid)
        {
            RecoedListClear();

            int ridIndex = -1;

            foreach (BatteryDetail bd in list)
            {
                int index = dgvRecordList.Rows.Add();
                // The checkbox is offered only when the record's discharge data file exists;
                // otherwise it is hidden, disabled and read-only, so no compared graph can be
                // requested for a record without data.
                DataGridViewDisableCheckBoxCell c = dgvRecordList[BmsConst.Graph, index] as  DataGridViewDisableCheckBoxCell;
                if (c != null)
                {

                    string filename = bd.DischargeDataFileName;
                    filename = Path.Combine(BmsDatabase.discharageGraphDataDirectory, filename);

                    if (File.Exists(filename))
                    {
                        c.Value = false;
                        c.Hide = false;
                        c.Enabled = true;
                        c.ReadOnly = false;
                    }
                    else
                    {
                        c.Value = false;
                        c.Hide = true;
                        c.Enabled = false;
                        c.ReadOnly = true;
                    }
                }
                dgvRecordList[BmsConst.DateOfRecord, index].Value = bd.DateOfRecord;
                dgvRecordList[BmsConst.NumberOfCycles, index].Value = bd.NumberOfCycles;

                // Values are stored in tenths and shown divided by ten, so 456 becomes 45.6; a
                // negative value leaves the cell empty.
                if (bd.LastDischargeCapacity >= 0)
                {
                    dgvRecordList[BmsConst.LastDischargeCapacity, index].Value = bd.LastDischargeCapacity / 10.0;
                }
                if (bd.LastDischargeDuration >= 0)
                {
                    dgvRecordList[BmsConst.LastDischargeDuration, index].Value = bd.LastDischargeDuration / 10.0;
                }
                if (bd.LastDischargeLoad >= 0)
                {
                    dgvRecordList[BmsConst.LastDischargeLoad, index].Value = bd.LastDischargeLoad / 10.0;
                }

                dgvRecordList[BmsConst.NumberOfOverDischarge, index].Value = bd.NumberOfOverDischarge;
                dgvRecordList[BmsConst.NumberOfHighLoads, index].Value = bd.NumberOfHighLoads;
                dgvRecordList[BmsConst.RecordID, index].Value = bd.Id;

                if (rid == bd.Id)
                {
                    ridIndex = index;
                }

                // Add throws if two records share an Id or the dictionary was not cleared first;
                // both callers clear it before calling.
                dicBateryRecord.Add(bd.Id, bd);
            }
            return ridIndex;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal: O'Hara becomes
        /// O''Hara; null passes through and concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// A date exactly equal to midnight, 1 January of year 70 as DateTime builds it, counts as
        /// unset and shows as five dashes; any other date shows in short date form.
        /// </summary>
        private string getDateString(DateTime dateTime)
        {
            string s = "-----";

            if (DateTime.Compare(new DateTime(70, 1, 1, 0, 0, 0), dateTime) != 0)
            {
                s = dateTime.ToShortDateString();
            }

            return s;
        }

        /// <summary>
        /// Fills the title, model, serial and digital view from a stored record; an Id not in
        /// dicBateryRecord returns at once and leaves the previous texts in place.
        /// </summary>
        private void BatteryDataUpdate(int id)
        {

            if (!dicBateryRecord.ContainsKey(id))
            {
                return;
            }
            // One ValnorixTemp is reused: its temp is set from each stored temperature before cStr
            // and fStr format it in Celsius and Fahrenheit.
            ValnorixTemp temps = new ValnorixTemp();


            BatteryDetail b = dicBateryRecord[id];

            lblDetailTitle.Text = b.DateOfRecord.ToShortDateString() ?? "";
            lblModel.Text = b.BatteryModel;
            lblSerial.Text = b.SerialNumber;
            ibDigitalView.UserIdText = b.BatteryUserId;

            ibDigitalView.LotNoText = b.LotNumber;
            ibDigitalView.NumberOfCyclesText = string.Format("{0}", b.NumberOfCycles);
            // Nominal capacity is in tenths of Ah and initial capacity is shown unscaled: 52 and
            // 250 give "5.2Ah / 250Wh".
            ibDigitalView.NominalCapacityText = string.Format("{0:0.0}Ah / {1}Wh", b.NominalCapacity / 10.0, b.InitialCapacity);
            ibDigitalView.FfcDateText = getDateString(b.FfcDate);

            ibDigitalView.Dr1DateText = getDateString(b.Dr1Date);
            ibDigitalView.Dr1LoadText = string.Format("{0}W", b.Dr1Load);
            ibDigitalView.Dr1TimeText = string.Format("{0}min", b.Dr1Duration);
            temps.temp = (byte)b.Dr1Temperature;
            ibDigitalView.Dr1TempText = string.Format("{0}C / {1}F",temps.cStr(),temps.fStr());

            ibDigitalView.Dr2DateText = getDateString(b.Dr2Date);
            ibDigitalView.Dr2LoadText = string.Format("{0}W", b.Dr2Load);
            ibDigitalView.Dr2TimeText = string.Format("{0}min", b.Dr2Duration);
            temps.temp = (byte)b.Dr2Temperature;
            ibDigitalView.Dr2TempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.Dr3DateText = getDateString(b.Dr3Date);
            ibDigitalView.Dr3LoadText = string.Format("{0}W", b.Dr3Load);
            ibDigitalView.Dr3TimeText = string.Format("{0}min", b.Dr3Duration);
            temps.temp = (byte)b.Dr3Temperature;
            ibDigitalView.Dr3TempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.Cr1DateText = getDateString(b.Cr1Date);
            ibDigitalView.Cr1CurrentText = string.Format("{0:0.0}A", b.Cr1Current / 10.0);
            ibDigitalView.Cr1TimeText = string.Format("{0}min", b.Cr1Duration);
            temps.temp = (byte)b.Cr1Temperature;
            ibDigitalView.Cr1TempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.Cr2DateText = getDateString(b.Cr2Date);
            ibDigitalView.Cr2CurrentText = string.Format("{0:0.0}A", b.Cr2Current / 10.0);
            ibDigitalView.Cr2TimeText = string.Format("{0}min", b.Cr2Duration);
            temps.temp = (byte)b.Cr2Temperature;
            ibDigitalView.Cr2TempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.Cr3DateText = getDateString(b.Cr3Date);
            ibDigitalView.Cr3CurrentText = string.Format("{0:0.0}A", b.Cr3Current / 10.0);
            ibDigitalView.Cr3TimeText = string.Format("{0}min", b.Cr3Duration);
            temps.temp = (byte)b.Cr3Temperature;
            ibDigitalView.Cr3TempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.OverDisCountText = string.Format("{0}", b.OverDischargeCount);
            ibDigitalView.OverDisDateText = getDateString(b.OverDischargeDate);
            ibDigitalView.OverDisVolText = string.Format("{0:0.0}V", b.OverDischargeVoltage/10.0);


            ibDigitalView.HiLoadsCountText = string.Format("{0}", b.NumberOfHighLoads);
            ibDigitalView.HiLoadDateText = getDateString(b.HighLoadDate);
            // Power is volts times amps after both are scaled from tenths: 250 and 400 give 25.0 V
            // × 40.0 A = 1000 W; the plain {0} format shows any fraction in full.
            double w = (b.HighLoadVoltage / 10.0) * (b.HighLoadCurrent / 10.0);
            ibDigitalView.HiLoadWattText = string.Format("{0}W", w);
            ibDigitalView.HiLoadVolText = string.Format("{0:0.0}V", b.HighLoadVoltage / 10.0);
            ibDigitalView.HiLoadCurrentText = string.Format("{0:0.0}A", b.HighLoadCurrent / 10.0);
            temps.temp = (byte)b.HighLoadTemperature;
            ibDigitalView.HiLoadTempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.LoTempDateText = getDateString(b.LowTempDate);
            temps.temp = (byte)b.LowTempTemperature;
            ibDigitalView.LoTempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            ibDigitalView.HiTempDateText = getDateString(b.HighTempDate);
            temps.temp = (byte)b.HighTempTemperature;
            ibDigitalView.HiTempText = string.Format("{0}C / {1}F", temps.cStr(), temps.fStr());

            // While an adapter is set, reset stays usable, but recording is switched off because a
            // stored record, not the live battery, is now shown.
            if (adapterInfo != null)
            {
                fbtnReset.Enabled = true;
                fbtnRecord.Enabled = false;
            }

            // Setting the user ID needs a live battery, so it is switched off for stored records;
            // the option fields have no stored values and show dashes.
            contextMenu.Items[BmsConst.BatteryUserIdSetup].Enabled = false;
            if (ibDigitalView.OptionVisible)
            {
                ibDigitalView.VersionText = "----";
                ibDigitalView.Cell1Text = "----";
                ibDigitalView.Cell2Text = "----";
                ibDigitalView.Cell3Text = "----";
                ibDigitalView.Cell4Text = "----";
                ibDigitalView.TempText = "----";
            }
        }

        /// <summary>
        /// Fills the view from the live data of adapterChannel; it does nothing unless
        /// Update(AdapterInfo, ch) has set adapterInfo, and the model and serial arguments only
        /// replace the battery's own strings when they are non-empty.
        /// </summary>
        private void BatteryDataUpdate(string model, string serial)
        {
            if (adapterInfo == null)
            {
                return;
            }

            // Reads the channel's battery data even when the battery is not digital; only the
            // model and serial labels depend on that test.
            ChannelInfo ci = adapterInfo.Channel[adapterChannel];

            ValnorixDigitalInfo di = ci.Battery;

            lblDetailTitle.Text = adapterInfo.ChannelViewID(adapterChannel) ?? "";

            if (ci.BatteryIsDigital())
            {
                if (string.IsNullOrEmpty(model))
                {
                    lblModel.Text = di.BatteryModelStr(BmsConfig.BatteryConfigs, "E-");
                }
                else
                {
                    lblModel.Text = model;
                }

                if (string.IsNullOrEmpty(serial))
                {
                    serial = di.SerialStr();
                }
                // The invalid serial marker is shown as dashes, the same placeholder
                // fbtnRecord_Click turns back into an empty string.
                if (serial == ProductInfo.invalidSerial)
                {
                    serial = "----";
                }
                lblSerial.Text = serial;
            }
            else
            {
                lblModel.Text = "----";
                lblSerial.Text = "----";
            }

            ibDigitalView.UserIdText = di.UsreidStr();

            ibDigitalView.LotNoText = di.LotStr();
            ibDigitalView.NumberOfCyclesText = string.Format("{0}", di.Cyc);
            ibDigitalView.NominalCapacityText = string.Format("{0:0.0}Ah / {1}Wh", di.NominalCap / 10.0, di.InitialCap);
            ibDigitalView.FfcDateText = di.Ffcdate.Str();

            // DisRec and ChgRec are read at indexes 0 to 2, filling the three discharge and three
            // charge rows in order.
            ibDigitalView.Dr1DateText = di.DisRec[0].idate.Str();
            ibDigitalView.Dr1LoadText = string.Format("{0}W", di.DisRec[0].load);
            ibDigitalView.Dr1TimeText = string.Format("{0}min", di.DisRec[0].time);
            ibDigitalView.Dr1TempText = string.Format("{0}C / {1}F", di.DisRec[0].itemp.cStr(), di.DisRec[0].itemp.fStr());

            ibDigitalView.Dr2DateText = di.DisRec[1].idate.Str();
            ibDigitalView.Dr2LoadText = string.Format("{0}W", di.DisRec[1].load);
            ibDigitalView.Dr2TimeText = string.Format("{0}min", di.DisRec[1].time);
            ibDigitalView.Dr2TempText = string.Format("{0}C / {1}F", di.DisRec[1].itemp.cStr(), di.DisRec[1].itemp.fStr());

            ibDigitalView.Dr3DateText = di.DisRec[2].idate.Str();
            ibDigitalView.Dr3LoadText = string.Format("{0}W", di.DisRec[2].load);
            ibDigitalView.Dr3TimeText = string.Format("{0}min", di.DisRec[2].time);
            ibDigitalView.Dr3TempText = string.Format("{0}C / {1}F", di.DisRec[2].itemp.cStr(), di.DisRec[2].itemp.fStr());


            ibDigitalView.Cr1DateText = di.ChgRec[0].idate.Str();
            ibDigitalView.Cr1CurrentText = string.Format("{0:0.0}A", di.ChgRec[0].cur / 10.0);
            ibDigitalView.Cr1TimeText = string.Format("{0}min", di.ChgRec[0].time);
            ibDigitalView.Cr1TempText = string.Format("{0}C / {1}F", di.ChgRec[0].itemp.cStr(), di.ChgRec[0].itemp.fStr());

            ibDigitalView.Cr2DateText = di.ChgRec[1].idate.Str();
            ibDigitalView.Cr2CurrentText = string.Format("{0:0.0}A", di.ChgRec[1].cur / 10.0);
            ibDigitalView.Cr2TimeText = string.Format("{0}min", di.ChgRec[1].time);
            ibDigitalView.Cr2TempText = string.Format("{0}C / {1}F", di.ChgRec[1].itemp.cStr(), di.ChgRec[1].itemp.fStr());

            ibDigitalView.Cr3DateText = di.ChgRec[2].idate.Str();
            ibDigitalView.Cr3CurrentText = string.Format("{0:0.0}A", di.ChgRec[2].cur / 10.0);
            ibDigitalView.Cr3TimeText = string.Format("{0}min", di.ChgRec[2].time);
            ibDigitalView.Cr3TempText = string.Format("{0}C / {1}F", di.ChgRec[2].itemp.cStr(), di.ChgRec[2].itemp.fStr());


            ibDigitalView.OverDisCountText = string.Format("{0}", di.MinVolCnt.count);
            ibDigitalView.OverDisDateText = di.MinVol.idate.Str();
            ibDigitalView.OverDisVolText = string.Format("{0:0.0}V", di.MinVol.vol / 10.0);

            ibDigitalView.HiLoadsCountText = string.Format("{0}", di.HiLoadCnt);
            ibDigitalView.HiLoadDateText = di.HiLoadRec.idate.Str();
            double w = (di.HiLoadRec.vol / 10.0) * (di.HiLoadRec.cur / 10.0);
            ibDigitalView.HiLoadWattText = string.Format("{0}W", w);
            ibDigitalView.HiLoadVolText = string.Format("{0:0.0}V", di.HiLoadRec.vol / 10.0);
            ibDigitalView.HiLoadCurrentText = string.Format("{0:0.0}A", di.HiLoadRec.cur / 10.0);
            ibDigitalView.HiLoadTempText = string.Format("{0}C / {1}F", di.HiLoadRec.itemp.cStr(), di.HiLoadRec.itemp.fStr());

            ibDigitalView.LoTempDateText = di.LoTemp.idate.Str();
            ibDigitalView.LoTempText = string.Format("{0}C / {1}F", di.LoTemp.itemp.cStr(), di.LoTemp.itemp.fStr());

            ibDigitalView.HiTempDateText = di.HiTemp.idate.Str();
            ibDigitalView.HiTempText = string.Format("{0}C / {1}F", di.HiTemp.itemp.cStr(), di.HiTemp.itemp.fStr());

            fbtnReset.Enabled = true;

            // Recording is refused only when the battery is not digital and no live graph matches
            // it; a digital battery or a matching graph allows it.
            if (!adapterInfo.Channel[adapterChannel].BatteryIsDigital() && miniMainGraph == null)
            {
                fbtnRecord.Enabled = false;
            }
            else
            {
                fbtnRecord.Enabled = true;
            }

            // The user ID item is enabled only when the adapter's uIndex is not negative and the
            // battery's ship date field is non-zero.
            if (adapterInfo.uIndex < 0)
            {
                contextMenu.Items[BmsConst.BatteryUserIdSetup].Enabled = false;
            }
            else
            {
                if (di.Shipdate.date == 0)
                {
                    contextMenu.Items[BmsConst.BatteryUserIdSetup].Enabled = false;
                }
                else
                {
                    contextMenu.Items[BmsConst.BatteryUserIdSetup].Enabled = true;
                }
            }
            if (ibDigitalView.OptionVisible)
            {
                ibDigitalView.VersionText = string.Format("{0}.{1}", di.VersionH, di.VersionL);

                // Only the first set of cell voltages, vcells[0], is shown, each in mV.
                if (di.vcells != null)
                {
                    ibDigitalView.Cell1Text = string.Format("{0}mV", di.vcells[0].v1);
                    ibDigitalView.Cell2Text = string.Format("{0}mV", di.vcells[0].v2);
                    ibDigitalView.Cell3Text = string.Format("{0}mV", di.vcells[0].v3);
                    ibDigitalView.Cell4Text = string.Format("{0}mV", di.vcells[0].v4);

                }
                else
                {
                    ibDigitalView.Cell1Text = "----";
                    ibDigitalView.Cell2Text = "----";
                    ibDigitalView.Cell3Text = "----";
                    ibDigitalView.Cell4Text = "----";
                }

                if (di.CellTemp != null)
                {
                    ibDigitalView.TempText = string.Format("{0}C / {1}F", di.CellTemp.cStr(), di.CellTemp.fStr());
                }else
                {
                    // Without a CellTemp, sbTemp_k has 2731 subtracted and is divided by ten for
                    // Celsius, then Fahrenheit is C × 1.8 + 32: 2981 gives 25.0C / 77.0F.
                    double dtemp = (di.sbTemp_k - 2731) / 10;
                    double ftemp = dtemp * 1.8 + 32.0f;
                    ibDigitalView.TempText = string.Format("{0:0.0}C / {1:0.0}F", dtemp,ftemp);
                }
            }
        }

        /// <summary>
        /// Returns the cached graph for a record Id, or reads and caches it from the record's CSV
        /// file; an unknown Id, an empty file name, a missing file, a failed read or any exception
        /// all give null, and a failed read is not cached, so it is tried again next time.
        /// </summary>
        private GraphInfo graphInfo(int id)
        {
            if (dicGaphInfo.ContainsKey(id))
            {
                return dicGaphInfo[id];
            }

            if (!dicBateryRecord.ContainsKey(id))
            {
                return null;
            }

            string filename = dicBateryRecord[id].DischargeDataFileName;
            if (filename == "")
            {
                return null;
            }

            filename = Path.Combine(BmsDatabase.discharageGraphDataDirectory, filename);

            if (!File.Exists(filename))
            {
                return null;
            }

            GraphInfo graph = null;

            try
            {
                graph = new GraphInfo();
                if (!graph.ReadCsvFile(filename))
                {
                    return null;
                }
                graph.dateOfRecord = dicBateryRecord[id].DateOfRecord.ToShortDateString();
                // A file with zero initial capacity takes the record's InitialCapacity, which
                // miniGraphUpdate uses as the reference when no compared graph is ticked.
                if (graph.initialCap == 0)
                {
                    graph.initialCap = dicBateryRecord[id].InitialCapacity;
                }
                graph.ModelName = dicBateryRecord[id].BatteryModel;
                graph.SerialString = dicBateryRecord[id].SerialNumber;

                dicGaphInfo.Add(id, graph);

            }catch
            {
                graph = null;
            }

            return graph;
        }

        /// <summary>
        /// Redraws the mini graph from miniMainGraph and miniSubGraph and fills the capacity
        /// labels; it runs on load, on resize and after every change to either graph.
        /// </summary>
        private void miniGraphUpdate()
        {
            if (disGraph == null)
            {
                disGraph = new DischargeGraph(pboxGraph);

                disGraph.PenSize = 3;
            }

            disGraph.DrawGraph(miniMainGraph, miniSubGraph);

            lblGraphRatio.Text = "---%";
            lblMainGraphCap.Text = "---";
            lblGraphPer.Text = "/";
            lblSubGraphCap.Text = "---";

            // The reference capacity is the ticked record's capacity in tenths, or, with none
            // ticked, the main graph's initialCap labelled as nominal capacity; with no graph at
            // all it stays 0 and the ratio stays "---%".
            double subCap = 0;
            if (miniSubGraph != null)
            {
                subCap = miniSubGraph.capacity/10.0;
                lblSubGraphCap.Text = string.Format("{0:0.0}Wh", subCap);
            }else if(miniMainGraph != null)
            {
                subCap = miniMainGraph.initialCap;
                lblSubGraphCap.Text = Resources.NominalCapacity;
            }

            double mainCap = 0;
            if(miniMainGraph != null)
            {
                mainCap = miniMainGraph.capacity/10.0;
                lblMainGraphCap.Text = string.Format("{0:0.0}Wh", mainCap);
            }

            // Ratio is main over reference as a percentage rounded half away from zero and capped
            // at 100: 45.6 Wh over 50.0 Wh is 91.2, shown as "91%"; 52.0 over 50.0 shows "100%".
            if(subCap > 0){
                double ratio = (mainCap * 100.0) / subCap;
                ratio = Math.Round(ratio, 0, MidpointRounding.AwayFromZero);
                if (ratio > 100)
                {
                    lblGraphRatio.Text = "100%";
                }
                else
                {
                    lblGraphRatio.Text = string.Format("{0}%",ratio);
                }
            }

            // The labels are chained left to right, ratio, main capacity, "/", reference, since
            // their widths change with their texts.
            lblMainGraphCap.Left = lblGraphRatio.Left + lblGraphRatio.Width;
            lblGraphPer.Left = lblMainGraphCap.Left + lblMainGraphCap.Width;
            lblSubGraphCap.Left = lblGraphPer.Left + lblGraphPer.Width;
        }

        /// <summary>
        /// An Id of 0 or less leaves that slot's graph as it is, so callers pass 0 for the slot
        /// they do not change; a positive Id whose data cannot be read sets the slot to null.
        /// </summary>
        private void miniGraphUpdate(int mainId, int subId)
        {
            if (mainId > 0)
            {
                miniMainGraph = graphInfo(mainId);
            }

            if(subId > 0){
                miniSubGraph = graphInfo(subId);
            }

            miniGraphUpdate();
        }

        /// <summary>
        /// Resets the view to an empty state and restores saved column widths; it needs fmain set,
        /// and it must run before any Update, since those read contextMenu items.
        /// </summary>
        public void InitializeView()
        {
            InitializeContextMenu();

            fbtnRecordList.Text = Resources.DatabaseRecord;
            fbtnRecordList.Enabled = false;

            fbtnReset.Visible = false;
            fbtnRecord.Visible = false;

            InitializeDetailView();

            // The option fields are only switched off here; this class never sets OptionVisible
            // back to true.
            if (!fmain.OptionKey)
            {
                ibDigitalView.OptionVisible = false;
            }

            lblGraph.Text = "";

            RecoedListClear();

            recordListBatteryModel = "";
            recordListBatterySerial = "";

            dgvRecordList.Columns[BmsConst.Graph].Width = BmsConfig.BatteryDetail.columnWidth.Graph;
            dgvRecordList.Columns[BmsConst.DateOfRecord].Width = BmsConfig.BatteryDetail.columnWidth.Date;
            dgvRecordList.Columns[BmsConst.NumberOfCycles].Width = BmsConfig.BatteryDetail.columnWidth.Cycles;
            dgvRecordList.Columns[BmsConst.LastDischargeCapacity].Width = BmsConfig.BatteryDetail.columnWidth.DischargeCap;
            dgvRecordList.Columns[BmsConst.LastDischargeDuration].Width = BmsConfig.BatteryDetail.columnWidth.DischargeDuration;
            dgvRecordList.Columns[BmsConst.LastDischargeLoad].Width = BmsConfig.BatteryDetail.columnWidth.DischargeLoad;
            dgvRecordList.Columns[BmsConst.NumberOfOverDischarge].Width = BmsConfig.BatteryDetail.columnWidth.OverDischarge;
            dgvRecordList.Columns[BmsConst.NumberOfHighLoads].Width = BmsConfig.BatteryDetail.columnWidth.HighLoad;

            miniMainGraph = null;
            miniSubGraph = null;

            miniGraphUpdate();
        }

        /// <summary>
        /// Saves splitter positions and column widths to BmsConfig; the load handler and
        /// InitializeView read them back.
        /// </summary>
        public void ClosingView()
        {

            BmsConfig.BatteryDetail.splitDitance.H = splitContainerH.SplitterDistance;
            BmsConfig.BatteryDetail.splitDitance.V = splitContainerV.SplitterDistance;

            BmsConfig.BatteryDetail.columnWidth.Graph = dgvRecordList.Columns[BmsConst.Graph].Width;
            BmsConfig.BatteryDetail.columnWidth.Date = dgvRecordList.Columns[BmsConst.DateOfRecord].Width;
            BmsConfig.BatteryDetail.columnWidth.Cycles = dgvRecordList.Columns[BmsConst.NumberOfCycles].Width;
            BmsConfig.BatteryDetail.columnWidth.DischargeCap = dgvRecordList.Columns[BmsConst.LastDischargeCapacity].Width;
            BmsConfig.BatteryDetail.columnWidth.DischargeDuration = dgvRecordList.Columns[BmsConst.LastDischargeDuration].Width;
            BmsConfig.BatteryDetail.columnWidth.DischargeLoad = dgvRecordList.Columns[BmsConst.LastDischargeLoad].Width;
            BmsConfig.BatteryDetail.columnWidth.OverDischarge = dgvRecordList.Columns[BmsConst.NumberOfOverDischarge].Width;
            BmsConfig.BatteryDetail.columnWidth.HighLoad = dgvRecordList.Columns[BmsConst.NumberOfHighLoads].Width;

        }

        public frmMain MainForm
        {
            set { fmain = value; }
        }

        /// <summary>
        /// Called after database changes: "*" for either value always clears the view, otherwise it
        /// is cleared only when the change concerns the battery now shown.
        /// </summary>
        public void DataBaseUpdate(string model, string serial)
        {
            if (model == "*" || serial == "*")
            {
                InitializeView();
                return;
            }

            if (lblModel.Text == model && lblSerial.Text == serial)
            {
                InitializeView();
            }
        }

        /// <summary>
        /// Shows stored records for one model and serial, newest first, selecting the record with
        /// Id rid when present; it drops the adapter, so callers that want live mode set
        /// adapterInfo again afterwards.
        /// </summary>
        public void Update(string model, string serial, int rid)
        {
            fbtnReset.Visible = true;
            fbtnRecord.Visible = false;

            dicBateryRecord.Clear();
            dicGaphInfo.Clear();

            miniMainGraph = null;
            miniSubGraph = null;

            adapterInfo = null;

            // The database query takes the filter as SQL text; SqlText doubles quotes in both
            // values before they are joined in.
            List<BatteryDetail> list = BmsDatabase.GetBatteryDetailRecords("BatteryModel='" + SqlText(model) + "' AND SerialNumber='" + SqlText(serial) + "' ORDER BY DateOfRecord DESC");

            int curindex = RecordListUpdate(list, rid);
            // The requested record's row, kept across the sort below, which moves the rows.
            DataGridViewRow currow = (curindex >= 0) ? dgvRecordList.Rows[curindex] : null;

            if (dgvRecordList.Rows.Count > 0)
            {
                dgvRecordList.Sort(dgvRecordList.Columns["DateOfRecord"], System.ComponentModel.ListSortDirection.Descending);
            }

            // The grid is now sorted newest first; the requested record is selected wherever it
            // now stands.
            if (currow != null)
            {
                dgvRecordList.CurrentCell = dgvRecordList[1, currow.Index];
            }

            // These are the values replayed by the reset button when no adapter is set.
            defaultBatteryModel = model;
            defaultBatterySerial = serial;
            defaultRecordID = rid;
            defaultRecordListCount = dgvRecordList.Rows.Count;

            recordListBatteryModel = model;
            recordListBatterySerial = serial;

            // The invalid serial marker is shown as empty on the button, while
            // recordListBatterySerial keeps the marker.
            if(serial == ProductInfo.invalidSerial){
                serial = "";
            }

            fbtnRecordList.Enabled = true;
            fbtnRecordList.Text = Resources.DatabaseRecord + "      " + model + "   " + serial;
        }

        /// <summary>
        /// Shows a live channel: the battery's own model and serial, empty for a non-digital
        /// battery, pick the stored records, then adapterInfo is set; the order matters, since the
        /// inner Update sets adapterInfo to null.
        /// </summary>
        public void Update(AdapterInfo ai, int ch)
        {
            string model="";
            string serial="";

            ChannelInfo ci = ai.Channel[ch];

            if (ci.BatteryIsDigital())
            {
                ValnorixDigitalInfo di = ci.Battery;
                model = di.BatteryModelStr(BmsConfig.BatteryConfigs,"E-");
                serial = di.SerialStr();
            }

            Update(model, serial, 0);

            adapterInfo = ai;
            adapterChannel = ch;

            // The channel's live graph becomes the main graph only when CompareBatteryAndGraph
            // reports 0; otherwise no main graph is drawn.
            if (ai.Channel[ch].CompareBatteryAndGraph(null) == 0)
            {
                miniMainGraph = ai.Channel[ch].Graph;
            }
            else
            {
                miniMainGraph = null;
            }

            fbtnReset.Visible = true;
            fbtnRecord.Visible = true;

            BatteryDataUpdate(model, serial);
            miniGraphUpdate();
        }

        /// <summary>
        /// Splitter positions are restored on load, and any failure, for example a stored distance
        /// the control refuses, is logged rather than thrown.
        /// </summary>
        private void BatteryDetailView_Load(object sender, EventArgs e)
        {
            try
            {
                miniGraphUpdate();
                splitContainerH.SplitterDistance = BmsConfig.BatteryDetail.splitDitance.H;
                splitContainerV.SplitterDistance = BmsConfig.BatteryDetail.splitDitance.V;

            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }
        }

        private void fbtnMenu_Click(object sender, EventArgs e)
        {
            // The menu opens at the mouse, below and to the left.
            contextMenu.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
        }

        /// <summary>
        /// Runs only in live mode; it asks the main form for a new user ID, writes it to the
        /// battery asynchronously, and on success reloads the channel; a cancelled dialog or a
        /// failed write returns without changes.
        /// </summary>
        private async void menuUserID_Click(object sender, EventArgs e)
        {
            if (adapterInfo == null)
            {
                return;
            }

            try
            {


                string model = lblModel.Text;
                string serial = lblSerial.Text;
                string tag = ibDigitalView.UserIdText;
                var tagret = fmain.OpenBatteryUserIdSetting(model, serial, tag);

                if (tagret == null)
                {
                    return;
                }

                if (!await fmain.BatteryUserIdSetting(adapterInfo, adapterChannel, tagret))
                {
                    return;
                }

                Update(adapterInfo, adapterChannel);

            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }
        }

        /// <summary>
        /// Deletes the main selected record after confirmation, removes its graph data through the
        /// Id DeleteRecord returns, removes its row and tells the main form which views to refresh.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            if (recordMainSelectRow == null)
            {
                return;
            }

            try
            {
                string date = ((DateTime)recordMainSelectRow.Cells[BmsConst.DateOfRecord].Value).ToShortDateString();
                int rid = (int)recordMainSelectRow.Cells[BmsConst.RecordID].Value;

                string message = Resources.DeleteFromDatabase + Environment.NewLine + Resources.DateOfRecord + " " + date;

                DialogResult result = MessageBox.Show(message, "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                // Making the row's date cell current fires the current cell handler, which may
                // restyle the rows and reload this record before it is deleted.
                dgvRecordList.CurrentCell = recordMainSelectRow.Cells[BmsConst.DateOfRecord];

                BmsDatabase.removeGraphData(BmsDatabase.DeleteRecord(string.Format("Id='{0}'", rid)));

                DataGridViewRow deletedRow = recordMainSelectRow;

                // The row's style is restored before removal: blue if it is also the ticked row,
                // else default; the main graph is cleared because its record is gone.
                if (recordMainSelectRow != null)
                {
                    if (recordSubSelectRow != null && (int)recordSubSelectRow.Cells[BmsConst.RecordID].Value == (int)recordMainSelectRow.Cells[BmsConst.RecordID].Value)
                    {
                        recordMainSelectRow.DefaultCellStyle = cellStyleSub;
                    }
                    else
                    {
                        recordMainSelectRow.DefaultCellStyle = cellStyleDefault;
                    }

                    recordMainSelectRow = null;

                }
                miniMainGraph = null;
                miniGraphUpdate();

                if (deletedRow != null)
                {
                    dgvRecordList.Rows.Remove(deletedRow);
                }
                //バッテリモデル一致のデータベースレコードがないかチェック
                if (dgvRecordList.RowCount < 1)
                {
                    fmain.BmsDatabaseUpdateForAll(lblModel.Text, lblSerial.Text);
                }
                else
                {
                    fmain.BmsDatabaseUpdateForDbview(lblModel.Text, lblSerial.Text);
                }

            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }
        }

        /// <summary>
        /// Replays the last load: the live channel when an adapter is set, otherwise the stored
        /// model, serial and record Id.
        /// </summary>
        private void fbtnReset_Click(object sender, EventArgs e)
        {
            try
            {
                if (adapterInfo != null)
                {
                    Update(adapterInfo, adapterChannel);
                }
                else
                {
                    Update(defaultBatteryModel, defaultBatterySerial, defaultRecordID);
                }

            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }

        }

        /// <summary>
        /// Live mode only: saves the channel's battery and graph as a new database record through
        /// the main form, then reloads the records for the model and serial the dialog returns.
        /// </summary>
        private void fbtnRecord_Click(object sender, EventArgs e)
        {
            if (adapterInfo == null)
            {
                return;
            }

            try
            {


                string model = lblModel.Text;

                // Dashes are placeholders, not values, so they are turned into empty strings
                // before the gaps are filled.
                if (model == "----")
                {
                    model = "";
                }

                string serial = lblSerial.Text;

                if (serial == "----")
                {
                    serial = "";
                }

                string tag = ibDigitalView.UserIdText;

                // Gaps are filled from the grid's battery: with both blank, its model and serial
                // are taken when the grid has rows; with only the serial blank, its serial is
                // taken when the models match.
                if (model == "" && serial == "")
                {
                    if (dgvRecordList.Rows.Count > 0)
                    {
                        model = recordListBatteryModel;
                        serial = recordListBatterySerial;
                    }

                }
                else if (model != "" && serial == "")
                {
                    if (dgvRecordList.Rows.Count > 0)
                    {
                        if (model == recordListBatteryModel)
                        {
                            serial = recordListBatterySerial;
                        }
                    }
                }
                else
                {
                    // With a serial present, the grid's serial replaces it only when the last
                    // Update found no records, rows have appeared since and the models match.
                    if (defaultRecordListCount == 0 && dgvRecordList.Rows.Count > 0)
                    {
                        if (model == recordListBatteryModel)
                        {
                            serial = recordListBatterySerial;
                        }
                    }
                }

                if (fmain.OpenRecordBatteryDetail(ref model, ref serial, tag, adapterInfo, adapterChannel, miniMainGraph))
                {
                    // After the save, the reload starts with no requested record, and the newest
                    // row is selected so the new record shows.
                    Update(model, serial, 0);

                    if (dgvRecordList.RowCount > 0)
                    {
                        dgvRecordList.CurrentCell = dgvRecordList[1, 0];
                    }
                    fmain.BmsDatabaseUpdateForDbview(model, serial);
                }
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }
        }


        /// <summary>
        /// Makes the row of the new current cell the main row: restores the old main row's style,
        /// colours the new one pink, then fills the details and the main graph; the checkbox column
        /// and a missing cell are ignored.
        /// </summary>
        private void dgvRecordList_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvRecordList.CurrentCellAddress.X <= 0)
            {
                return;
            }

            if (dgvRecordList.CurrentCellAddress.Y < 0)
            {
                return;
            }

            if (recordMainSelectRow != null)
            {
                // The old main row goes back to blue if it is also the ticked row, found by
                // matching Ids, else to the default style.
                if (recordSubSelectRow != null && (int)recordSubSelectRow.Cells[BmsConst.RecordID].Value == (int)recordMainSelectRow.Cells[BmsConst.RecordID].Value)
                {
                    recordMainSelectRow.DefaultCellStyle = cellStyleSub;
                }
                else
                {
                    recordMainSelectRow.DefaultCellStyle = cellStyleDefault;
                }
            }
            recordMainSelectRow = dgvRecordList.Rows[dgvRecordList.CurrentCellAddress.Y];
            recordMainSelectRow.DefaultCellStyle = cellStyleMain;

            int id = (int)recordMainSelectRow.Cells[BmsConst.RecordID].Value;

            BatteryDataUpdate(id);
            miniGraphUpdate(id, 0);

            // Deleting is allowed only while no row is ticked.
            if (recordSubSelectRow == null)
            {
                contextMenu.Items[BmsConst.DeleteBatteryRecord].Enabled = true;
            }
            else
            {
                contextMenu.Items[BmsConst.DeleteBatteryRecord].Enabled = false;
            }
        }

        /// <summary>
        /// Commits checkbox edits at once so CellValueChanged runs on the click; other columns are
        /// read-only and are not committed here.
        /// </summary>
        private void dgvRecordList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvRecordList.CurrentCellAddress.X == 0 && dgvRecordList.IsCurrentCellDirty)
            {
                dgvRecordList.CommitEdit(DataGridViewDataErrorContexts.Commit);
                return;
            }
        }
        /// <summary>
        /// Keeps at most one ticked row, whose record is drawn as the compared graph; a tick
        /// replaces the previous one and an untick clears the compared graph.
        /// </summary>
        private void dgvRecordList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(e.ColumnIndex !=0 )
            {
                return;     
            }

            if ((bool)dgvRecordList[0, e.RowIndex].Value == true)
            {
                // Unticking the previous row raises this handler again for that row, whose untick
                // branch restyles it and clears the compared graph before the new row is taken.
                if (recordSubSelectRow != null && recordSubSelectRow != dgvRecordList.Rows[e.RowIndex])
                {
                    recordSubSelectRow.Cells[BmsConst.Graph].Value = false;
                }

                recordSubSelectRow = dgvRecordList.Rows[e.RowIndex];

                // A ticked row that is also the main row keeps the pink main style.
                if (recordSubSelectRow == recordMainSelectRow)
                {
                    recordSubSelectRow.DefaultCellStyle = cellStyleMain;
                }
                else
                {
                    recordSubSelectRow.DefaultCellStyle = cellStyleSub;
                }

                int id = (int)recordSubSelectRow.Cells[BmsConst.RecordID].Value;
                miniGraphUpdate(0, id);
            }
            else
            {
                // The unticked row goes back to pink if it is the main row, matched by Id, else to
                // the default style.
                if (recordSubSelectRow != null)
                {
                    if (recordMainSelectRow != null && (int)recordMainSelectRow.Cells[BmsConst.RecordID].Value == (int)recordSubSelectRow.Cells[BmsConst.RecordID].Value)
                    {
                        recordSubSelectRow.DefaultCellStyle = cellStyleMain;
                    }
                    else
                    {
                        recordSubSelectRow.DefaultCellStyle = cellStyleDefault;
                    }
                }

                recordSubSelectRow = null;
                miniSubGraph = null;

                miniGraphUpdate(0, 0);
            }
            // The delete item is enabled only with a main row and no ticked row.
            if (recordSubSelectRow != null)
            {
                contextMenu.Items[BmsConst.DeleteBatteryRecord].Enabled = false;
            }
            else
            {
                if (recordMainSelectRow != null)
                {
                    contextMenu.Items[BmsConst.DeleteBatteryRecord].Enabled = true;

                }
                else
                {
                    contextMenu.Items[BmsConst.DeleteBatteryRecord].Enabled = false;
                }

            }
        }

        /// <summary>
        /// The graph is redrawn on every resize of its panel so it fits the new size.
        /// </summary>
        private void pnlGraph_Resize(object sender, EventArgs e)
        {
            try
            {
                miniGraphUpdate();
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }
        }

        /// <summary>
        /// Opens the full graph view with the same main and compared graphs and the adapter, which
        /// is null for stored records; nothing happens without a main graph.
        /// </summary>
        private void pboxGraph_DoubleClick(object sender, EventArgs e)
        {
            if (miniMainGraph == null)
            {
                return;
            }

            try
            {
                fmain.OpenDischargeGraphView(miniMainGraph, miniSubGraph, adapterInfo, adapterChannel);
            }
            catch (Exception x)
            {
                TraceLog.Error(nameof(BatteryDetailView), x);
            }

        }

        /// <summary>
        /// Lets the user pick another battery and loads its stored records into the grid, leaving
        /// the title and digital view as they are.
        /// </summary>
        private void fbtnRecordList_Click(object sender, EventArgs e)
        {
            // Dashes and the invalid serial marker are turned into empty strings before the dialog
            // is shown.
            string model = recordListBatteryModel;
            if (model == "----")
            {
                model = "";
            }

            string serial = recordListBatterySerial;
            if (serial == "----")
            {
                serial = "";
            }

            if (serial == ProductInfo.invalidSerial)
            {
                serial = "";
            }

            try
            {
                if (!fmain.OpenSelectBattery(ref model, ref serial))
                {
                    return;
                }

                // Both caches are cleared before the refill, since RecordListUpdate adds Ids to
                // dicBateryRecord and cached graphs belong to the old records.
                dicBateryRecord.Clear();
                dicGaphInfo.Clear();

                miniSubGraph = null;

                List<BatteryDetail> list = BmsDatabase.GetBatteryDetailRecords("BatteryModel='" + SqlText(model) + "' AND SerialNumber='" + SqlText(serial) + "' ORDER BY DateOfRecord DESC");

                int curindex = RecordListUpdate(list, 0);

                if (dgvRecordList.Rows.Count > 0)
                {
                    dgvRecordList.Sort(dgvRecordList.Columns[BmsConst.DateOfRecord], System.ComponentModel.ListSortDirection.Descending);
                }

                if (curindex >= 0)
                {
                    dgvRecordList.CurrentCell = dgvRecordList[1, 0];
                }

                // These values are what fbtnRecord_Click uses to fill a blank model or serial.
                recordListBatteryModel = model;
                recordListBatterySerial = serial;

                // Unlike Update, here the invalid serial marker is shown on the button as dashes.
                if(serial == ProductInfo.invalidSerial){
                    serial = "----";
                }

                fbtnRecordList.Text = Resources.DatabaseRecord + "      " + model + "   " + serial;

            }catch(Exception x){

                TraceLog.Error(nameof(BatteryDetailView),x);

            }
        }
    }
}
