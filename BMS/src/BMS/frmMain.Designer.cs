namespace BMS {
	partial class frmMain {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlViewControl = new System.Windows.Forms.Panel();
			this.llabelHomePage = new System.Windows.Forms.LinkLabel();
			this.pboxLogoVALNORIX = new System.Windows.Forms.PictureBox();
			this.pboxLogoLandelor = new System.Windows.Forms.PictureBox();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.chgrStatusView = new BMS.ChgrStatusView();
			this.batteryDetailView = new BMS.BatteryDetailView();
			this.dischargeGraphView = new BMS.DischargeGraphView();
			this.dataBaseView = new BMS.DataBaseView();
			this.fbtnDatabase = new BMS.FlatButton();
			this.fbtnDischargeGraph = new BMS.FlatButton();
			this.fbtnBatteryDetail = new BMS.FlatButton();
			this.fbtnChgrStat = new BMS.FlatButton();
			this.pnlTop.SuspendLayout();
			this.pnlViewControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pboxLogoVALNORIX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxLogoLandelor)).BeginInit();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			resources.ApplyResources(this.pnlTop, "pnlTop");
			this.pnlTop.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.pnlTop.Controls.Add(this.pnlViewControl);
			this.pnlTop.Controls.Add(this.llabelHomePage);
			this.pnlTop.Controls.Add(this.pboxLogoVALNORIX);
			this.pnlTop.Controls.Add(this.pboxLogoLandelor);
			this.pnlTop.Name = "pnlTop";
			// 
			// pnlViewControl
			// 
			resources.ApplyResources(this.pnlViewControl, "pnlViewControl");
			this.pnlViewControl.Controls.Add(this.fbtnDatabase);
			this.pnlViewControl.Controls.Add(this.fbtnDischargeGraph);
			this.pnlViewControl.Controls.Add(this.fbtnBatteryDetail);
			this.pnlViewControl.Controls.Add(this.fbtnChgrStat);
			this.pnlViewControl.Name = "pnlViewControl";
			// 
			// llabelHomePage
			// 
			resources.ApplyResources(this.llabelHomePage, "llabelHomePage");
			this.llabelHomePage.LinkColor = System.Drawing.Color.White;
			this.llabelHomePage.Name = "llabelHomePage";
			this.llabelHomePage.TabStop = true;
			this.llabelHomePage.VisitedLinkColor = System.Drawing.Color.LightSteelBlue;
			this.llabelHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llabelHomePage_LinkClicked);
			// 
			// pboxLogoVALNORIX
			// 
			resources.ApplyResources(this.pboxLogoVALNORIX, "pboxLogoVALNORIX");
			this.pboxLogoVALNORIX.Name = "pboxLogoVALNORIX";
			this.pboxLogoVALNORIX.TabStop = false;
			// 
			// pboxLogoLandelor
			// 
			resources.ApplyResources(this.pboxLogoLandelor, "pboxLogoLandelor");
			this.pboxLogoLandelor.Name = "pboxLogoLandelor";
			this.pboxLogoLandelor.TabStop = false;
			// 
			// pnlMain
			// 
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Controls.Add(this.chgrStatusView);
			this.pnlMain.Controls.Add(this.batteryDetailView);
			this.pnlMain.Controls.Add(this.dischargeGraphView);
			this.pnlMain.Controls.Add(this.dataBaseView);
			this.pnlMain.Name = "pnlMain";
			// 
			// UpdateTimer
			// 
			this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
			// 
			// chgrStatusView
			// 
			resources.ApplyResources(this.chgrStatusView, "chgrStatusView");
			this.chgrStatusView.BackColor = System.Drawing.SystemColors.ControlLight;
			this.chgrStatusView.Name = "chgrStatusView";
			// 
			// batteryDetailView
			// 
			resources.ApplyResources(this.batteryDetailView, "batteryDetailView");
			this.batteryDetailView.BackColor = System.Drawing.SystemColors.ControlLight;
			this.batteryDetailView.Name = "batteryDetailView";
			// 
			// dischargeGraphView
			// 
			resources.ApplyResources(this.dischargeGraphView, "dischargeGraphView");
			this.dischargeGraphView.BackColor = System.Drawing.SystemColors.ControlLight;
			this.dischargeGraphView.Name = "dischargeGraphView";
			// 
			// dataBaseView
			// 
			resources.ApplyResources(this.dataBaseView, "dataBaseView");
			this.dataBaseView.BackColor = System.Drawing.SystemColors.ControlLight;
			this.dataBaseView.Name = "dataBaseView";
			// 
			// fbtnDatabase
			// 
			resources.ApplyResources(this.fbtnDatabase, "fbtnDatabase");
			this.fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnDatabase.BackColorEnter = System.Drawing.Color.LightSlateGray;
			this.fbtnDatabase.BackColorLeave = System.Drawing.Color.LightSlateGray;
			this.fbtnDatabase.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnDatabase.FlatAppearance.BorderSize = 0;
			this.fbtnDatabase.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 61, 169);
			this.fbtnDatabase.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.fbtnDatabase.ForeColorEnter = System.Drawing.SystemColors.ControlText;
			this.fbtnDatabase.ForeColorLeave = System.Drawing.SystemColors.ControlText;
			this.fbtnDatabase.Name = "fbtnDatabase";
			this.fbtnDatabase.UseVisualStyleBackColor = false;
			this.fbtnDatabase.Click += new System.EventHandler(this.fbtnPage_Click);
			// 
			// fbtnDischargeGraph
			// 
			resources.ApplyResources(this.fbtnDischargeGraph, "fbtnDischargeGraph");
			this.fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnDischargeGraph.BackColorEnter = System.Drawing.Color.LightSlateGray;
			this.fbtnDischargeGraph.BackColorLeave = System.Drawing.Color.LightSlateGray;
			this.fbtnDischargeGraph.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnDischargeGraph.FlatAppearance.BorderSize = 0;
			this.fbtnDischargeGraph.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 61, 169);
			this.fbtnDischargeGraph.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.fbtnDischargeGraph.ForeColorEnter = System.Drawing.SystemColors.ControlText;
			this.fbtnDischargeGraph.ForeColorLeave = System.Drawing.SystemColors.ControlText;
			this.fbtnDischargeGraph.Name = "fbtnDischargeGraph";
			this.fbtnDischargeGraph.UseVisualStyleBackColor = false;
			this.fbtnDischargeGraph.Click += new System.EventHandler(this.fbtnPage_Click);
			// 
			// fbtnBatteryDetail
			// 
			resources.ApplyResources(this.fbtnBatteryDetail, "fbtnBatteryDetail");
			this.fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnBatteryDetail.BackColorEnter = System.Drawing.Color.LightSlateGray;
			this.fbtnBatteryDetail.BackColorLeave = System.Drawing.Color.LightSlateGray;
			this.fbtnBatteryDetail.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnBatteryDetail.FlatAppearance.BorderSize = 0;
			this.fbtnBatteryDetail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 61, 169);
			this.fbtnBatteryDetail.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.fbtnBatteryDetail.ForeColorEnter = System.Drawing.SystemColors.ControlText;
			this.fbtnBatteryDetail.ForeColorLeave = System.Drawing.SystemColors.ControlText;
			this.fbtnBatteryDetail.Name = "fbtnBatteryDetail";
			this.fbtnBatteryDetail.UseVisualStyleBackColor = false;
			this.fbtnBatteryDetail.Click += new System.EventHandler(this.fbtnPage_Click);
			// 
			// fbtnChgrStat
			// 
			resources.ApplyResources(this.fbtnChgrStat, "fbtnChgrStat");
			this.fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnChgrStat.BackColorEnter = System.Drawing.Color.LightSlateGray;
			this.fbtnChgrStat.BackColorLeave = System.Drawing.Color.LightSlateGray;
			this.fbtnChgrStat.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 51, 141);
			this.fbtnChgrStat.FlatAppearance.BorderSize = 0;
			this.fbtnChgrStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 61, 169);
			this.fbtnChgrStat.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.fbtnChgrStat.ForeColorEnter = System.Drawing.SystemColors.ControlText;
			this.fbtnChgrStat.ForeColorLeave = System.Drawing.SystemColors.ControlText;
			this.fbtnChgrStat.Name = "fbtnChgrStat";
			this.fbtnChgrStat.UseVisualStyleBackColor = false;
			this.fbtnChgrStat.Click += new System.EventHandler(this.fbtnPage_Click);
			// 
			// frmMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.pnlTop);
			this.Name = "frmMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.pnlViewControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pboxLogoVALNORIX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pboxLogoLandelor)).EndInit();
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.PictureBox pboxLogoVALNORIX;
		private System.Windows.Forms.PictureBox pboxLogoLandelor;
		private System.Windows.Forms.LinkLabel llabelHomePage;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlViewControl;
		private FlatButton fbtnChgrStat;
		private FlatButton fbtnDatabase;
		private FlatButton fbtnDischargeGraph;
		private FlatButton fbtnBatteryDetail;
		private ChgrStatusView chgrStatusView;
		private BatteryDetailView batteryDetailView;
		private DischargeGraphView dischargeGraphView;
		private DataBaseView dataBaseView;
		private System.Windows.Forms.Timer UpdateTimer;
	}
}
