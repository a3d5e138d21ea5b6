namespace BMS.BmsView
{
    partial class IBDigitalView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(IBDigitalView));
            this.pnlBatteryDataOpt = new global::System.Windows.Forms.Panel();
            this.lblTemp = new global::System.Windows.Forms.Label();
            this.lblCell4 = new global::System.Windows.Forms.Label();
            this.lblCell3 = new global::System.Windows.Forms.Label();
            this.lblCell2 = new global::System.Windows.Forms.Label();
            this.lblCell1 = new global::System.Windows.Forms.Label();
            this.lblTempTitle = new global::System.Windows.Forms.Label();
            this.lblCell4Title = new global::System.Windows.Forms.Label();
            this.lblCell3Title = new global::System.Windows.Forms.Label();
            this.lblCell2Title = new global::System.Windows.Forms.Label();
            this.lblCell1Title = new global::System.Windows.Forms.Label();
            this.lblVersion = new global::System.Windows.Forms.Label();
            this.lblVersionTitle = new global::System.Windows.Forms.Label();
            this.label24 = new global::System.Windows.Forms.Label();
            this.label23 = new global::System.Windows.Forms.Label();
            this.label22 = new global::System.Windows.Forms.Label();
            this.label21 = new global::System.Windows.Forms.Label();
            this.label20 = new global::System.Windows.Forms.Label();
            this.label19 = new global::System.Windows.Forms.Label();
            this.label18 = new global::System.Windows.Forms.Label();
            this.lblNumberOfCycles = new global::System.Windows.Forms.Label();
            this.lblNumberOfCyclesTitel = new global::System.Windows.Forms.Label();
            this.label16 = new global::System.Windows.Forms.Label();
            this.lblUserId = new global::System.Windows.Forms.Label();
            this.lblLotNo = new global::System.Windows.Forms.Label();
            this.lblNominalCapacity = new global::System.Windows.Forms.Label();
            this.lblFfcDate = new global::System.Windows.Forms.Label();
            this.lblDr1Temp = new global::System.Windows.Forms.Label();
            this.lblDr1Time = new global::System.Windows.Forms.Label();
            this.lblDr1Load = new global::System.Windows.Forms.Label();
            this.lblDr1Date = new global::System.Windows.Forms.Label();
            this.lblDr2Temp = new global::System.Windows.Forms.Label();
            this.lblDr2Time = new global::System.Windows.Forms.Label();
            this.lblDr2Load = new global::System.Windows.Forms.Label();
            this.lblDr2Date = new global::System.Windows.Forms.Label();
            this.lblDr3Temp = new global::System.Windows.Forms.Label();
            this.lblDr3Time = new global::System.Windows.Forms.Label();
            this.lblDr3Load = new global::System.Windows.Forms.Label();
            this.lblDr3Date = new global::System.Windows.Forms.Label();
            this.lblCr1Temp = new global::System.Windows.Forms.Label();
            this.lblCr1Time = new global::System.Windows.Forms.Label();
            this.lblCr1Current = new global::System.Windows.Forms.Label();
            this.lblCr1Date = new global::System.Windows.Forms.Label();
            this.lblCr2Temp = new global::System.Windows.Forms.Label();
            this.lblCr2Time = new global::System.Windows.Forms.Label();
            this.lblCr2Current = new global::System.Windows.Forms.Label();
            this.lblCr2Date = new global::System.Windows.Forms.Label();
            this.lblCr3Temp = new global::System.Windows.Forms.Label();
            this.lblCr3Time = new global::System.Windows.Forms.Label();
            this.lblCr3Current = new global::System.Windows.Forms.Label();
            this.lblCr3Date = new global::System.Windows.Forms.Label();
            this.lblHiTemp = new global::System.Windows.Forms.Label();
            this.lblLoTemp = new global::System.Windows.Forms.Label();
            this.lblHiTempDate = new global::System.Windows.Forms.Label();
            this.lblLoTempDate = new global::System.Windows.Forms.Label();
            this.lblHiLoadsCount = new global::System.Windows.Forms.Label();
            this.lblOverDisVol = new global::System.Windows.Forms.Label();
            this.lblOverDisDate = new global::System.Windows.Forms.Label();
            this.lblOverDisCount = new global::System.Windows.Forms.Label();
            this.lblHiLoadTemp = new global::System.Windows.Forms.Label();
            this.lblHiLoadCurrent = new global::System.Windows.Forms.Label();
            this.lblHiLoadVol = new global::System.Windows.Forms.Label();
            this.lblHiLoadWatt = new global::System.Windows.Forms.Label();
            this.lblHiLoadDate = new global::System.Windows.Forms.Label();
            this.label0 = new global::System.Windows.Forms.Label();
            this.label17 = new global::System.Windows.Forms.Label();
            this.lblHiTempTitle = new global::System.Windows.Forms.Label();
            this.label15 = new global::System.Windows.Forms.Label();
            this.lblLoTempTitle = new global::System.Windows.Forms.Label();
            this.label14 = new global::System.Windows.Forms.Label();
            this.lblHiLoadTitle = new global::System.Windows.Forms.Label();
            this.label13 = new global::System.Windows.Forms.Label();
            this.lblHighLoadsTtle = new global::System.Windows.Forms.Label();
            this.label12 = new global::System.Windows.Forms.Label();
            this.lblOverDisTitle = new global::System.Windows.Forms.Label();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label10 = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.lblChargeRecTitle = new global::System.Windows.Forms.Label();
            this.label8 = new global::System.Windows.Forms.Label();
            this.label7 = new global::System.Windows.Forms.Label();
            this.label6 = new global::System.Windows.Forms.Label();
            this.lblDischargeRecTitle = new global::System.Windows.Forms.Label();
            this.label5 = new global::System.Windows.Forms.Label();
            this.lblFfcDateTitle = new global::System.Windows.Forms.Label();
            this.label4 = new global::System.Windows.Forms.Label();
            this.lblNominalCapacityTitle = new global::System.Windows.Forms.Label();
            this.label3 = new global::System.Windows.Forms.Label();
            this.lblLotNoTitle = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.lblUserIdTitle = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.pnlBatteryDataBasic = new global::System.Windows.Forms.Panel();
            this.pnlBatteryDataOpt.SuspendLayout();
            this.pnlBatteryDataBasic.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.pnlBatteryDataOpt, "pnlBatteryDataOpt");
            this.pnlBatteryDataOpt.Controls.Add(this.lblTemp);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell4);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell3);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell2);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell1);
            this.pnlBatteryDataOpt.Controls.Add(this.lblTempTitle);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell4Title);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell3Title);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell2Title);
            this.pnlBatteryDataOpt.Controls.Add(this.lblCell1Title);
            this.pnlBatteryDataOpt.Controls.Add(this.lblVersion);
            this.pnlBatteryDataOpt.Controls.Add(this.lblVersionTitle);
            this.pnlBatteryDataOpt.Controls.Add(this.label24);
            this.pnlBatteryDataOpt.Controls.Add(this.label23);
            this.pnlBatteryDataOpt.Controls.Add(this.label22);
            this.pnlBatteryDataOpt.Controls.Add(this.label21);
            this.pnlBatteryDataOpt.Controls.Add(this.label20);
            this.pnlBatteryDataOpt.Controls.Add(this.label19);
            this.pnlBatteryDataOpt.Controls.Add(this.label18);
            this.pnlBatteryDataOpt.Name = "pnlBatteryDataOpt";
            // 
            // lblTemp
            // 
            resources.ApplyResources(this.lblTemp, "lblTemp");
            this.lblTemp.Name = "lblTemp";
            // 
            // lblCell4
            // 
            resources.ApplyResources(this.lblCell4, "lblCell4");
            this.lblCell4.Name = "lblCell4";
            // 
            // lblCell3
            // 
            resources.ApplyResources(this.lblCell3, "lblCell3");
            this.lblCell3.Name = "lblCell3";
            // 
            // lblCell2
            // 
            resources.ApplyResources(this.lblCell2, "lblCell2");
            this.lblCell2.Name = "lblCell2";
            // 
            // lblCell1
            // 
            resources.ApplyResources(this.lblCell1, "lblCell1");
            this.lblCell1.Name = "lblCell1";
            // 
            // lblTempTitle
            // 
            resources.ApplyResources(this.lblTempTitle, "lblTempTitle");
            this.lblTempTitle.Name = "lblTempTitle";
            // 
            // lblCell4Title
            // 
            resources.ApplyResources(this.lblCell4Title, "lblCell4Title");
            this.lblCell4Title.Name = "lblCell4Title";
            // 
            // lblCell3Title
            // 
            resources.ApplyResources(this.lblCell3Title, "lblCell3Title");
            this.lblCell3Title.Name = "lblCell3Title";
            // 
            // lblCell2Title
            // 
            resources.ApplyResources(this.lblCell2Title, "lblCell2Title");
            this.lblCell2Title.Name = "lblCell2Title";
            // 
            // lblCell1Title
            // 
            resources.ApplyResources(this.lblCell1Title, "lblCell1Title");
            this.lblCell1Title.Name = "lblCell1Title";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblVersionTitle
            // 
            resources.ApplyResources(this.lblVersionTitle, "lblVersionTitle");
            this.lblVersionTitle.Name = "lblVersionTitle";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label23.Name = "label23";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label18.Name = "label18";
            // 
            // lblNumberOfCycles
            // 
            resources.ApplyResources(this.lblNumberOfCycles, "lblNumberOfCycles");
            this.lblNumberOfCycles.Name = "lblNumberOfCycles";
            // 
            // lblNumberOfCyclesTitel
            // 
            resources.ApplyResources(this.lblNumberOfCyclesTitel, "lblNumberOfCyclesTitel");
            this.lblNumberOfCyclesTitel.Name = "lblNumberOfCyclesTitel";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label16.Name = "label16";
            // 
            // lblUserId
            // 
            resources.ApplyResources(this.lblUserId, "lblUserId");
            this.lblUserId.Name = "lblUserId";
            // 
            // lblLotNo
            // 
            resources.ApplyResources(this.lblLotNo, "lblLotNo");
            this.lblLotNo.Name = "lblLotNo";
            // 
            // lblNominalCapacity
            // 
            resources.ApplyResources(this.lblNominalCapacity, "lblNominalCapacity");
            this.lblNominalCapacity.Name = "lblNominalCapacity";
            // 
            // lblFfcDate
            // 
            resources.ApplyResources(this.lblFfcDate, "lblFfcDate");
            this.lblFfcDate.Name = "lblFfcDate";
            // 
            // lblDr1Temp
            // 
            resources.ApplyResources(this.lblDr1Temp, "lblDr1Temp");
            this.lblDr1Temp.Name = "lblDr1Temp";
            // 
            // lblDr1Time
            // 
            resources.ApplyResources(this.lblDr1Time, "lblDr1Time");
            this.lblDr1Time.Name = "lblDr1Time";
            // 
            // lblDr1Load
            // 
            resources.ApplyResources(this.lblDr1Load, "lblDr1Load");
            this.lblDr1Load.Name = "lblDr1Load";
            // 
            // lblDr1Date
            // 
            resources.ApplyResources(this.lblDr1Date, "lblDr1Date");
            this.lblDr1Date.Name = "lblDr1Date";
            // 
            // lblDr2Temp
            // 
            resources.ApplyResources(this.lblDr2Temp, "lblDr2Temp");
            this.lblDr2Temp.Name = "lblDr2Temp";
            // 
            // lblDr2Time
            // 
            resources.ApplyResources(this.lblDr2Time, "lblDr2Time");
            this.lblDr2Time.Name = "lblDr2Time";
            // 
            // lblDr2Load
            // 
            resources.ApplyResources(this.lblDr2Load, "lblDr2Load");
            this.lblDr2Load.Name = "lblDr2Load";
            // 
            // lblDr2Date
            // 
            resources.ApplyResources(this.lblDr2Date, "lblDr2Date");
            this.lblDr2Date.Name = "lblDr2Date";
            // 
            // lblDr3Temp
            // 
            resources.ApplyResources(this.lblDr3Temp, "lblDr3Temp");
            this.lblDr3Temp.Name = "lblDr3Temp";
            // 
            // lblDr3Time
            // 
            resources.ApplyResources(this.lblDr3Time, "lblDr3Time");
            this.lblDr3Time.Name = "lblDr3Time";
            // 
            // lblDr3Load
            // 
            resources.ApplyResources(this.lblDr3Load, "lblDr3Load");
            this.lblDr3Load.Name = "lblDr3Load";
            // 
            // lblDr3Date
            // 
            resources.ApplyResources(this.lblDr3Date, "lblDr3Date");
            this.lblDr3Date.Name = "lblDr3Date";
            // 
            // lblCr1Temp
            // 
            resources.ApplyResources(this.lblCr1Temp, "lblCr1Temp");
            this.lblCr1Temp.Name = "lblCr1Temp";
            // 
            // lblCr1Time
            // 
            resources.ApplyResources(this.lblCr1Time, "lblCr1Time");
            this.lblCr1Time.Name = "lblCr1Time";
            // 
            // lblCr1Current
            // 
            resources.ApplyResources(this.lblCr1Current, "lblCr1Current");
            this.lblCr1Current.Name = "lblCr1Current";
            // 
            // lblCr1Date
            // 
            resources.ApplyResources(this.lblCr1Date, "lblCr1Date");
            this.lblCr1Date.Name = "lblCr1Date";
            // 
            // lblCr2Temp
            // 
            resources.ApplyResources(this.lblCr2Temp, "lblCr2Temp");
            this.lblCr2Temp.Name = "lblCr2Temp";
            // 
            // lblCr2Time
            // 
            resources.ApplyResources(this.lblCr2Time, "lblCr2Time");
            this.lblCr2Time.Name = "lblCr2Time";
            // 
            // lblCr2Current
            // 
            resources.ApplyResources(this.lblCr2Current, "lblCr2Current");
            this.lblCr2Current.Name = "lblCr2Current";
            // 
            // lblCr2Date
            // 
            resources.ApplyResources(this.lblCr2Date, "lblCr2Date");
            this.lblCr2Date.Name = "lblCr2Date";
            // 
            // lblCr3Temp
            // 
            resources.ApplyResources(this.lblCr3Temp, "lblCr3Temp");
            this.lblCr3Temp.Name = "lblCr3Temp";
            // 
            // lblCr3Time
            // 
            resources.ApplyResources(this.lblCr3Time, "lblCr3Time");
            this.lblCr3Time.Name = "lblCr3Time";
            // 
            // lblCr3Current
            // 
            resources.ApplyResources(this.lblCr3Current, "lblCr3Current");
            this.lblCr3Current.Name = "lblCr3Current";
            // 
            // lblCr3Date
            // 
            resources.ApplyResources(this.lblCr3Date, "lblCr3Date");
            this.lblCr3Date.Name = "lblCr3Date";
            // 
            // lblHiTemp
            // 
            resources.ApplyResources(this.lblHiTemp, "lblHiTemp");
            this.lblHiTemp.Name = "lblHiTemp";
            // 
            // lblLoTemp
            // 
            resources.ApplyResources(this.lblLoTemp, "lblLoTemp");
            this.lblLoTemp.Name = "lblLoTemp";
            // 
            // lblHiTempDate
            // 
            resources.ApplyResources(this.lblHiTempDate, "lblHiTempDate");
            this.lblHiTempDate.Name = "lblHiTempDate";
            // 
            // lblLoTempDate
            // 
            resources.ApplyResources(this.lblLoTempDate, "lblLoTempDate");
            this.lblLoTempDate.Name = "lblLoTempDate";
            // 
            // lblHiLoadsCount
            // 
            resources.ApplyResources(this.lblHiLoadsCount, "lblHiLoadsCount");
            this.lblHiLoadsCount.Name = "lblHiLoadsCount";
            // 
            // lblOverDisVol
            // 
            resources.ApplyResources(this.lblOverDisVol, "lblOverDisVol");
            this.lblOverDisVol.Name = "lblOverDisVol";
            // 
            // lblOverDisDate
            // 
            resources.ApplyResources(this.lblOverDisDate, "lblOverDisDate");
            this.lblOverDisDate.Name = "lblOverDisDate";
            // 
            // lblOverDisCount
            // 
            resources.ApplyResources(this.lblOverDisCount, "lblOverDisCount");
            this.lblOverDisCount.Name = "lblOverDisCount";
            // 
            // lblHiLoadTemp
            // 
            resources.ApplyResources(this.lblHiLoadTemp, "lblHiLoadTemp");
            this.lblHiLoadTemp.Name = "lblHiLoadTemp";
            // 
            // lblHiLoadCurrent
            // 
            resources.ApplyResources(this.lblHiLoadCurrent, "lblHiLoadCurrent");
            this.lblHiLoadCurrent.Name = "lblHiLoadCurrent";
            // 
            // lblHiLoadVol
            // 
            resources.ApplyResources(this.lblHiLoadVol, "lblHiLoadVol");
            this.lblHiLoadVol.Name = "lblHiLoadVol";
            // 
            // lblHiLoadWatt
            // 
            resources.ApplyResources(this.lblHiLoadWatt, "lblHiLoadWatt");
            this.lblHiLoadWatt.Name = "lblHiLoadWatt";
            // 
            // lblHiLoadDate
            // 
            resources.ApplyResources(this.lblHiLoadDate, "lblHiLoadDate");
            this.lblHiLoadDate.Name = "lblHiLoadDate";
            // 
            // label0
            // 
            resources.ApplyResources(this.label0, "label0");
            this.label0.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label0.Name = "label0";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = global::System.Drawing.SystemColors.ControlLight;
            this.label17.Name = "label17";
            // 
            // lblHiTempTitle
            // 
            resources.ApplyResources(this.lblHiTempTitle, "lblHiTempTitle");
            this.lblHiTempTitle.Name = "lblHiTempTitle";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label15.Name = "label15";
            // 
            // lblLoTempTitle
            // 
            resources.ApplyResources(this.lblLoTempTitle, "lblLoTempTitle");
            this.lblLoTempTitle.Name = "lblLoTempTitle";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label14.Name = "label14";
            // 
            // lblHiLoadTitle
            // 
            resources.ApplyResources(this.lblHiLoadTitle, "lblHiLoadTitle");
            this.lblHiLoadTitle.Name = "lblHiLoadTitle";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label13.Name = "label13";
            // 
            // lblHighLoadsTtle
            // 
            resources.ApplyResources(this.lblHighLoadsTtle, "lblHighLoadsTtle");
            this.lblHighLoadsTtle.Name = "lblHighLoadsTtle";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label12.Name = "label12";
            // 
            // lblOverDisTitle
            // 
            resources.ApplyResources(this.lblOverDisTitle, "lblOverDisTitle");
            this.lblOverDisTitle.Name = "lblOverDisTitle";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label9.Name = "label9";
            // 
            // lblChargeRecTitle
            // 
            resources.ApplyResources(this.lblChargeRecTitle, "lblChargeRecTitle");
            this.lblChargeRecTitle.Name = "lblChargeRecTitle";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label6.Name = "label6";
            // 
            // lblDischargeRecTitle
            // 
            resources.ApplyResources(this.lblDischargeRecTitle, "lblDischargeRecTitle");
            this.lblDischargeRecTitle.Name = "lblDischargeRecTitle";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label5.Name = "label5";
            // 
            // lblFfcDateTitle
            // 
            resources.ApplyResources(this.lblFfcDateTitle, "lblFfcDateTitle");
            this.lblFfcDateTitle.Name = "lblFfcDateTitle";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label4.Name = "label4";
            // 
            // lblNominalCapacityTitle
            // 
            resources.ApplyResources(this.lblNominalCapacityTitle, "lblNominalCapacityTitle");
            this.lblNominalCapacityTitle.Name = "lblNominalCapacityTitle";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label3.Name = "label3";
            // 
            // lblLotNoTitle
            // 
            resources.ApplyResources(this.lblLotNoTitle, "lblLotNoTitle");
            this.lblLotNoTitle.Name = "lblLotNoTitle";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label2.Name = "label2";
            // 
            // lblUserIdTitle
            // 
            resources.ApplyResources(this.lblUserIdTitle, "lblUserIdTitle");
            this.lblUserIdTitle.Name = "lblUserIdTitle";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.label1.Name = "label1";
            // 
            // pnlBatteryDataBasic
            // 
            resources.ApplyResources(this.pnlBatteryDataBasic, "pnlBatteryDataBasic");
            this.pnlBatteryDataBasic.Controls.Add(this.lblUserIdTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.label1);
            this.pnlBatteryDataBasic.Controls.Add(this.lblNumberOfCycles);
            this.pnlBatteryDataBasic.Controls.Add(this.label2);
            this.pnlBatteryDataBasic.Controls.Add(this.lblNumberOfCyclesTitel);
            this.pnlBatteryDataBasic.Controls.Add(this.lblLotNoTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.label16);
            this.pnlBatteryDataBasic.Controls.Add(this.label3);
            this.pnlBatteryDataBasic.Controls.Add(this.lblUserId);
            this.pnlBatteryDataBasic.Controls.Add(this.lblNominalCapacityTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblLotNo);
            this.pnlBatteryDataBasic.Controls.Add(this.label4);
            this.pnlBatteryDataBasic.Controls.Add(this.lblNominalCapacity);
            this.pnlBatteryDataBasic.Controls.Add(this.lblFfcDateTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblFfcDate);
            this.pnlBatteryDataBasic.Controls.Add(this.label5);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr1Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDischargeRecTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr1Time);
            this.pnlBatteryDataBasic.Controls.Add(this.label6);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr1Load);
            this.pnlBatteryDataBasic.Controls.Add(this.label7);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr1Date);
            this.pnlBatteryDataBasic.Controls.Add(this.label8);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr2Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblChargeRecTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr2Time);
            this.pnlBatteryDataBasic.Controls.Add(this.label9);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr2Load);
            this.pnlBatteryDataBasic.Controls.Add(this.label10);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr2Date);
            this.pnlBatteryDataBasic.Controls.Add(this.label11);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr3Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblOverDisTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr3Time);
            this.pnlBatteryDataBasic.Controls.Add(this.label12);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr3Load);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHighLoadsTtle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblDr3Date);
            this.pnlBatteryDataBasic.Controls.Add(this.label13);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr1Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr1Time);
            this.pnlBatteryDataBasic.Controls.Add(this.label14);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr1Current);
            this.pnlBatteryDataBasic.Controls.Add(this.lblLoTempTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr1Date);
            this.pnlBatteryDataBasic.Controls.Add(this.label15);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr2Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiTempTitle);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr2Time);
            this.pnlBatteryDataBasic.Controls.Add(this.label0);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr2Current);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadDate);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr2Date);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadWatt);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr3Temp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadVol);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr3Time);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadCurrent);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr3Current);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadTemp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblCr3Date);
            this.pnlBatteryDataBasic.Controls.Add(this.lblOverDisCount);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiTemp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblOverDisDate);
            this.pnlBatteryDataBasic.Controls.Add(this.lblLoTemp);
            this.pnlBatteryDataBasic.Controls.Add(this.lblOverDisVol);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiTempDate);
            this.pnlBatteryDataBasic.Controls.Add(this.lblHiLoadsCount);
            this.pnlBatteryDataBasic.Controls.Add(this.lblLoTempDate);
            this.pnlBatteryDataBasic.Name = "pnlBatteryDataBasic";
            // 
            // IBDigitalView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pnlBatteryDataBasic);
            this.Controls.Add(this.pnlBatteryDataOpt);
            this.Controls.Add(this.label17);
            this.Name = "IBDigitalView";
            this.pnlBatteryDataOpt.ResumeLayout(false);
            this.pnlBatteryDataOpt.PerformLayout();
            this.pnlBatteryDataBasic.ResumeLayout(false);
            this.pnlBatteryDataBasic.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private global::System.Windows.Forms.Panel pnlBatteryDataOpt;
        private global::System.Windows.Forms.Label lblTemp;
        private global::System.Windows.Forms.Label lblCell4;
        private global::System.Windows.Forms.Label lblCell3;
        private global::System.Windows.Forms.Label lblCell2;
        private global::System.Windows.Forms.Label lblCell1;
        private global::System.Windows.Forms.Label lblTempTitle;
        private global::System.Windows.Forms.Label lblCell4Title;
        private global::System.Windows.Forms.Label lblCell3Title;
        private global::System.Windows.Forms.Label lblCell2Title;
        private global::System.Windows.Forms.Label lblCell1Title;
        private global::System.Windows.Forms.Label lblVersion;
        private global::System.Windows.Forms.Label lblVersionTitle;
        private global::System.Windows.Forms.Label label24;
        private global::System.Windows.Forms.Label label23;
        private global::System.Windows.Forms.Label label22;
        private global::System.Windows.Forms.Label label21;
        private global::System.Windows.Forms.Label label20;
        private global::System.Windows.Forms.Label label19;
        private global::System.Windows.Forms.Label label18;
        private global::System.Windows.Forms.Label lblNumberOfCycles;
        private global::System.Windows.Forms.Label lblNumberOfCyclesTitel;
        private global::System.Windows.Forms.Label label16;
        private global::System.Windows.Forms.Label lblUserId;
        private global::System.Windows.Forms.Label lblLotNo;
        private global::System.Windows.Forms.Label lblNominalCapacity;
        private global::System.Windows.Forms.Label lblFfcDate;
        private global::System.Windows.Forms.Label lblDr1Temp;
        private global::System.Windows.Forms.Label lblDr1Time;
        private global::System.Windows.Forms.Label lblDr1Load;
        private global::System.Windows.Forms.Label lblDr1Date;
        private global::System.Windows.Forms.Label lblDr2Temp;
        private global::System.Windows.Forms.Label lblDr2Time;
        private global::System.Windows.Forms.Label lblDr2Load;
        private global::System.Windows.Forms.Label lblDr2Date;
        private global::System.Windows.Forms.Label lblDr3Temp;
        private global::System.Windows.Forms.Label lblDr3Time;
        private global::System.Windows.Forms.Label lblDr3Load;
        private global::System.Windows.Forms.Label lblDr3Date;
        private global::System.Windows.Forms.Label lblCr1Temp;
        private global::System.Windows.Forms.Label lblCr1Time;
        private global::System.Windows.Forms.Label lblCr1Current;
        private global::System.Windows.Forms.Label lblCr1Date;
        private global::System.Windows.Forms.Label lblCr2Temp;
        private global::System.Windows.Forms.Label lblCr2Time;
        private global::System.Windows.Forms.Label lblCr2Current;
        private global::System.Windows.Forms.Label lblCr2Date;
        private global::System.Windows.Forms.Label lblCr3Temp;
        private global::System.Windows.Forms.Label lblCr3Time;
        private global::System.Windows.Forms.Label lblCr3Current;
        private global::System.Windows.Forms.Label lblCr3Date;
        private global::System.Windows.Forms.Label lblHiTemp;
        private global::System.Windows.Forms.Label lblLoTemp;
        private global::System.Windows.Forms.Label lblHiTempDate;
        private global::System.Windows.Forms.Label lblLoTempDate;
        private global::System.Windows.Forms.Label lblHiLoadsCount;
        private global::System.Windows.Forms.Label lblOverDisVol;
        private global::System.Windows.Forms.Label lblOverDisDate;
        private global::System.Windows.Forms.Label lblOverDisCount;
        private global::System.Windows.Forms.Label lblHiLoadTemp;
        private global::System.Windows.Forms.Label lblHiLoadCurrent;
        private global::System.Windows.Forms.Label lblHiLoadVol;
        private global::System.Windows.Forms.Label lblHiLoadWatt;
        private global::System.Windows.Forms.Label lblHiLoadDate;
        private global::System.Windows.Forms.Label label0;
        private global::System.Windows.Forms.Label label17;
        private global::System.Windows.Forms.Label lblHiTempTitle;
        private global::System.Windows.Forms.Label label15;
        private global::System.Windows.Forms.Label lblLoTempTitle;
        private global::System.Windows.Forms.Label label14;
        private global::System.Windows.Forms.Label lblHiLoadTitle;
        private global::System.Windows.Forms.Label label13;
        private global::System.Windows.Forms.Label lblHighLoadsTtle;
        private global::System.Windows.Forms.Label label12;
        private global::System.Windows.Forms.Label lblOverDisTitle;
        private global::System.Windows.Forms.Label label11;
        private global::System.Windows.Forms.Label label10;
        private global::System.Windows.Forms.Label label9;
        private global::System.Windows.Forms.Label lblChargeRecTitle;
        private global::System.Windows.Forms.Label label8;
        private global::System.Windows.Forms.Label label7;
        private global::System.Windows.Forms.Label label6;
        private global::System.Windows.Forms.Label lblDischargeRecTitle;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.Label lblFfcDateTitle;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.Label lblNominalCapacityTitle;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.Label lblLotNoTitle;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.Label lblUserIdTitle;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.Panel pnlBatteryDataBasic;
    }
}
