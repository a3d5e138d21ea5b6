namespace BMS.BmsView
{
    partial class ChgrPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChgrPanel));
            this.fbtnChgr = new BMS.FlatButton();
            this.gboxCh1 = new System.Windows.Forms.GroupBox();
            this.fbtnStat1 = new BMS.FlatButton();
            this.fbtnBatteryModel1 = new BMS.FlatButton();
            this.fbtnRcap1 = new BMS.FlatButton();
            this.fbtnTime1 = new BMS.FlatButton();
            this.fbtnAlarm1 = new BMS.FlatButton();
            this.fbtnBms1 = new BMS.FlatButton();
            this.fbtnGraph1 = new BMS.FlatButton();
            this.gboxCh2 = new System.Windows.Forms.GroupBox();
            this.fbtnStat2 = new BMS.FlatButton();
            this.fbtnBatteryModel2 = new BMS.FlatButton();
            this.fbtnRcap2 = new BMS.FlatButton();
            this.fbtnTime2 = new BMS.FlatButton();
            this.fbtnAlarm2 = new BMS.FlatButton();
            this.fbtnBms2 = new BMS.FlatButton();
            this.fbtnGraph2 = new BMS.FlatButton();
            this.gboxCh3 = new System.Windows.Forms.GroupBox();
            this.fbtnStat3 = new BMS.FlatButton();
            this.fbtnBatteryModel3 = new BMS.FlatButton();
            this.fbtnRcap3 = new BMS.FlatButton();
            this.fbtnTime3 = new BMS.FlatButton();
            this.fbtnAlarm3 = new BMS.FlatButton();
            this.fbtnBms3 = new BMS.FlatButton();
            this.fbtnGraph3 = new BMS.FlatButton();
            this.gboxCh4 = new System.Windows.Forms.GroupBox();
            this.fbtnStat4 = new BMS.FlatButton();
            this.fbtnBatteryModel4 = new BMS.FlatButton();
            this.fbtnRcap4 = new BMS.FlatButton();
            this.fbtnTime4 = new BMS.FlatButton();
            this.fbtnAlarm4 = new BMS.FlatButton();
            this.fbtnBms4 = new BMS.FlatButton();
            this.fbtnGraph4 = new BMS.FlatButton();
            this.gboxCh1.SuspendLayout();
            this.gboxCh2.SuspendLayout();
            this.gboxCh3.SuspendLayout();
            this.gboxCh4.SuspendLayout();
            this.SuspendLayout();
            // 
            // fbtnChgr
            // 
            resources.ApplyResources(this.fbtnChgr, "fbtnChgr");
            this.fbtnChgr.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnChgr.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnChgr.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnChgr.FlatAppearance.BorderSize = 0;
            this.fbtnChgr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnChgr.Name = "fbtnChgr";
            this.fbtnChgr.UseVisualStyleBackColor = false;
            // 
            // gboxCh1
            // 
            resources.ApplyResources(this.gboxCh1, "gboxCh1");
            this.gboxCh1.Controls.Add(this.fbtnStat1);
            this.gboxCh1.Controls.Add(this.fbtnBatteryModel1);
            this.gboxCh1.Controls.Add(this.fbtnRcap1);
            this.gboxCh1.Controls.Add(this.fbtnTime1);
            this.gboxCh1.Controls.Add(this.fbtnAlarm1);
            this.gboxCh1.Controls.Add(this.fbtnBms1);
            this.gboxCh1.Controls.Add(this.fbtnGraph1);
            this.gboxCh1.Name = "gboxCh1";
            this.gboxCh1.TabStop = false;
            // 
            // fbtnStat1
            // 
            resources.ApplyResources(this.fbtnStat1, "fbtnStat1");
            this.fbtnStat1.FlatAppearance.BorderSize = 0;
            this.fbtnStat1.Name = "fbtnStat1";
            // 
            // fbtnBatteryModel1
            // 
            resources.ApplyResources(this.fbtnBatteryModel1, "fbtnBatteryModel1");
            this.fbtnBatteryModel1.FlatAppearance.BorderSize = 0;
            this.fbtnBatteryModel1.Name = "fbtnBatteryModel1";
            // 
            // fbtnRcap1
            // 
            resources.ApplyResources(this.fbtnRcap1, "fbtnRcap1");
            this.fbtnRcap1.FlatAppearance.BorderSize = 0;
            this.fbtnRcap1.Name = "fbtnRcap1";
            // 
            // fbtnTime1
            // 
            resources.ApplyResources(this.fbtnTime1, "fbtnTime1");
            this.fbtnTime1.FlatAppearance.BorderSize = 0;
            this.fbtnTime1.Name = "fbtnTime1";
            // 
            // fbtnAlarm1
            // 
            resources.ApplyResources(this.fbtnAlarm1, "fbtnAlarm1");
            this.fbtnAlarm1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm1.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm1.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm1.FlatAppearance.BorderSize = 0;
            this.fbtnAlarm1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm1.Image = global::BMS.Properties.Resources.btn_info;
            this.fbtnAlarm1.Name = "fbtnAlarm1";
            this.fbtnAlarm1.UseVisualStyleBackColor = false;
            // 
            // fbtnBms1
            // 
            resources.ApplyResources(this.fbtnBms1, "fbtnBms1");
            this.fbtnBms1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms1.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms1.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms1.FlatAppearance.BorderSize = 0;
            this.fbtnBms1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms1.Image = global::BMS.Properties.Resources.btn_bms;
            this.fbtnBms1.Name = "fbtnBms1";
            this.fbtnBms1.UseVisualStyleBackColor = false;
            // 
            // fbtnGraph1
            // 
            resources.ApplyResources(this.fbtnGraph1, "fbtnGraph1");
            this.fbtnGraph1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph1.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph1.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph1.FlatAppearance.BorderSize = 0;
            this.fbtnGraph1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph1.Image = global::BMS.Properties.Resources.btn_grp;
            this.fbtnGraph1.Name = "fbtnGraph1";
            this.fbtnGraph1.UseVisualStyleBackColor = false;
            // 
            // gboxCh2
            // 
            resources.ApplyResources(this.gboxCh2, "gboxCh2");
            this.gboxCh2.Controls.Add(this.fbtnStat2);
            this.gboxCh2.Controls.Add(this.fbtnBatteryModel2);
            this.gboxCh2.Controls.Add(this.fbtnRcap2);
            this.gboxCh2.Controls.Add(this.fbtnTime2);
            this.gboxCh2.Controls.Add(this.fbtnAlarm2);
            this.gboxCh2.Controls.Add(this.fbtnBms2);
            this.gboxCh2.Controls.Add(this.fbtnGraph2);
            this.gboxCh2.Name = "gboxCh2";
            this.gboxCh2.TabStop = false;
            // 
            // fbtnStat2
            // 
            resources.ApplyResources(this.fbtnStat2, "fbtnStat2");
            this.fbtnStat2.FlatAppearance.BorderSize = 0;
            this.fbtnStat2.Name = "fbtnStat2";
            // 
            // fbtnBatteryModel2
            // 
            resources.ApplyResources(this.fbtnBatteryModel2, "fbtnBatteryModel2");
            this.fbtnBatteryModel2.FlatAppearance.BorderSize = 0;
            this.fbtnBatteryModel2.Name = "fbtnBatteryModel2";
            // 
            // fbtnRcap2
            // 
            resources.ApplyResources(this.fbtnRcap2, "fbtnRcap2");
            this.fbtnRcap2.FlatAppearance.BorderSize = 0;
            this.fbtnRcap2.Name = "fbtnRcap2";
            // 
            // fbtnTime2
            // 
            resources.ApplyResources(this.fbtnTime2, "fbtnTime2");
            this.fbtnTime2.FlatAppearance.BorderSize = 0;
            this.fbtnTime2.Name = "fbtnTime2";
            // 
            // fbtnAlarm2
            // 
            resources.ApplyResources(this.fbtnAlarm2, "fbtnAlarm2");
            this.fbtnAlarm2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm2.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm2.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm2.FlatAppearance.BorderSize = 0;
            this.fbtnAlarm2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm2.Image = global::BMS.Properties.Resources.btn_info;
            this.fbtnAlarm2.Name = "fbtnAlarm2";
            this.fbtnAlarm2.UseVisualStyleBackColor = false;
            // 
            // fbtnBms2
            // 
            resources.ApplyResources(this.fbtnBms2, "fbtnBms2");
            this.fbtnBms2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms2.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms2.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms2.FlatAppearance.BorderSize = 0;
            this.fbtnBms2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms2.Image = global::BMS.Properties.Resources.btn_bms;
            this.fbtnBms2.Name = "fbtnBms2";
            this.fbtnBms2.UseVisualStyleBackColor = false;
            // 
            // fbtnGraph2
            // 
            resources.ApplyResources(this.fbtnGraph2, "fbtnGraph2");
            this.fbtnGraph2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph2.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph2.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph2.FlatAppearance.BorderSize = 0;
            this.fbtnGraph2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph2.Image = global::BMS.Properties.Resources.btn_grp;
            this.fbtnGraph2.Name = "fbtnGraph2";
            this.fbtnGraph2.UseVisualStyleBackColor = false;
            // 
            // gboxCh3
            // 
            resources.ApplyResources(this.gboxCh3, "gboxCh3");
            this.gboxCh3.Controls.Add(this.fbtnStat3);
            this.gboxCh3.Controls.Add(this.fbtnBatteryModel3);
            this.gboxCh3.Controls.Add(this.fbtnRcap3);
            this.gboxCh3.Controls.Add(this.fbtnTime3);
            this.gboxCh3.Controls.Add(this.fbtnAlarm3);
            this.gboxCh3.Controls.Add(this.fbtnBms3);
            this.gboxCh3.Controls.Add(this.fbtnGraph3);
            this.gboxCh3.Name = "gboxCh3";
            this.gboxCh3.TabStop = false;
            // 
            // fbtnStat3
            // 
            resources.ApplyResources(this.fbtnStat3, "fbtnStat3");
            this.fbtnStat3.FlatAppearance.BorderSize = 0;
            this.fbtnStat3.Name = "fbtnStat3";
            // 
            // fbtnBatteryModel3
            // 
            resources.ApplyResources(this.fbtnBatteryModel3, "fbtnBatteryModel3");
            this.fbtnBatteryModel3.FlatAppearance.BorderSize = 0;
            this.fbtnBatteryModel3.Name = "fbtnBatteryModel3";
            // 
            // fbtnRcap3
            // 
            resources.ApplyResources(this.fbtnRcap3, "fbtnRcap3");
            this.fbtnRcap3.FlatAppearance.BorderSize = 0;
            this.fbtnRcap3.Name = "fbtnRcap3";
            // 
            // fbtnTime3
            // 
            resources.ApplyResources(this.fbtnTime3, "fbtnTime3");
            this.fbtnTime3.FlatAppearance.BorderSize = 0;
            this.fbtnTime3.Name = "fbtnTime3";
            // 
            // fbtnAlarm3
            // 
            resources.ApplyResources(this.fbtnAlarm3, "fbtnAlarm3");
            this.fbtnAlarm3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm3.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm3.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm3.FlatAppearance.BorderSize = 0;
            this.fbtnAlarm3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm3.Image = global::BMS.Properties.Resources.btn_info;
            this.fbtnAlarm3.Name = "fbtnAlarm3";
            this.fbtnAlarm3.UseVisualStyleBackColor = false;
            // 
            // fbtnBms3
            // 
            resources.ApplyResources(this.fbtnBms3, "fbtnBms3");
            this.fbtnBms3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms3.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms3.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms3.FlatAppearance.BorderSize = 0;
            this.fbtnBms3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms3.Image = global::BMS.Properties.Resources.btn_bms;
            this.fbtnBms3.Name = "fbtnBms3";
            this.fbtnBms3.UseVisualStyleBackColor = false;
            // 
            // fbtnGraph3
            // 
            resources.ApplyResources(this.fbtnGraph3, "fbtnGraph3");
            this.fbtnGraph3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph3.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph3.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph3.FlatAppearance.BorderSize = 0;
            this.fbtnGraph3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph3.Image = global::BMS.Properties.Resources.btn_grp;
            this.fbtnGraph3.Name = "fbtnGraph3";
            this.fbtnGraph3.UseVisualStyleBackColor = false;
            // 
            // gboxCh4
            // 
            resources.ApplyResources(this.gboxCh4, "gboxCh4");
            this.gboxCh4.Controls.Add(this.fbtnStat4);
            this.gboxCh4.Controls.Add(this.fbtnBatteryModel4);
            this.gboxCh4.Controls.Add(this.fbtnRcap4);
            this.gboxCh4.Controls.Add(this.fbtnTime4);
            this.gboxCh4.Controls.Add(this.fbtnAlarm4);
            this.gboxCh4.Controls.Add(this.fbtnBms4);
            this.gboxCh4.Controls.Add(this.fbtnGraph4);
            this.gboxCh4.Name = "gboxCh4";
            this.gboxCh4.TabStop = false;
            // 
            // fbtnStat4
            // 
            resources.ApplyResources(this.fbtnStat4, "fbtnStat4");
            this.fbtnStat4.FlatAppearance.BorderSize = 0;
            this.fbtnStat4.Name = "fbtnStat4";
            // 
            // fbtnBatteryModel4
            // 
            resources.ApplyResources(this.fbtnBatteryModel4, "fbtnBatteryModel4");
            this.fbtnBatteryModel4.FlatAppearance.BorderSize = 0;
            this.fbtnBatteryModel4.Name = "fbtnBatteryModel4";
            // 
            // fbtnRcap4
            // 
            resources.ApplyResources(this.fbtnRcap4, "fbtnRcap4");
            this.fbtnRcap4.FlatAppearance.BorderSize = 0;
            this.fbtnRcap4.Name = "fbtnRcap4";
            // 
            // fbtnTime4
            // 
            resources.ApplyResources(this.fbtnTime4, "fbtnTime4");
            this.fbtnTime4.FlatAppearance.BorderSize = 0;
            this.fbtnTime4.Name = "fbtnTime4";
            // 
            // fbtnAlarm4
            // 
            resources.ApplyResources(this.fbtnAlarm4, "fbtnAlarm4");
            this.fbtnAlarm4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm4.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm4.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnAlarm4.FlatAppearance.BorderSize = 0;
            this.fbtnAlarm4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnAlarm4.Image = global::BMS.Properties.Resources.btn_info;
            this.fbtnAlarm4.Name = "fbtnAlarm4";
            this.fbtnAlarm4.UseVisualStyleBackColor = false;
            // 
            // fbtnBms4
            // 
            resources.ApplyResources(this.fbtnBms4, "fbtnBms4");
            this.fbtnBms4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms4.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms4.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnBms4.FlatAppearance.BorderSize = 0;
            this.fbtnBms4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnBms4.Image = global::BMS.Properties.Resources.btn_bms;
            this.fbtnBms4.Name = "fbtnBms4";
            this.fbtnBms4.UseVisualStyleBackColor = false;
            // 
            // fbtnGraph4
            // 
            resources.ApplyResources(this.fbtnGraph4, "fbtnGraph4");
            this.fbtnGraph4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph4.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph4.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnGraph4.FlatAppearance.BorderSize = 0;
            this.fbtnGraph4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnGraph4.Image = global::BMS.Properties.Resources.btn_grp;
            this.fbtnGraph4.Name = "fbtnGraph4";
            this.fbtnGraph4.UseVisualStyleBackColor = false;
            // 
            // ChgrPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.gboxCh4);
            this.Controls.Add(this.gboxCh3);
            this.Controls.Add(this.gboxCh2);
            this.Controls.Add(this.gboxCh1);
            this.Controls.Add(this.fbtnChgr);
            this.Name = "ChgrPanel";
            this.gboxCh1.ResumeLayout(false);
            this.gboxCh2.ResumeLayout(false);
            this.gboxCh3.ResumeLayout(false);
            this.gboxCh4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public FlatButton fbtnChgr;
        private System.Windows.Forms.GroupBox gboxCh1;
        private FlatButton fbtnStat1;
        private FlatButton fbtnBatteryModel1;
        private FlatButton fbtnRcap1;
        private FlatButton fbtnTime1;
        private FlatButton fbtnAlarm1;
        private FlatButton fbtnBms1;
        private FlatButton fbtnGraph1;
        private System.Windows.Forms.GroupBox gboxCh2;
        private FlatButton fbtnStat2;
        private FlatButton fbtnBatteryModel2;
        private FlatButton fbtnRcap2;
        private FlatButton fbtnTime2;
        private FlatButton fbtnAlarm2;
        private FlatButton fbtnBms2;
        private FlatButton fbtnGraph2;
        private System.Windows.Forms.GroupBox gboxCh3;
        private FlatButton fbtnStat3;
        private FlatButton fbtnBatteryModel3;
        private FlatButton fbtnRcap3;
        private FlatButton fbtnTime3;
        private FlatButton fbtnAlarm3;
        private FlatButton fbtnBms3;
        private FlatButton fbtnGraph3;
        private System.Windows.Forms.GroupBox gboxCh4;
        private FlatButton fbtnStat4;
        private FlatButton fbtnBatteryModel4;
        private FlatButton fbtnRcap4;
        private FlatButton fbtnTime4;
        private FlatButton fbtnAlarm4;
        private FlatButton fbtnBms4;
        private FlatButton fbtnGraph4;
    }
}
