using BMS.BmsView;
namespace BMS
{
    partial class BatteryDetailView
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryDetailView));
            this.splitContainerH = new System.Windows.Forms.SplitContainer();
            this.splitContainerV = new System.Windows.Forms.SplitContainer();
            this.pnlGraph = new System.Windows.Forms.Panel();
            this.lblGraph = new System.Windows.Forms.Label();
            this.pboxGraph = new System.Windows.Forms.PictureBox();
            this.lblSubGraphCap = new System.Windows.Forms.Label();
            this.lblGraphRatio = new System.Windows.Forms.Label();
            this.lblGraphPer = new System.Windows.Forms.Label();
            this.lblMainGraphCap = new System.Windows.Forms.Label();
            this.pnlDatabaseRecordTop = new System.Windows.Forms.Panel();
            this.lblDetailTitle = new System.Windows.Forms.Label();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.pnlBattery = new System.Windows.Forms.Panel();
            this.pnlModel = new System.Windows.Forms.Panel();
            this.lblModel = new System.Windows.Forms.Label();
            this.lblModelTitle = new System.Windows.Forms.Label();
            this.pnlSerial = new System.Windows.Forms.Panel();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblSerialTitle = new System.Windows.Forms.Label();
            this.ibDigitalView = new IBDigitalView();
            this.dgvRecordList = new DataGridViewEx();
            this.fbtnRecordList = new FlatButton();
            this.fbtnReset = new FlatButton();
            this.fbtnRecord = new FlatButton();
            this.fbtnMenu = new FlatButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerH)).BeginInit();
            this.splitContainerH.Panel1.SuspendLayout();
            this.splitContainerH.Panel2.SuspendLayout();
            this.splitContainerH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerV)).BeginInit();
            this.splitContainerV.Panel1.SuspendLayout();
            this.splitContainerV.Panel2.SuspendLayout();
            this.splitContainerV.SuspendLayout();
            this.pnlGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxGraph)).BeginInit();
            this.pnlDatabaseRecordTop.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.pnlBattery.SuspendLayout();
            this.pnlModel.SuspendLayout();
            this.pnlSerial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerH
            // 
            resources.ApplyResources(this.splitContainerH, "splitContainerH");
            this.splitContainerH.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerH.Name = "splitContainerH";
            // 
            // splitContainerH.Panel1
            // 
            resources.ApplyResources(this.splitContainerH.Panel1, "splitContainerH.Panel1");
            this.splitContainerH.Panel1.Controls.Add(this.splitContainerV);
            // 
            // splitContainerH.Panel2
            // 
            resources.ApplyResources(this.splitContainerH.Panel2, "splitContainerH.Panel2");
            this.splitContainerH.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerH.Panel2.Controls.Add(this.dgvRecordList);
            this.splitContainerH.Panel2.Controls.Add(this.pnlDatabaseRecordTop);
            // 
            // splitContainerV
            // 
            resources.ApplyResources(this.splitContainerV, "splitContainerV");
            this.splitContainerV.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerV.Name = "splitContainerV";
            // 
            // splitContainerV.Panel1
            // 
            resources.ApplyResources(this.splitContainerV.Panel1, "splitContainerV.Panel1");
            this.splitContainerV.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerV.Panel1.Controls.Add(this.ibDigitalView);
            // 
            // splitContainerV.Panel2
            // 
            resources.ApplyResources(this.splitContainerV.Panel2, "splitContainerV.Panel2");
            this.splitContainerV.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerV.Panel2.Controls.Add(this.pnlGraph);
            // 
            // pnlGraph
            // 
            resources.ApplyResources(this.pnlGraph, "pnlGraph");
            this.pnlGraph.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlGraph.Controls.Add(this.lblGraph);
            this.pnlGraph.Controls.Add(this.pboxGraph);
            this.pnlGraph.Controls.Add(this.lblSubGraphCap);
            this.pnlGraph.Controls.Add(this.lblGraphRatio);
            this.pnlGraph.Controls.Add(this.lblGraphPer);
            this.pnlGraph.Controls.Add(this.lblMainGraphCap);
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.Resize += new System.EventHandler(this.pnlGraph_Resize);
            // 
            // lblGraph
            // 
            resources.ApplyResources(this.lblGraph, "lblGraph");
            this.lblGraph.BackColor = System.Drawing.Color.Transparent;
            this.lblGraph.Name = "lblGraph";
            // 
            // pboxGraph
            // 
            resources.ApplyResources(this.pboxGraph, "pboxGraph");
            this.pboxGraph.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pboxGraph.Name = "pboxGraph";
            this.pboxGraph.TabStop = false;
            this.pboxGraph.DoubleClick += new System.EventHandler(this.pboxGraph_DoubleClick);
            // 
            // lblSubGraphCap
            // 
            resources.ApplyResources(this.lblSubGraphCap, "lblSubGraphCap");
            this.lblSubGraphCap.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblSubGraphCap.Name = "lblSubGraphCap";
            // 
            // lblGraphRatio
            // 
            resources.ApplyResources(this.lblGraphRatio, "lblGraphRatio");
            this.lblGraphRatio.Name = "lblGraphRatio";
            // 
            // lblGraphPer
            // 
            resources.ApplyResources(this.lblGraphPer, "lblGraphPer");
            this.lblGraphPer.Name = "lblGraphPer";
            // 
            // lblMainGraphCap
            // 
            resources.ApplyResources(this.lblMainGraphCap, "lblMainGraphCap");
            this.lblMainGraphCap.ForeColor = System.Drawing.Color.Red;
            this.lblMainGraphCap.Name = "lblMainGraphCap";
            // 
            // pnlDatabaseRecordTop
            // 
            resources.ApplyResources(this.pnlDatabaseRecordTop, "pnlDatabaseRecordTop");
            this.pnlDatabaseRecordTop.Controls.Add(this.fbtnRecordList);
            this.pnlDatabaseRecordTop.Name = "pnlDatabaseRecordTop";
            // 
            // lblDetailTitle
            // 
            resources.ApplyResources(this.lblDetailTitle, "lblDetailTitle");
            this.lblDetailTitle.Name = "lblDetailTitle";
            // 
            // pnlControl
            // 
            resources.ApplyResources(this.pnlControl, "pnlControl");
            this.pnlControl.Controls.Add(this.fbtnReset);
            this.pnlControl.Controls.Add(this.fbtnRecord);
            this.pnlControl.Controls.Add(this.pnlBattery);
            this.pnlControl.Controls.Add(this.fbtnMenu);
            this.pnlControl.Controls.Add(this.lblDetailTitle);
            this.pnlControl.Name = "pnlControl";
            // 
            // pnlBattery
            // 
            resources.ApplyResources(this.pnlBattery, "pnlBattery");
            this.pnlBattery.Controls.Add(this.pnlModel);
            this.pnlBattery.Controls.Add(this.pnlSerial);
            this.pnlBattery.Name = "pnlBattery";
            // 
            // pnlModel
            // 
            resources.ApplyResources(this.pnlModel, "pnlModel");
            this.pnlModel.BackColor = System.Drawing.SystemColors.Control;
            this.pnlModel.Controls.Add(this.lblModel);
            this.pnlModel.Controls.Add(this.lblModelTitle);
            this.pnlModel.Name = "pnlModel";
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            // 
            // lblModelTitle
            // 
            resources.ApplyResources(this.lblModelTitle, "lblModelTitle");
            this.lblModelTitle.Name = "lblModelTitle";
            // 
            // pnlSerial
            // 
            resources.ApplyResources(this.pnlSerial, "pnlSerial");
            this.pnlSerial.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSerial.Controls.Add(this.lblSerial);
            this.pnlSerial.Controls.Add(this.lblSerialTitle);
            this.pnlSerial.Name = "pnlSerial";
            // 
            // lblSerial
            // 
            resources.ApplyResources(this.lblSerial, "lblSerial");
            this.lblSerial.Name = "lblSerial";
            // 
            // lblSerialTitle
            // 
            resources.ApplyResources(this.lblSerialTitle, "lblSerialTitle");
            this.lblSerialTitle.Name = "lblSerialTitle";
            // 
            // ibDigitalView
            // 
            resources.ApplyResources(this.ibDigitalView, "ibDigitalView");
            this.ibDigitalView.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ibDigitalView.Name = "ibDigitalView";
            this.ibDigitalView.OptionVisible = true;
            this.ibDigitalView.UserIdText = "88888";
            // 
            // dgvRecordList
            // 
            resources.ApplyResources(this.dgvRecordList, "dgvRecordList");
            this.dgvRecordList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecordList.Name = "dgvRecordList";
            this.dgvRecordList.RowTemplate.Height = 21;
            // 
            // fbtnRecordList
            // 
            resources.ApplyResources(this.fbtnRecordList, "fbtnRecordList");
            this.fbtnRecordList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnRecordList.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRecordList.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnRecordList.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnRecordList.FlatAppearance.BorderSize = 0;
            this.fbtnRecordList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRecordList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnRecordList.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnRecordList.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnRecordList.Name = "fbtnRecordList";
            this.fbtnRecordList.UseVisualStyleBackColor = false;
            this.fbtnRecordList.Click += new System.EventHandler(this.fbtnRecordList_Click);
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
            // fbtnRecord
            // 
            resources.ApplyResources(this.fbtnRecord, "fbtnRecord");
            this.fbtnRecord.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnRecord.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRecord.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnRecord.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnRecord.FlatAppearance.BorderSize = 0;
            this.fbtnRecord.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnRecord.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnRecord.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnRecord.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnRecord.Name = "fbtnRecord";
            this.fbtnRecord.UseVisualStyleBackColor = false;
            this.fbtnRecord.Click += new System.EventHandler(this.fbtnRecord_Click);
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
            // BatteryDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.splitContainerH);
            this.Controls.Add(this.pnlControl);
            this.Name = "BatteryDetailView";
            this.Load += new System.EventHandler(this.BatteryDetailView_Load);
            this.splitContainerH.Panel1.ResumeLayout(false);
            this.splitContainerH.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerH)).EndInit();
            this.splitContainerH.ResumeLayout(false);
            this.splitContainerV.Panel1.ResumeLayout(false);
            this.splitContainerV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerV)).EndInit();
            this.splitContainerV.ResumeLayout(false);
            this.pnlGraph.ResumeLayout(false);
            this.pnlGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxGraph)).EndInit();
            this.pnlDatabaseRecordTop.ResumeLayout(false);
            this.pnlControl.ResumeLayout(false);
            this.pnlBattery.ResumeLayout(false);
            this.pnlModel.ResumeLayout(false);
            this.pnlModel.PerformLayout();
            this.pnlSerial.ResumeLayout(false);
            this.pnlSerial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblDetailTitle;
        private System.Windows.Forms.Panel pnlControl;
        private FlatButton fbtnMenu;
        private System.Windows.Forms.Panel pnlModel;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblModelTitle;
        private System.Windows.Forms.Panel pnlSerial;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblSerialTitle;
        private System.Windows.Forms.Panel pnlBattery;
        private System.Windows.Forms.SplitContainer splitContainerH;
        private System.Windows.Forms.SplitContainer splitContainerV;
        private FlatButton fbtnRecord;
        private DataGridViewEx dgvRecordList;
        private System.Windows.Forms.PictureBox pboxGraph;
        private System.Windows.Forms.Label lblSubGraphCap;
        private System.Windows.Forms.Label lblGraphPer;
        private System.Windows.Forms.Label lblMainGraphCap;
        private System.Windows.Forms.Label lblGraphRatio;
        private System.Windows.Forms.Panel pnlGraph;
        private FlatButton fbtnReset;
        private System.Windows.Forms.Label lblGraph;
        private System.Windows.Forms.Panel pnlDatabaseRecordTop;
        private FlatButton fbtnRecordList;
        private IBDigitalView ibDigitalView;
    }
}
