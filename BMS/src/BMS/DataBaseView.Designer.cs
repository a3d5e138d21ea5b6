namespace BMS
{
    partial class DataBaseView
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataBaseView));
            this.pnlControl = new System.Windows.Forms.Panel();
            this.rbtnOr = new System.Windows.Forms.RadioButton();
            this.rbtnAnd = new System.Windows.Forms.RadioButton();
            this.flpnlSearchConditions = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlNumberOfCycles = new System.Windows.Forms.Panel();
            this.cboxNumberOfCycles = new System.Windows.Forms.CheckBox();
            this.pnlRemainCapacity = new System.Windows.Forms.Panel();
            this.cboxRemainCapacity = new System.Windows.Forms.CheckBox();
            this.pnlLastDischargeDuration = new System.Windows.Forms.Panel();
            this.cboxLastDischargeDuration = new System.Windows.Forms.CheckBox();
            this.pnlNoOfDaysSinceFFC = new System.Windows.Forms.Panel();
            this.cboxNoOfDaysSinceFFC = new System.Windows.Forms.CheckBox();
            this.pnlNoOfOverDischarge = new System.Windows.Forms.Panel();
            this.cboxNoOfOverDischarge = new System.Windows.Forms.CheckBox();
            this.pnlNoOfHighLoad = new System.Windows.Forms.Panel();
            this.cboxNoOfHighLoad = new System.Windows.Forms.CheckBox();
            this.pnlLengthOfStorage = new System.Windows.Forms.Panel();
            this.cboxLengthOfStorage = new System.Windows.Forms.CheckBox();
            this.pnlModel = new System.Windows.Forms.Panel();
            this.coboxModel = new System.Windows.Forms.ComboBox();
            this.cboxModel = new System.Windows.Forms.CheckBox();
            this.pnlSerialNumber = new System.Windows.Forms.Panel();
            this.coboxSerialNumber = new System.Windows.Forms.ComboBox();
            this.cboxSerialNumber = new System.Windows.Forms.CheckBox();
            this.pnlUserId = new System.Windows.Forms.Panel();
            this.coboxUserId = new System.Windows.Forms.ComboBox();
            this.cboxUserId = new System.Windows.Forms.CheckBox();
            this.dgvBatteryList = new BMS.DataGridViewEx();
            this.fbtnNumberOfCycles = new BMS.FlatButton();
            this.ltboxNumberOfCycles = new BMS.LineTextBox();
            this.fbtnRemainCapacity = new BMS.FlatButton();
            this.ltboxRemainCapacity = new BMS.LineTextBox();
            this.fbtnLastDischargeDuration = new BMS.FlatButton();
            this.ltboxLastDischargeDuration = new BMS.LineTextBox();
            this.fbtnNoOfDaysSinceFFC = new BMS.FlatButton();
            this.ltboxNoOfDaysSinceFFC = new BMS.LineTextBox();
            this.fbtnNoOfOverDischarge = new BMS.FlatButton();
            this.ltboxNoOfOverDischarge = new BMS.LineTextBox();
            this.fbtnNoOfHighLoad = new BMS.FlatButton();
            this.ltboxNoOfHighLoad = new BMS.LineTextBox();
            this.fbtnLengthOfStorage = new BMS.FlatButton();
            this.ltboxLengthOfStorage = new BMS.LineTextBox();
            this.fbtnMenu = new BMS.FlatButton();
            this.fbtnSearch = new BMS.FlatButton();
            this.fbtnReset = new BMS.FlatButton();
            this.pnlControl.SuspendLayout();
            this.flpnlSearchConditions.SuspendLayout();
            this.pnlNumberOfCycles.SuspendLayout();
            this.pnlRemainCapacity.SuspendLayout();
            this.pnlLastDischargeDuration.SuspendLayout();
            this.pnlNoOfDaysSinceFFC.SuspendLayout();
            this.pnlNoOfOverDischarge.SuspendLayout();
            this.pnlNoOfHighLoad.SuspendLayout();
            this.pnlLengthOfStorage.SuspendLayout();
            this.pnlModel.SuspendLayout();
            this.pnlSerialNumber.SuspendLayout();
            this.pnlUserId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBatteryList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControl
            // 
            resources.ApplyResources(this.pnlControl, "pnlControl");
            this.pnlControl.Controls.Add(this.fbtnMenu);
            this.pnlControl.Controls.Add(this.rbtnOr);
            this.pnlControl.Controls.Add(this.rbtnAnd);
            this.pnlControl.Controls.Add(this.fbtnSearch);
            this.pnlControl.Controls.Add(this.fbtnReset);
            this.pnlControl.Name = "pnlControl";
            // 
            // rbtnOr
            // 
            resources.ApplyResources(this.rbtnOr, "rbtnOr");
            this.rbtnOr.Name = "rbtnOr";
            this.rbtnOr.TabStop = true;
            this.rbtnOr.UseVisualStyleBackColor = true;
            // 
            // rbtnAnd
            // 
            resources.ApplyResources(this.rbtnAnd, "rbtnAnd");
            this.rbtnAnd.Name = "rbtnAnd";
            this.rbtnAnd.TabStop = true;
            this.rbtnAnd.UseVisualStyleBackColor = true;
            // 
            // flpnlSearchConditions
            // 
            resources.ApplyResources(this.flpnlSearchConditions, "flpnlSearchConditions");
            this.flpnlSearchConditions.Controls.Add(this.pnlNumberOfCycles);
            this.flpnlSearchConditions.Controls.Add(this.pnlRemainCapacity);
            this.flpnlSearchConditions.Controls.Add(this.pnlLastDischargeDuration);
            this.flpnlSearchConditions.Controls.Add(this.pnlNoOfDaysSinceFFC);
            this.flpnlSearchConditions.Controls.Add(this.pnlNoOfOverDischarge);
            this.flpnlSearchConditions.Controls.Add(this.pnlNoOfHighLoad);
            this.flpnlSearchConditions.Controls.Add(this.pnlLengthOfStorage);
            this.flpnlSearchConditions.Controls.Add(this.pnlModel);
            this.flpnlSearchConditions.Controls.Add(this.pnlSerialNumber);
            this.flpnlSearchConditions.Controls.Add(this.pnlUserId);
            this.flpnlSearchConditions.Name = "flpnlSearchConditions";
            // 
            // pnlNumberOfCycles
            // 
            resources.ApplyResources(this.pnlNumberOfCycles, "pnlNumberOfCycles");
            this.pnlNumberOfCycles.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNumberOfCycles.Controls.Add(this.fbtnNumberOfCycles);
            this.pnlNumberOfCycles.Controls.Add(this.ltboxNumberOfCycles);
            this.pnlNumberOfCycles.Controls.Add(this.cboxNumberOfCycles);
            this.pnlNumberOfCycles.Name = "pnlNumberOfCycles";
            // 
            // cboxNumberOfCycles
            // 
            resources.ApplyResources(this.cboxNumberOfCycles, "cboxNumberOfCycles");
            this.cboxNumberOfCycles.Name = "cboxNumberOfCycles";
            this.cboxNumberOfCycles.UseVisualStyleBackColor = true;
            // 
            // pnlRemainCapacity
            // 
            resources.ApplyResources(this.pnlRemainCapacity, "pnlRemainCapacity");
            this.pnlRemainCapacity.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRemainCapacity.Controls.Add(this.fbtnRemainCapacity);
            this.pnlRemainCapacity.Controls.Add(this.ltboxRemainCapacity);
            this.pnlRemainCapacity.Controls.Add(this.cboxRemainCapacity);
            this.pnlRemainCapacity.Name = "pnlRemainCapacity";
            // 
            // cboxRemainCapacity
            // 
            resources.ApplyResources(this.cboxRemainCapacity, "cboxRemainCapacity");
            this.cboxRemainCapacity.Name = "cboxRemainCapacity";
            this.cboxRemainCapacity.UseVisualStyleBackColor = true;
            // 
            // pnlLastDischargeDuration
            // 
            resources.ApplyResources(this.pnlLastDischargeDuration, "pnlLastDischargeDuration");
            this.pnlLastDischargeDuration.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLastDischargeDuration.Controls.Add(this.fbtnLastDischargeDuration);
            this.pnlLastDischargeDuration.Controls.Add(this.ltboxLastDischargeDuration);
            this.pnlLastDischargeDuration.Controls.Add(this.cboxLastDischargeDuration);
            this.pnlLastDischargeDuration.Name = "pnlLastDischargeDuration";
            // 
            // cboxLastDischargeDuration
            // 
            resources.ApplyResources(this.cboxLastDischargeDuration, "cboxLastDischargeDuration");
            this.cboxLastDischargeDuration.Name = "cboxLastDischargeDuration";
            this.cboxLastDischargeDuration.UseVisualStyleBackColor = true;
            // 
            // pnlNoOfDaysSinceFFC
            // 
            resources.ApplyResources(this.pnlNoOfDaysSinceFFC, "pnlNoOfDaysSinceFFC");
            this.pnlNoOfDaysSinceFFC.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNoOfDaysSinceFFC.Controls.Add(this.fbtnNoOfDaysSinceFFC);
            this.pnlNoOfDaysSinceFFC.Controls.Add(this.ltboxNoOfDaysSinceFFC);
            this.pnlNoOfDaysSinceFFC.Controls.Add(this.cboxNoOfDaysSinceFFC);
            this.pnlNoOfDaysSinceFFC.Name = "pnlNoOfDaysSinceFFC";
            // 
            // cboxNoOfDaysSinceFFC
            // 
            resources.ApplyResources(this.cboxNoOfDaysSinceFFC, "cboxNoOfDaysSinceFFC");
            this.cboxNoOfDaysSinceFFC.Name = "cboxNoOfDaysSinceFFC";
            this.cboxNoOfDaysSinceFFC.UseVisualStyleBackColor = true;
            // 
            // pnlNoOfOverDischarge
            // 
            resources.ApplyResources(this.pnlNoOfOverDischarge, "pnlNoOfOverDischarge");
            this.pnlNoOfOverDischarge.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNoOfOverDischarge.Controls.Add(this.fbtnNoOfOverDischarge);
            this.pnlNoOfOverDischarge.Controls.Add(this.ltboxNoOfOverDischarge);
            this.pnlNoOfOverDischarge.Controls.Add(this.cboxNoOfOverDischarge);
            this.pnlNoOfOverDischarge.Name = "pnlNoOfOverDischarge";
            // 
            // cboxNoOfOverDischarge
            // 
            resources.ApplyResources(this.cboxNoOfOverDischarge, "cboxNoOfOverDischarge");
            this.cboxNoOfOverDischarge.Name = "cboxNoOfOverDischarge";
            this.cboxNoOfOverDischarge.UseVisualStyleBackColor = true;
            // 
            // pnlNoOfHighLoad
            // 
            resources.ApplyResources(this.pnlNoOfHighLoad, "pnlNoOfHighLoad");
            this.pnlNoOfHighLoad.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNoOfHighLoad.Controls.Add(this.fbtnNoOfHighLoad);
            this.pnlNoOfHighLoad.Controls.Add(this.ltboxNoOfHighLoad);
            this.pnlNoOfHighLoad.Controls.Add(this.cboxNoOfHighLoad);
            this.pnlNoOfHighLoad.Name = "pnlNoOfHighLoad";
            // 
            // cboxNoOfHighLoad
            // 
            resources.ApplyResources(this.cboxNoOfHighLoad, "cboxNoOfHighLoad");
            this.cboxNoOfHighLoad.Name = "cboxNoOfHighLoad";
            this.cboxNoOfHighLoad.UseVisualStyleBackColor = true;
            // 
            // pnlLengthOfStorage
            // 
            resources.ApplyResources(this.pnlLengthOfStorage, "pnlLengthOfStorage");
            this.pnlLengthOfStorage.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLengthOfStorage.Controls.Add(this.fbtnLengthOfStorage);
            this.pnlLengthOfStorage.Controls.Add(this.ltboxLengthOfStorage);
            this.pnlLengthOfStorage.Controls.Add(this.cboxLengthOfStorage);
            this.pnlLengthOfStorage.Name = "pnlLengthOfStorage";
            // 
            // cboxLengthOfStorage
            // 
            resources.ApplyResources(this.cboxLengthOfStorage, "cboxLengthOfStorage");
            this.cboxLengthOfStorage.Name = "cboxLengthOfStorage";
            this.cboxLengthOfStorage.UseVisualStyleBackColor = true;
            // 
            // pnlModel
            // 
            resources.ApplyResources(this.pnlModel, "pnlModel");
            this.pnlModel.BackColor = System.Drawing.SystemColors.Control;
            this.pnlModel.Controls.Add(this.coboxModel);
            this.pnlModel.Controls.Add(this.cboxModel);
            this.pnlModel.Name = "pnlModel";
            // 
            // coboxModel
            // 
            resources.ApplyResources(this.coboxModel, "coboxModel");
            this.coboxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboxModel.FormattingEnabled = true;
            this.coboxModel.Name = "coboxModel";
            this.coboxModel.TextChanged += new System.EventHandler(this.cobox_TextChanged);
            this.coboxModel.SelectedIndexChanged += new System.EventHandler(this.cobox_TextChanged);
            // 
            // cboxModel
            // 
            resources.ApplyResources(this.cboxModel, "cboxModel");
            this.cboxModel.Name = "cboxModel";
            this.cboxModel.UseVisualStyleBackColor = true;
            // 
            // pnlSerialNumber
            // 
            resources.ApplyResources(this.pnlSerialNumber, "pnlSerialNumber");
            this.pnlSerialNumber.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSerialNumber.Controls.Add(this.coboxSerialNumber);
            this.pnlSerialNumber.Controls.Add(this.cboxSerialNumber);
            this.pnlSerialNumber.Name = "pnlSerialNumber";
            // 
            // coboxSerialNumber
            // 
            resources.ApplyResources(this.coboxSerialNumber, "coboxSerialNumber");
            this.coboxSerialNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboxSerialNumber.FormattingEnabled = true;
            this.coboxSerialNumber.Name = "coboxSerialNumber";
            this.coboxSerialNumber.TextChanged += new System.EventHandler(this.cobox_TextChanged);
            this.coboxSerialNumber.SelectedIndexChanged += new System.EventHandler(this.cobox_TextChanged);
            // 
            // cboxSerialNumber
            // 
            resources.ApplyResources(this.cboxSerialNumber, "cboxSerialNumber");
            this.cboxSerialNumber.Name = "cboxSerialNumber";
            this.cboxSerialNumber.UseVisualStyleBackColor = true;
            // 
            // pnlUserId
            // 
            resources.ApplyResources(this.pnlUserId, "pnlUserId");
            this.pnlUserId.BackColor = System.Drawing.SystemColors.Control;
            this.pnlUserId.Controls.Add(this.coboxUserId);
            this.pnlUserId.Controls.Add(this.cboxUserId);
            this.pnlUserId.Name = "pnlUserId";
            // 
            // coboxUserId
            // 
            resources.ApplyResources(this.coboxUserId, "coboxUserId");
            this.coboxUserId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboxUserId.FormattingEnabled = true;
            this.coboxUserId.Name = "coboxUserId";
            this.coboxUserId.TextChanged += new System.EventHandler(this.cobox_TextChanged);
            this.coboxUserId.SelectedIndexChanged += new System.EventHandler(this.cobox_TextChanged);
            // 
            // cboxUserId
            // 
            resources.ApplyResources(this.cboxUserId, "cboxUserId");
            this.cboxUserId.Name = "cboxUserId";
            this.cboxUserId.UseVisualStyleBackColor = true;
            // 
            // dgvBatteryList
            // 
            resources.ApplyResources(this.dgvBatteryList, "dgvBatteryList");
            this.dgvBatteryList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBatteryList.Name = "dgvBatteryList";
            this.dgvBatteryList.RowTemplate.Height = 21;
            // 
            // fbtnNumberOfCycles
            // 
            resources.ApplyResources(this.fbtnNumberOfCycles, "fbtnNumberOfCycles");
            this.fbtnNumberOfCycles.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnNumberOfCycles.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNumberOfCycles.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnNumberOfCycles.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnNumberOfCycles.FlatAppearance.BorderSize = 0;
            this.fbtnNumberOfCycles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNumberOfCycles.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnNumberOfCycles.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnNumberOfCycles.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnNumberOfCycles.Name = "fbtnNumberOfCycles";
            this.fbtnNumberOfCycles.UseVisualStyleBackColor = false;
            this.fbtnNumberOfCycles.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxNumberOfCycles
            // 
            resources.ApplyResources(this.ltboxNumberOfCycles, "ltboxNumberOfCycles");
            this.ltboxNumberOfCycles.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxNumberOfCycles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxNumberOfCycles.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxNumberOfCycles.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxNumberOfCycles.Name = "ltboxNumberOfCycles";
            this.ltboxNumberOfCycles.ShortcutsEnabled = false;
            this.ltboxNumberOfCycles.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxNumberOfCycles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnRemainCapacity
            // 
            resources.ApplyResources(this.fbtnRemainCapacity, "fbtnRemainCapacity");
            this.fbtnRemainCapacity.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnRemainCapacity.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRemainCapacity.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnRemainCapacity.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnRemainCapacity.FlatAppearance.BorderSize = 0;
            this.fbtnRemainCapacity.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRemainCapacity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnRemainCapacity.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnRemainCapacity.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnRemainCapacity.Name = "fbtnRemainCapacity";
            this.fbtnRemainCapacity.UseVisualStyleBackColor = false;
            this.fbtnRemainCapacity.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxRemainCapacity
            // 
            resources.ApplyResources(this.ltboxRemainCapacity, "ltboxRemainCapacity");
            this.ltboxRemainCapacity.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxRemainCapacity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxRemainCapacity.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxRemainCapacity.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxRemainCapacity.Name = "ltboxRemainCapacity";
            this.ltboxRemainCapacity.ShortcutsEnabled = false;
            this.ltboxRemainCapacity.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxRemainCapacity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnLastDischargeDuration
            // 
            resources.ApplyResources(this.fbtnLastDischargeDuration, "fbtnLastDischargeDuration");
            this.fbtnLastDischargeDuration.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnLastDischargeDuration.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnLastDischargeDuration.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnLastDischargeDuration.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnLastDischargeDuration.FlatAppearance.BorderSize = 0;
            this.fbtnLastDischargeDuration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnLastDischargeDuration.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnLastDischargeDuration.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnLastDischargeDuration.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnLastDischargeDuration.Name = "fbtnLastDischargeDuration";
            this.fbtnLastDischargeDuration.UseVisualStyleBackColor = false;
            this.fbtnLastDischargeDuration.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxLastDischargeDuration
            // 
            resources.ApplyResources(this.ltboxLastDischargeDuration, "ltboxLastDischargeDuration");
            this.ltboxLastDischargeDuration.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxLastDischargeDuration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxLastDischargeDuration.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxLastDischargeDuration.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxLastDischargeDuration.Name = "ltboxLastDischargeDuration";
            this.ltboxLastDischargeDuration.ShortcutsEnabled = false;
            this.ltboxLastDischargeDuration.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxLastDischargeDuration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnNoOfDaysSinceFFC
            // 
            resources.ApplyResources(this.fbtnNoOfDaysSinceFFC, "fbtnNoOfDaysSinceFFC");
            this.fbtnNoOfDaysSinceFFC.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfDaysSinceFFC.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfDaysSinceFFC.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfDaysSinceFFC.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnNoOfDaysSinceFFC.FlatAppearance.BorderSize = 0;
            this.fbtnNoOfDaysSinceFFC.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfDaysSinceFFC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfDaysSinceFFC.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfDaysSinceFFC.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfDaysSinceFFC.Name = "fbtnNoOfDaysSinceFFC";
            this.fbtnNoOfDaysSinceFFC.UseVisualStyleBackColor = false;
            this.fbtnNoOfDaysSinceFFC.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxNoOfDaysSinceFFC
            // 
            resources.ApplyResources(this.ltboxNoOfDaysSinceFFC, "ltboxNoOfDaysSinceFFC");
            this.ltboxNoOfDaysSinceFFC.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxNoOfDaysSinceFFC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxNoOfDaysSinceFFC.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxNoOfDaysSinceFFC.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxNoOfDaysSinceFFC.Name = "ltboxNoOfDaysSinceFFC";
            this.ltboxNoOfDaysSinceFFC.ShortcutsEnabled = false;
            this.ltboxNoOfDaysSinceFFC.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxNoOfDaysSinceFFC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnNoOfOverDischarge
            // 
            resources.ApplyResources(this.fbtnNoOfOverDischarge, "fbtnNoOfOverDischarge");
            this.fbtnNoOfOverDischarge.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfOverDischarge.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfOverDischarge.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfOverDischarge.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnNoOfOverDischarge.FlatAppearance.BorderSize = 0;
            this.fbtnNoOfOverDischarge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfOverDischarge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfOverDischarge.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfOverDischarge.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfOverDischarge.Name = "fbtnNoOfOverDischarge";
            this.fbtnNoOfOverDischarge.UseVisualStyleBackColor = false;
            this.fbtnNoOfOverDischarge.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxNoOfOverDischarge
            // 
            resources.ApplyResources(this.ltboxNoOfOverDischarge, "ltboxNoOfOverDischarge");
            this.ltboxNoOfOverDischarge.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxNoOfOverDischarge.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxNoOfOverDischarge.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxNoOfOverDischarge.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxNoOfOverDischarge.Name = "ltboxNoOfOverDischarge";
            this.ltboxNoOfOverDischarge.ShortcutsEnabled = false;
            this.ltboxNoOfOverDischarge.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxNoOfOverDischarge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnNoOfHighLoad
            // 
            resources.ApplyResources(this.fbtnNoOfHighLoad, "fbtnNoOfHighLoad");
            this.fbtnNoOfHighLoad.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfHighLoad.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfHighLoad.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnNoOfHighLoad.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnNoOfHighLoad.FlatAppearance.BorderSize = 0;
            this.fbtnNoOfHighLoad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnNoOfHighLoad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfHighLoad.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfHighLoad.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnNoOfHighLoad.Name = "fbtnNoOfHighLoad";
            this.fbtnNoOfHighLoad.UseVisualStyleBackColor = false;
            this.fbtnNoOfHighLoad.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxNoOfHighLoad
            // 
            resources.ApplyResources(this.ltboxNoOfHighLoad, "ltboxNoOfHighLoad");
            this.ltboxNoOfHighLoad.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxNoOfHighLoad.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxNoOfHighLoad.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxNoOfHighLoad.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxNoOfHighLoad.Name = "ltboxNoOfHighLoad";
            this.ltboxNoOfHighLoad.ShortcutsEnabled = false;
            this.ltboxNoOfHighLoad.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxNoOfHighLoad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnLengthOfStorage
            // 
            resources.ApplyResources(this.fbtnLengthOfStorage, "fbtnLengthOfStorage");
            this.fbtnLengthOfStorage.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnLengthOfStorage.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnLengthOfStorage.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnLengthOfStorage.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnLengthOfStorage.FlatAppearance.BorderSize = 0;
            this.fbtnLengthOfStorage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnLengthOfStorage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnLengthOfStorage.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnLengthOfStorage.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnLengthOfStorage.Name = "fbtnLengthOfStorage";
            this.fbtnLengthOfStorage.UseVisualStyleBackColor = false;
            this.fbtnLengthOfStorage.Click += new System.EventHandler(this.btnBelowAndAbove_Click);
            // 
            // ltboxLengthOfStorage
            // 
            resources.ApplyResources(this.ltboxLengthOfStorage, "ltboxLengthOfStorage");
            this.ltboxLengthOfStorage.BackColor = System.Drawing.SystemColors.Control;
            this.ltboxLengthOfStorage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltboxLengthOfStorage.LineEnterColor = System.Drawing.Color.SteelBlue;
            this.ltboxLengthOfStorage.LineLeaveColor = System.Drawing.SystemColors.ControlDark;
            this.ltboxLengthOfStorage.Name = "ltboxLengthOfStorage";
            this.ltboxLengthOfStorage.ShortcutsEnabled = false;
            this.ltboxLengthOfStorage.TextChanged += new System.EventHandler(this.ltbox_TextChanged);
            this.ltboxLengthOfStorage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbox_KeyPress);
            // 
            // fbtnMenu
            // 
            resources.ApplyResources(this.fbtnMenu, "fbtnMenu");
            this.fbtnMenu.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnMenu.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnMenu.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnMenu.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnMenu.FlatAppearance.BorderSize = 0;
            this.fbtnMenu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnMenu.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnMenu.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnMenu.Image = global::BMS.Properties.Resources.btn_menu;
            this.fbtnMenu.Name = "fbtnMenu";
            this.fbtnMenu.UseVisualStyleBackColor = false;
            this.fbtnMenu.Click += new System.EventHandler(this.fbtnMenu_Click);
            // 
            // fbtnSearch
            // 
            resources.ApplyResources(this.fbtnSearch, "fbtnSearch");
            this.fbtnSearch.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnSearch.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnSearch.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnSearch.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnSearch.FlatAppearance.BorderSize = 0;
            this.fbtnSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnSearch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnSearch.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnSearch.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnSearch.Name = "fbtnSearch";
            this.fbtnSearch.UseVisualStyleBackColor = false;
            this.fbtnSearch.Click += new System.EventHandler(this.fbtnSearch_Click);
            // 
            // fbtnReset
            // 
            resources.ApplyResources(this.fbtnReset, "fbtnReset");
            this.fbtnReset.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnReset.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnReset.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnReset.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnReset.FlatAppearance.BorderSize = 0;
            this.fbtnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnReset.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnReset.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnReset.Name = "fbtnReset";
            this.fbtnReset.UseVisualStyleBackColor = false;
            this.fbtnReset.Click += new System.EventHandler(this.fbtnReset_Click);
            // 
            // DataBaseView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.dgvBatteryList);
            this.Controls.Add(this.flpnlSearchConditions);
            this.Controls.Add(this.pnlControl);
            this.Name = "DataBaseView";
            this.Load += new System.EventHandler(this.DataBaseView_Load);
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            this.flpnlSearchConditions.ResumeLayout(false);
            this.pnlNumberOfCycles.ResumeLayout(false);
            this.pnlNumberOfCycles.PerformLayout();
            this.pnlRemainCapacity.ResumeLayout(false);
            this.pnlRemainCapacity.PerformLayout();
            this.pnlLastDischargeDuration.ResumeLayout(false);
            this.pnlLastDischargeDuration.PerformLayout();
            this.pnlNoOfDaysSinceFFC.ResumeLayout(false);
            this.pnlNoOfDaysSinceFFC.PerformLayout();
            this.pnlNoOfOverDischarge.ResumeLayout(false);
            this.pnlNoOfOverDischarge.PerformLayout();
            this.pnlNoOfHighLoad.ResumeLayout(false);
            this.pnlNoOfHighLoad.PerformLayout();
            this.pnlLengthOfStorage.ResumeLayout(false);
            this.pnlLengthOfStorage.PerformLayout();
            this.pnlModel.ResumeLayout(false);
            this.pnlModel.PerformLayout();
            this.pnlSerialNumber.ResumeLayout(false);
            this.pnlSerialNumber.PerformLayout();
            this.pnlUserId.ResumeLayout(false);
            this.pnlUserId.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBatteryList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
        private System.Windows.Forms.Panel pnlControl;
        private DataGridViewEx dgvBatteryList;
        private System.Windows.Forms.FlowLayoutPanel flpnlSearchConditions;
        private FlatButton fbtnReset;
        private FlatButton fbtnSearch;
        private System.Windows.Forms.RadioButton rbtnOr;
        private System.Windows.Forms.RadioButton rbtnAnd;
        private FlatButton fbtnMenu;
        private System.Windows.Forms.Panel pnlNumberOfCycles;
        private System.Windows.Forms.CheckBox cboxNumberOfCycles;
        private LineTextBox ltboxNumberOfCycles;
        private FlatButton fbtnNumberOfCycles;
        private System.Windows.Forms.Panel pnlRemainCapacity;
        private System.Windows.Forms.CheckBox cboxRemainCapacity;
        private FlatButton fbtnRemainCapacity;
        private LineTextBox ltboxRemainCapacity;
        private System.Windows.Forms.Panel pnlLastDischargeDuration;
        private System.Windows.Forms.CheckBox cboxLastDischargeDuration;
        private FlatButton fbtnLastDischargeDuration;
        private LineTextBox ltboxLastDischargeDuration;
        private System.Windows.Forms.Panel pnlNoOfDaysSinceFFC;
        private System.Windows.Forms.CheckBox cboxNoOfDaysSinceFFC;
        private FlatButton fbtnNoOfDaysSinceFFC;
        private LineTextBox ltboxNoOfDaysSinceFFC;
        private System.Windows.Forms.Panel pnlNoOfOverDischarge;
        private System.Windows.Forms.CheckBox cboxNoOfOverDischarge;
        private FlatButton fbtnNoOfOverDischarge;
        private LineTextBox ltboxNoOfOverDischarge;
        private System.Windows.Forms.Panel pnlNoOfHighLoad;
        private System.Windows.Forms.CheckBox cboxNoOfHighLoad;
        private FlatButton fbtnNoOfHighLoad;
        private LineTextBox ltboxNoOfHighLoad;
        private System.Windows.Forms.Panel pnlLengthOfStorage;
        private System.Windows.Forms.CheckBox cboxLengthOfStorage;
        private FlatButton fbtnLengthOfStorage;
        private LineTextBox ltboxLengthOfStorage;
        private System.Windows.Forms.Panel pnlModel;
        private System.Windows.Forms.CheckBox cboxModel;
        private System.Windows.Forms.ComboBox coboxModel;
        private System.Windows.Forms.Panel pnlSerialNumber;
        private System.Windows.Forms.ComboBox coboxSerialNumber;
        private System.Windows.Forms.CheckBox cboxSerialNumber;
        private System.Windows.Forms.Panel pnlUserId;
        private System.Windows.Forms.ComboBox coboxUserId;
        private System.Windows.Forms.CheckBox cboxUserId;
    }
}
