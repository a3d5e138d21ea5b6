/*
 * Runs a dialog with three editable combo boxes (battery model, serial number and user ID), each
 * filled from distinct values in BmsDatabase. The constructor picks one of four modes (new,
 * select, edit or record) and attaches the matching handler to btnOK. Opening a drop-down
 * re-queries its list, filtered by the text in the other two boxes. Choosing an item fills each
 * other box whose query returns exactly one value. enableComboBoxSelectEvent is cleared around
 * programmatic changes so they do not re-enter the selection handlers. On success a handler sets
 * Model, Serial and IsOK for the caller and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace BMS
{
    public class frmRecordBattery : Form
    {
        /// <summary>
        /// Guard flag. While it is false, the three SelectedIndexChanged handlers return at once,
        /// so text and item changes made by code do not cascade into further queries.
        /// </summary>
        private bool enableComboBoxSelectEvent;

        /// <summary>
        /// adapterInfo, adapterChannel and graphInfo are set only by the record-mode constructor.
        /// In the other modes they are null or 0.
        /// </summary>
        private AdapterInfo adapterInfo;
        private int adapterChannel;
        private GraphInfo graphInfo;
        /// <summary>
        /// User ID passed to the record-mode constructor. InitializeUserID appends it to a
        /// single-entry list so it stays selectable.
        /// </summary>
        private string battery_userid;
        /// <summary>
        /// Key and user ID of the record being edited, set only by the three-argument constructor
        /// and empty otherwise. The edit handler compares the boxes against them to build its
        /// UPDATE and uses the old key to find the row.
        /// </summary>
        private string last_db_model;
        private string last_db_serial;
        private string last_db_userid;

        /// <summary>
        /// Results for the caller. IsOK is true only when an OK handler finished its work.
        /// </summary>
        public string Model;
        public string Serial;
        public bool IsOK;

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; null becomes
        /// "". Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Refills the model list, filtered by the serial and user ID texts. The filter is an empty
        /// string when both boxes are empty.
        /// </summary>
        private void InitializeBatteryModels(string model)
        {
            string filter = "";
            if (coboxSerialNumber.Text != "")
            {
                filter = "SerialNumber='" + SqlText(coboxSerialNumber.Text) + "'";
            }
            if (coboxUserID.Text != "")
            {
                if (filter == "")
                {
                    filter = "BatteryUserId='" + SqlText(coboxUserID.Text) + "'";
                }
                else
                {
                    filter += "AND BatteryUserId='" + SqlText(coboxUserID.Text) + "'";
                }
            }
            List<string> modelList = BmsDatabase.GetDistinctBatteryModel(filter);
            // Clearing the items and setting Text can raise SelectedIndexChanged, so the guard is
            // dropped first.
            enableComboBoxSelectEvent = false;

            coboxModel.Items.Clear();
            coboxModel.Items.AddRange(modelList.ToArray());
            // Reapplies the passed text after the refill so the box still shows the caller's
            // value.
            coboxModel.Text = model;

            enableComboBoxSelectEvent = true;
        }

        /// <summary>
        /// Same pattern as InitializeBatteryModels, filtered by model and user ID instead.
        /// </summary>
        private void InitializeSerialNos(string serial)
        {
            string filter = "";
            if (coboxModel.Text != "")
            {
                filter = "BatteryModel='" + SqlText(coboxModel.Text) + "'";
            }
            if (coboxUserID.Text != "")
            {
                if (filter == "")
                {
                    filter = "BatteryUserId='" + SqlText(coboxUserID.Text) + "'";
                }
                else
                {
                    filter += "AND BatteryUserId='" + SqlText(coboxUserID.Text) + "'";
                }
            }
            List<string> serialList = BmsDatabase.GetDistinctSerialNos(filter);
            enableComboBoxSelectEvent = false;

            coboxSerialNumber.Items.Clear();
            coboxSerialNumber.Items.AddRange(serialList.ToArray());
            coboxSerialNumber.Text = serial;

            enableComboBoxSelectEvent = true;
        }

        /// <summary>
        /// Refills the user ID list, filtered by the model and serial texts.
        /// </summary>
        private void InitializeUserID(string userid)
        {
            string filter = "";
            if (coboxModel.Text != "")
            {
                filter = "BatteryModel='" + SqlText(coboxModel.Text) + "'";
            }
            if (coboxSerialNumber.Text != "")
            {
                if (filter == "")
                {
                    filter = "SerialNumber='" + SqlText(coboxSerialNumber.Text) + "'";
                }
                else
                {
                    filter += " AND SerialNumber='" + SqlText(coboxSerialNumber.Text) + "'";
                }
            }
            List<string> idlist = BmsDatabase.GetDistinctUserIds(filter);
            // Only when exactly one ID is stored: the passed userid and battery_userid are
            // appended if non-empty and different, and the box shows the stored ID. Example:
            // stored ["U1"], userid "U2", battery_userid "" gives items ["U1","U2"] and text "U1".
            // With zero or several stored IDs the list is left as is and the box shows the passed
            // userid.
            if( idlist.Count==1)
            {
                if (userid != "" && idlist[0] != userid)
                {
                    idlist.Add(userid);
                }
                if(battery_userid != "" && idlist[0] != battery_userid )
                {
                    idlist.Add(battery_userid);
                }
                userid = idlist[0];
            }
            enableComboBoxSelectEvent = false;

            coboxUserID.Items.Clear();
            coboxUserID.Items.AddRange(idlist.ToArray());
            coboxUserID.Text = userid;

            enableComboBoxSelectEvent = true;
        }

        /// <summary>
        /// Writes graphInfo to a CSV in BmsDatabase.discharageGraphDataDirectory. The name is the
        /// serial plus the current date and time down to four fraction-of-second digits. Returns
        /// only the file name, not the full path, or "" when there is no graph.
        /// </summary>
        private string saveDischargeGraphData(string model, string serial )
        {
            string fPath = "";

            if (graphInfo == null)
            {
                return "";
            }
            try
            {
                DateTime dt = DateTime.Now;
                string fileName = serial + "_" + dt.ToString("yyyyMMdd_HHmmssffff") + ".csv";
                fPath = Path.Combine(BmsDatabase.discharageGraphDataDirectory, fileName);

                graphInfo.WriteCsvFile(fPath);
                return fileName;
            }
            catch (Exception ex)
            {
                // Removes a partly written file before rethrowing. The caller's catch then logs
                // the error and nothing is recorded.
                if (File.Exists(fPath))
                {
                    File.Delete(fPath);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Parses the text from Ffcdate.Str() and returns the whole days from the fixed reference
        /// date in the code up to that date, ignoring time of day. Returns -1 when parsing fails.
        /// Example: a date ten days after the reference gives 10.
        /// </summary>
        private int GetDaysSinceFirstFullCharge(ValnorixDigitalInfo bi)
        {
            int days = -1;
            DateTime ffcdt;
            if (DateTime.TryParse(bi.Ffcdate.Str(), out ffcdt))
            {
                DateTime dt2000 = new DateTime(2000, 1, 1);
                // A parsed date on or before the reference date also leaves the result at -1.
                if (ffcdt.CompareTo(dt2000) > 0)
                {
                    days = (int)(ffcdt.Date - dt2000.Date).TotalDays;
                }
            }
            return days;
        }

        /// <summary>
        /// A value of -1 and an empty file name mean no discharge graph was measured. With no
        /// adapter, or no battery on the channel, a default ValnorixDigitalInfo supplies every field.
        /// </summary>
        private void RecordBatteryDetail(int dgCap = -1, int dgTime = -1, int dgLoad = -1, string DischargeDataFileName = "")
        {
            ValnorixDigitalInfo bi =null;
            if (this.adapterInfo != null)
            {
                // Uses the battery on the chosen adapter channel. The default below covers both no
                // adapter and a channel with no battery.
                bi = adapterInfo.Channel[adapterChannel].Battery;
            }
            if (bi == null)
            {
                bi = new ValnorixDigitalInfo();
            }

            // DaysSinceLastFullCharge and HighLoadLoad are fixed at 0. NumberOfOverDischarge and
            // OverDischargeCount both take MinVolCnt.count. ChgRec and DisRec are read at indexes
            // 0..2, so each must hold at least three entries.
            BatteryDetail bd = new BatteryDetail
            {
                DateOfRecord = DateTime.Now,
                BatteryModel = coboxModel.Text,
                SerialNumber = coboxSerialNumber.Text,
                BatteryUserId = coboxUserID.Text,
                LotNumber = bi.LotStr(),
                NumberOfCycles = bi.Cyc,
                LastDischargeCapacity = dgCap,
                LastDischargeDuration = dgTime,
                LastDischargeLoad = dgLoad,
                DaysSinceFirstFullCharge = GetDaysSinceFirstFullCharge(bi),
                DaysSinceLastFullCharge = 0,
                NumberOfOverDischarge = bi.MinVolCnt.count,
                NumberOfHighLoads = bi.HiLoadCnt,
                LengthOfInactivity = bi.LengthOfInactivity(),
                NominalCapacity = bi.NominalCap,
                InitialCapacity = bi.InitialCap,
                FfcDate = bi.Ffcdate.SystemDateTime(),

                Cr1Date = bi.ChgRec[0].idate.SystemDateTime(),
                Cr1Current = bi.ChgRec[0].cur,
                Cr1Duration = bi.ChgRec[0].time,
                Cr1Temperature = bi.ChgRec[0].itemp.temp,

                Cr2Date = bi.ChgRec[1].idate.SystemDateTime(),
                Cr2Current = bi.ChgRec[1].cur,
                Cr2Duration = bi.ChgRec[1].time,
                Cr2Temperature = bi.ChgRec[1].itemp.temp,

                Cr3Date = bi.ChgRec[2].idate.SystemDateTime(),
                Cr3Current = bi.ChgRec[2].cur,
                Cr3Duration = bi.ChgRec[2].time,
                Cr3Temperature = bi.ChgRec[2].itemp.temp,

                Dr1Date = bi.DisRec[0].idate.SystemDateTime(),
                Dr1Load = bi.DisRec[0].load,
                Dr1Duration = bi.DisRec[0].time,
                Dr1Temperature = bi.DisRec[0].itemp.temp,

                Dr2Date = bi.DisRec[1].idate.SystemDateTime(),
                Dr2Load = bi.DisRec[1].load,
                Dr2Duration = bi.DisRec[1].time,
                Dr2Temperature = bi.DisRec[1].itemp.temp,

                Dr3Date = bi.DisRec[2].idate.SystemDateTime(),
                Dr3Load = bi.DisRec[2].load,
                Dr3Duration = bi.DisRec[2].time,
                Dr3Temperature = bi.DisRec[2].itemp.temp,

                HighLoadDate = bi.HiLoadRec.idate.SystemDateTime(),
                HighLoadLoad = 0,
                HighLoadVoltage = bi.HiLoadRec.vol,
                HighLoadCurrent = bi.HiLoadRec.cur,
                HighLoadTemperature = bi.HiLoadRec.itemp.temp,

                LowTempTemperature = bi.LoTemp.itemp.temp,
                LowTempDate = bi.LoTemp.idate.SystemDateTime(),
                HighTempTemperature = bi.HiTemp.itemp.temp,
                HighTempDate = bi.HiTemp.idate.SystemDateTime(),
                OverDischargeCount = bi.MinVolCnt.count,
                OverDischargeDate = bi.MinVol.idate.SystemDateTime(),
                OverDischargeVoltage = bi.MinVol.vol,
                DischargeDataFileName= DischargeDataFileName,
            };

            // A negative inactivity length is replaced with DaysSinceFirstFullCharge, which can
            // itself be -1.
            if( bd.LengthOfInactivity <0)
            {
                bd.LengthOfInactivity = bd.DaysSinceFirstFullCharge;
            }

            // A return of zero or less is logged and thrown. Every caller catches it, so the
            // dialog stays open with IsOK unchanged.
            long ret = BmsDatabase.InsertBatteryDetailRecord(bd);
            if (ret <= 0)
            {
                TraceLog.Error("frmRecordBattery", string.Format("BmsDatabase InsertBatteryDetail Fail.({0})", ret));
                throw new Exception("Failed to record battery detail.");
            }
        }

        /// <summary>
        /// OK is enabled only when both model and serial are non-empty and the serial is not
        /// ProductInfo.invalidSerial; the user ID is not required. The serial box's handler repeats
        /// this check because either box can change.
        /// </summary>
        private void coboxModel_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(coboxModel.Text) || String.IsNullOrEmpty(coboxSerialNumber.Text))
            {
                btnOK.Enabled = false;
                return;
            }
            if (coboxSerialNumber.Text == ProductInfo.invalidSerial)
            {
                btnOK.Enabled = false;
                return;
            }
            btnOK.Enabled = true;
        }

        /// <summary>
        /// Re-queries when the list opens, so the choices reflect the other two boxes as they are
        /// at that moment.
        /// </summary>
        private void coboxModel_DropDown(object sender, EventArgs e)
        {
            InitializeBatteryModels(coboxModel.Text);
        }

        private void coboxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( enableComboBoxSelectEvent == false)
            {
                return;
            }

            if(coboxModel.Text == "")
            {
                return;
            }

            // Looks up the serials and user IDs for the chosen model and fills each box only when
            // exactly one value exists. With the guard down, those Text writes cannot trigger the
            // other boxes' handlers. Query errors are only logged, and finally restores the guard
            // even after a throw.
            string filter = "BatteryModel='" + SqlText(coboxModel.Text) + "'";
            enableComboBoxSelectEvent = false;

            try
            {
                List<string> serialList;
                serialList = BmsDatabase.GetDistinctSerialNos(filter);
                if (serialList.Count == 1)
                {
                    coboxSerialNumber.Text = serialList[0];
                }
                List<string> idlist;
                idlist = BmsDatabase.GetDistinctUserIds(filter);
                if (idlist.Count == 1)
                {
                    coboxUserID.Text = idlist[0];
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmRecordBattery", ex);
            }
            finally
            {
                enableComboBoxSelectEvent = true;
            }
        }

        private void coboxModel_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void coboxSerialNumber_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(coboxModel.Text) || String.IsNullOrEmpty(coboxSerialNumber.Text))
            {
                btnOK.Enabled = false;
                return;
            }
            if (coboxSerialNumber.Text == ProductInfo.invalidSerial)
            {
                btnOK.Enabled = false;
                return;
            }
            btnOK.Enabled = true;
        }

        private void coboxSerialNumber_DropDown(object sender, EventArgs e)
        {
            InitializeSerialNos(coboxSerialNumber.Text);
        }

        private void coboxSerialNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableComboBoxSelectEvent == false)
            {
                return;
            }
            if (coboxSerialNumber.Text == "")
            {
                return;
            }
            // Mirror of the model handler, keyed on the serial: fills model and user ID when each
            // is unique.
            string filter = "SerialNumber='" + SqlText(coboxSerialNumber.Text) + "'";
            enableComboBoxSelectEvent = false;

            try
            {
                List<string> modelList;
                modelList = BmsDatabase.GetDistinctBatteryModel(filter);
                if (modelList.Count == 1)
                {
                    coboxModel.Text = modelList[0];
                }
                List<string> idlist;
                idlist = BmsDatabase.GetDistinctUserIds(filter);
                if (idlist.Count == 1)
                {
                    coboxUserID.Text = idlist[0];
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmRecordBattery", ex);
            }
            finally
            {
                enableComboBoxSelectEvent = true;
            }
        }

        private void coboxSerialNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void coboxUserID_TextChanged(object sender, EventArgs e)
        {
        }

        private void coboxUserID_DropDown(object sender, EventArgs e)
        {
            InitializeUserID(coboxUserID.Text);
        }


        private void coboxUserID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableComboBoxSelectEvent == false)
            {
                return;
            }

            if (coboxUserID.Text == "")
            {
                return;
            }

            // Mirror of the model handler, keyed on the user ID: fills model and serial when each
            // is unique.
            string filter = "BatteryUserId='" + SqlText(coboxUserID.Text) + "'";
            enableComboBoxSelectEvent = false;

            try
            {
                List<string> modelList;
                modelList = BmsDatabase.GetDistinctBatteryModel(filter);
                if (modelList.Count == 1)
                {
                    coboxModel.Text = modelList[0];
                }
                List<string> serialList;
                serialList = BmsDatabase.GetDistinctSerialNos(filter);
                if (serialList.Count == 1)
                {
                    coboxSerialNumber.Text = serialList[0];
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmRecordBattery", ex);
            }
            finally
            {
                enableComboBoxSelectEvent = true;
            }
        }

        private void coboxUserID_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The guard stops the clear from reaching the selection handler. TextChanged is not
        /// guarded, so clearing model or serial still disables OK.
        /// </summary>
        private void btnModelClear_Click(object sender, EventArgs e)
        {
            enableComboBoxSelectEvent = false;
            coboxModel.Text = "";
            enableComboBoxSelectEvent = true;
        }

        private void btnSerialNumberClear_Click(object sender, EventArgs e)
        {
            enableComboBoxSelectEvent = false;
            coboxSerialNumber.Text = "";
            enableComboBoxSelectEvent = true;
        }

        private void btnUseridClear_Click(object sender, EventArgs e)
        {
            enableComboBoxSelectEvent = false;
            coboxUserID.Text = "";
            enableComboBoxSelectEvent = true;
        }

        //
        // New Battery
        //
        private void btnOK_NewBattery_Click(object sender, EventArgs e)
        {
            // Refuses if any detail row already exists for this model and serial. Otherwise it
            // inserts one built from a default ValnorixDigitalInfo with -1 discharge values, since
            // this mode has no adapter. Errors are logged and the dialog stays open.
            string bModel = coboxModel.Text;
            string bSerial = coboxSerialNumber.Text;
            string filter = "BatteryModel='" + SqlText(bModel) + "' AND SerialNumber='" + SqlText(bSerial) + "'";

            try
            {
                List<BatteryDetail> bdList = BmsDatabase.GetBatteryDetailRecords(filter);
                if (bdList.Count > 0)
                {
                    MessageBox.Show("Battery " + bModel + " / " + bSerial + Environment.NewLine + BMS.Properties.Resources.MessageAlreadyExists, "New Battery", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.RecordBatteryDetail();
                this.Model = bModel;
                this.Serial = bSerial;
                this.IsOK = true;
                this.Close();
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmRecordBattery", ex);
            }
        }

        private void btnOK_SelectBattery_Click(object sender, EventArgs e)
        {
            // Select mode does not check the database and simply returns the two texts.
            this.Model = coboxModel.Text;
            this.Serial = coboxSerialNumber.Text;
            this.IsOK = true;
            this.Close();
        }

        //
        // Edit Battery
        //
        private void btnOK_EditBattery_Click(object sender, EventArgs e)
        {
            String bModel = coboxModel.Text;
            String bSerial = coboxSerialNumber.Text;
            String bUserId = coboxUserID.Text;

            // The duplicate check runs only when model or serial differs from the loaded key. The
            // user may still continue after the warning.
            try {
                // (model / serial) is a primary key.
                string filter;
                if (bModel != last_db_model || bSerial != last_db_serial)
                {
                    filter = "BatteryModel='" + SqlText(bModel) + "' AND SerialNumber='" + SqlText(bSerial) + "'";
                    List<BatteryDetail> tmpList = BmsDatabase.GetBatteryDetailRecords(filter);
                    if (tmpList.Count > 0)
                    {
                        var ret = MessageBox.Show("Battery " + bModel + " / " + bSerial + Environment.NewLine + BMS.Properties.Resources.MessageAlreadyExists + Environment.NewLine + BMS.Properties.Resources.MessageContinueEdit, "Edit", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (ret != DialogResult.OK)
                        {
                            // Cancel
                            return;
                        }
                    }
                }

                // Builds a SET list of only the changed columns. Example: model unchanged, serial
                // "A" changed to "B", user ID unchanged gives SerialNumber='B'.
                string setValue="";
                if (bModel != last_db_model)
                {
                    setValue = "BatteryModel='" + SqlText(bModel) + "'";
                }
                if (bSerial != last_db_serial)
                {
                    if (setValue == "")
                    {
                        setValue += "SerialNumber='" + SqlText(bSerial) + "'";
                    }
                    else
                    {
                        setValue += ", SerialNumber='" + SqlText(bSerial) + "'";
                    }
                }
                if(bUserId != last_db_userid)
                {
                    if (setValue == "")
                    {
                        setValue = "BatteryUserId='" + SqlText(bUserId) + "'";
                    }
                    else
                    {
                        setValue += ", BatteryUserId='" + SqlText(bUserId) + "'";
                    }
                }
                // No column changed, so the dialog closes with IsOK false and no database call.
                if (setValue == "")
                {
                    // no change all
                    IsOK = false;
                    Close();
                    return;
                }
                // Selects the row by the old key from last_db_model and last_db_serial, so it is
                // still found when the key itself is being changed.
                filter = "BatteryModel='" + SqlText(last_db_model) + "' AND SerialNumber='" + SqlText(last_db_serial) + "'";
                BmsDatabase.UpdateRecord(setValue, filter);
                this.Model = bModel;
                this.Serial = bSerial;
                this.IsOK = true;
                this.Close();
                return;
            }
            catch (Exception ex) {
                TraceLog.Error("frmRecordBattery", ex);
                return;
            }
        }

        //
        // Record
        //
        private void btnOK_RecordDetail_Click(object sender, EventArgs e)
        {
            // The -1 values stand for no discharge measurement unless a graph is present.
            String DischargeDataFileName = "";
            int dgCap = -1;
            int dgTime = -1;
            int dgLoad = -1;

            String bModel = coboxModel.Text;
            String bSerial = coboxSerialNumber.Text;
            string filter = "BatteryModel='" + SqlText(bModel) + "' AND SerialNumber='" + SqlText(bSerial) + "'";

            try {
                // No stored user ID means this key has no history, and the user must confirm
                // first. When several IDs exist, or the single one differs from the box,
                // BatteryUserId is overwritten on every row with this key.
                List<string> idList = BmsDatabase.GetDistinctUserIds(filter);
                if(idList.Count == 0)
                {
                    // new battery
                    var ret = MessageBox.Show("Battery " + bModel + " / " + bSerial + Environment.NewLine + BMS.Properties.Resources.MessageNewBattery + Environment.NewLine + BMS.Properties.Resources.MessageContinueRecord, "Record", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (ret != DialogResult.OK)
                    {
                        // Cancel
                        return;
                    }
                }
                else if( idList.Count != 1 || idList[0] != coboxUserID.Text )
                {
                    // userid was changed.
                    BmsDatabase.UpdateRecord("BatteryUserId='" + SqlText(coboxUserID.Text) + "'", filter);
                }

                // save discharge data
                if(this.graphInfo != null)
                {
                    // The graph file is saved before the insert so its name goes into the detail
                    // row. If the CSV write throws, no detail row is inserted.
                    DischargeDataFileName = saveDischargeGraphData(bModel, bSerial);

                    dgCap = graphInfo.CapacityToInt();
                    dgTime = graphInfo.TimeToInt();
                    dgLoad = graphInfo.LoadToInt();
                }

                RecordBatteryDetail(dgCap, dgTime, dgLoad, DischargeDataFileName);
                this.Model = bModel;
                this.Serial = bSerial;
                this.IsOK = true;
                this.Close();
            }
            catch (System.Exception ex) {
                TraceLog.Error("frmRecordBattery", ex);
                return;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel path: the caller sees IsOK false.
            IsOK = false;
            this.Close();
        }

        public frmRecordBattery()
        {
            InitializeComponent();
            btnOK.Click += new EventHandler(btnOK_NewBattery_Click);
            btnOK.Enabled = false;
            this.Text = "New Battery";
            // An empty ContextMenu replaces the combo box's default right-click menu. Record mode
            // also does this for coboxUserID.
            coboxModel.ContextMenu = new ContextMenu();
            coboxSerialNumber.ContextMenu = new ContextMenu();
            adapterInfo = null;
            adapterChannel = 0;
            graphInfo = null;
            battery_userid = "";
            last_db_model = "";
            last_db_serial = "";
            last_db_userid = "";
            // Order matters: each Initialize filters by the other boxes' current text. Here all
            // start empty, so every list is unfiltered.
            InitializeBatteryModels("");
            InitializeSerialNos("");
            InitializeUserID("");
        }

        /// <summary>
        /// Select mode: model and serial are preset, and with an empty user ID box the lists are
        /// filtered only by what is already shown.
        /// </summary>
        public frmRecordBattery(string model, string serial)
        {
            InitializeComponent();
            btnOK.Click += new EventHandler(btnOK_SelectBattery_Click);
            btnOK.Enabled = false;
            this.Text = "Select Battery";
            coboxModel.ContextMenu = new ContextMenu();
            coboxSerialNumber.ContextMenu = new ContextMenu();
            adapterInfo = null;
            adapterChannel = 0;
            graphInfo = null;
            battery_userid = "";
            last_db_model = "";
            last_db_serial = "";
            last_db_userid = "";
            InitializeBatteryModels(model);
            InitializeSerialNos(serial);
            InitializeUserID("");
        }

        public frmRecordBattery(string model,string serial, string userid)
        {
            InitializeComponent();
            btnOK.Click += new EventHandler(btnOK_EditBattery_Click);
            btnOK.Enabled = false;
            this.Text = "Edit Battery :"+model+ " / " + serial;
            coboxModel.ContextMenu = new ContextMenu();
            coboxSerialNumber.ContextMenu = new ContextMenu();
            adapterInfo = null;
            adapterChannel = 0;
            graphInfo = null;
            battery_userid = "";
            // Remembers the original key and user ID for the edit handler. In the calls below, the
            // models are queried while the other boxes are still empty, the serials are then
            // filtered by model, and the user IDs by model and serial.
            last_db_model = model;
            last_db_serial = serial;
            last_db_userid = userid;
            InitializeBatteryModels(model);
            InitializeSerialNos(serial);
            InitializeUserID(userid);
        }

        /// <summary>
        /// Record mode: keeps the adapter, channel and graph for RecordBatteryDetail and remembers
        /// userid as battery_userid, so InitializeUserID can offer it next to the stored ID.
        /// </summary>
        public frmRecordBattery(string model, string serial, string userid, AdapterInfo ai,int ch ,GraphInfo gi)
        {
            InitializeComponent();
            btnOK.Click += new EventHandler(btnOK_RecordDetail_Click);
            btnOK.Enabled = false;
            this.Text = "Record";
            coboxModel.ContextMenu = new ContextMenu();
            coboxSerialNumber.ContextMenu = new ContextMenu();
            coboxUserID.ContextMenu = new ContextMenu();
            adapterInfo = ai;
            adapterChannel = ch;
            graphInfo = gi;
            battery_userid = userid;
            last_db_model = "";
            last_db_serial = "";
            last_db_userid = "";
            InitializeBatteryModels(model);
            InitializeSerialNos(serial);
            InitializeUserID(userid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRecordBattery));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.coboxModel = new System.Windows.Forms.ComboBox();
            this.coboxSerialNumber = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.coboxUserID = new System.Windows.Forms.ComboBox();
            this.btnModelClear = new System.Windows.Forms.Button();
            this.btnSerialNumberClear = new System.Windows.Forms.Button();
            this.btnUseridClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // coboxModel
            // 
            resources.ApplyResources(this.coboxModel, "coboxModel");
            this.coboxModel.FormattingEnabled = true;
            this.coboxModel.Name = "coboxModel";
            this.coboxModel.DropDown += new System.EventHandler(this.coboxModel_DropDown);
            this.coboxModel.SelectedIndexChanged += new System.EventHandler(this.coboxModel_SelectedIndexChanged);
            this.coboxModel.SelectionChangeCommitted += new System.EventHandler(this.coboxModel_SelectionChangeCommitted);
            this.coboxModel.TextChanged += new System.EventHandler(this.coboxModel_TextChanged);
            // 
            // coboxSerialNumber
            // 
            resources.ApplyResources(this.coboxSerialNumber, "coboxSerialNumber");
            this.coboxSerialNumber.FormattingEnabled = true;
            this.coboxSerialNumber.Name = "coboxSerialNumber";
            this.coboxSerialNumber.DropDown += new System.EventHandler(this.coboxSerialNumber_DropDown);
            this.coboxSerialNumber.SelectedIndexChanged += new System.EventHandler(this.coboxSerialNumber_SelectedIndexChanged);
            this.coboxSerialNumber.SelectionChangeCommitted += new System.EventHandler(this.coboxSerialNumber_SelectionChangeCommitted);
            this.coboxSerialNumber.TextChanged += new System.EventHandler(this.coboxSerialNumber_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // coboxUserID
            // 
            resources.ApplyResources(this.coboxUserID, "coboxUserID");
            this.coboxUserID.FormattingEnabled = true;
            this.coboxUserID.Name = "coboxUserID";
            this.coboxUserID.DropDown += new System.EventHandler(this.coboxUserID_DropDown);
            this.coboxUserID.SelectedIndexChanged += new System.EventHandler(this.coboxUserID_SelectedIndexChanged);
            this.coboxUserID.SelectionChangeCommitted += new System.EventHandler(this.coboxUserID_SelectionChangeCommitted);
            this.coboxUserID.TextChanged += new System.EventHandler(this.coboxUserID_TextChanged);
            // 
            // btnModelClear
            // 
            resources.ApplyResources(this.btnModelClear, "btnModelClear");
            this.btnModelClear.Name = "btnModelClear";
            this.btnModelClear.UseVisualStyleBackColor = true;
            this.btnModelClear.Click += new System.EventHandler(this.btnModelClear_Click);
            // 
            // btnSerialNumberClear
            // 
            resources.ApplyResources(this.btnSerialNumberClear, "btnSerialNumberClear");
            this.btnSerialNumberClear.Name = "btnSerialNumberClear";
            this.btnSerialNumberClear.UseVisualStyleBackColor = true;
            this.btnSerialNumberClear.Click += new System.EventHandler(this.btnSerialNumberClear_Click);
            // 
            // btnUseridClear
            // 
            resources.ApplyResources(this.btnUseridClear, "btnUseridClear");
            this.btnUseridClear.Name = "btnUseridClear";
            this.btnUseridClear.UseVisualStyleBackColor = true;
            this.btnUseridClear.Click += new System.EventHandler(this.btnUseridClear_Click);
            // 
            // frmRecordBattery
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnUseridClear);
            this.Controls.Add(this.btnSerialNumberClear);
            this.Controls.Add(this.btnModelClear);
            this.Controls.Add(this.coboxUserID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.coboxSerialNumber);
            this.Controls.Add(this.coboxModel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecordBattery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "1234567890";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox coboxModel;
        private System.Windows.Forms.ComboBox coboxSerialNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox coboxUserID;
        private System.Windows.Forms.Button btnModelClear;
        private System.Windows.Forms.Button btnSerialNumberClear;
        private System.Windows.Forms.Button btnUseridClear;
    }
}
