namespace BMS
{
    partial class frmChgrSettings
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChgrSettings));
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tBoxDisPowCh1 = new System.Windows.Forms.TextBox();
            this.tBoxDisEndVolCh1 = new System.Windows.Forms.TextBox();
            this.tBoxDisEndVolCh2 = new System.Windows.Forms.TextBox();
            this.tBoxDisPowCh2 = new System.Windows.Forms.TextBox();
            this.tBoxDisEndVolCh3 = new System.Windows.Forms.TextBox();
            this.tBoxDisPowCh3 = new System.Windows.Forms.TextBox();
            this.tBoxDisEndVolCh4 = new System.Windows.Forms.TextBox();
            this.tBoxDisPowCh4 = new System.Windows.Forms.TextBox();
            this.lblDisPowRange = new System.Windows.Forms.Label();
            this.lblDisEndVolRange = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tBoxChIdCh1 = new System.Windows.Forms.TextBox();
            this.tBoxChIdCh2 = new System.Windows.Forms.TextBox();
            this.tBoxChIdCh3 = new System.Windows.Forms.TextBox();
            this.tBoxChIdCh4 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gBoxDischgSetting = new System.Windows.Forms.GroupBox();
            this.cBoxAllCharger = new System.Windows.Forms.CheckBox();
            this.lblDisSetting4 = new System.Windows.Forms.Label();
            this.lblDisSetting3 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblChID4 = new System.Windows.Forms.Label();
            this.lblChID3 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tBoxModel = new System.Windows.Forms.TextBox();
            this.tBoxSerial = new System.Windows.Forms.TextBox();
            this.lblVer = new System.Windows.Forms.Label();
            this.tBoxVer = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tBoxChgrId = new System.Windows.Forms.TextBox();
            this.gBoxDischgSetting.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tBoxDisPowCh1
            // 
            resources.ApplyResources(this.tBoxDisPowCh1, "tBoxDisPowCh1");
            this.tBoxDisPowCh1.Name = "tBoxDisPowCh1";
            this.tBoxDisPowCh1.TextChanged += new System.EventHandler(this.tBoxDisPow_TextChanged);
            this.tBoxDisPowCh1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisEndVolCh1
            // 
            resources.ApplyResources(this.tBoxDisEndVolCh1, "tBoxDisEndVolCh1");
            this.tBoxDisEndVolCh1.Name = "tBoxDisEndVolCh1";
            this.tBoxDisEndVolCh1.TextChanged += new System.EventHandler(this.tBoxDisEndVol_TextChanged);
            this.tBoxDisEndVolCh1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisEndVolCh2
            // 
            resources.ApplyResources(this.tBoxDisEndVolCh2, "tBoxDisEndVolCh2");
            this.tBoxDisEndVolCh2.Name = "tBoxDisEndVolCh2";
            this.tBoxDisEndVolCh2.TextChanged += new System.EventHandler(this.tBoxDisEndVol_TextChanged);
            this.tBoxDisEndVolCh2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisPowCh2
            // 
            resources.ApplyResources(this.tBoxDisPowCh2, "tBoxDisPowCh2");
            this.tBoxDisPowCh2.Name = "tBoxDisPowCh2";
            this.tBoxDisPowCh2.TextChanged += new System.EventHandler(this.tBoxDisPow_TextChanged);
            this.tBoxDisPowCh2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisEndVolCh3
            // 
            resources.ApplyResources(this.tBoxDisEndVolCh3, "tBoxDisEndVolCh3");
            this.tBoxDisEndVolCh3.Name = "tBoxDisEndVolCh3";
            this.tBoxDisEndVolCh3.TextChanged += new System.EventHandler(this.tBoxDisEndVol_TextChanged);
            this.tBoxDisEndVolCh3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisPowCh3
            // 
            resources.ApplyResources(this.tBoxDisPowCh3, "tBoxDisPowCh3");
            this.tBoxDisPowCh3.Name = "tBoxDisPowCh3";
            this.tBoxDisPowCh3.TextChanged += new System.EventHandler(this.tBoxDisPow_TextChanged);
            this.tBoxDisPowCh3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisEndVolCh4
            // 
            resources.ApplyResources(this.tBoxDisEndVolCh4, "tBoxDisEndVolCh4");
            this.tBoxDisEndVolCh4.Name = "tBoxDisEndVolCh4";
            this.tBoxDisEndVolCh4.TextChanged += new System.EventHandler(this.tBoxDisEndVol_TextChanged);
            this.tBoxDisEndVolCh4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxDisPowCh4
            // 
            resources.ApplyResources(this.tBoxDisPowCh4, "tBoxDisPowCh4");
            this.tBoxDisPowCh4.Name = "tBoxDisPowCh4";
            this.tBoxDisPowCh4.TextChanged += new System.EventHandler(this.tBoxDisPow_TextChanged);
            this.tBoxDisPowCh4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // lblDisPowRange
            // 
            resources.ApplyResources(this.lblDisPowRange, "lblDisPowRange");
            this.lblDisPowRange.Name = "lblDisPowRange";
            // 
            // lblDisEndVolRange
            // 
            resources.ApplyResources(this.lblDisEndVolRange, "lblDisEndVolRange");
            this.lblDisEndVolRange.Name = "lblDisEndVolRange";
            // 
            // btnSetup
            // 
            resources.ApplyResources(this.btnSetup, "btnSetup");
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tBoxChIdCh1
            // 
            resources.ApplyResources(this.tBoxChIdCh1, "tBoxChIdCh1");
            this.tBoxChIdCh1.Name = "tBoxChIdCh1";
            this.tBoxChIdCh1.TextChanged += new System.EventHandler(this.tBoxChId_TextChanged);
            this.tBoxChIdCh1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxChIdCh2
            // 
            resources.ApplyResources(this.tBoxChIdCh2, "tBoxChIdCh2");
            this.tBoxChIdCh2.Name = "tBoxChIdCh2";
            this.tBoxChIdCh2.TextChanged += new System.EventHandler(this.tBoxChId_TextChanged);
            this.tBoxChIdCh2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxChIdCh3
            // 
            resources.ApplyResources(this.tBoxChIdCh3, "tBoxChIdCh3");
            this.tBoxChIdCh3.Name = "tBoxChIdCh3";
            this.tBoxChIdCh3.TextChanged += new System.EventHandler(this.tBoxChId_TextChanged);
            this.tBoxChIdCh3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // tBoxChIdCh4
            // 
            resources.ApplyResources(this.tBoxChIdCh4, "tBoxChIdCh4");
            this.tBoxChIdCh4.Name = "tBoxChIdCh4";
            this.tBoxChIdCh4.TextChanged += new System.EventHandler(this.tBoxChId_TextChanged);
            this.tBoxChIdCh4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // gBoxDischgSetting
            // 
            resources.ApplyResources(this.gBoxDischgSetting, "gBoxDischgSetting");
            this.gBoxDischgSetting.Controls.Add(this.cBoxAllCharger);
            this.gBoxDischgSetting.Controls.Add(this.lblDisSetting4);
            this.gBoxDischgSetting.Controls.Add(this.lblDisSetting3);
            this.gBoxDischgSetting.Controls.Add(this.label9);
            this.gBoxDischgSetting.Controls.Add(this.label8);
            this.gBoxDischgSetting.Controls.Add(this.label6);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisEndVolCh2);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisPowCh3);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisPowCh2);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisEndVolCh3);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisEndVolCh1);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisPowCh4);
            this.gBoxDischgSetting.Controls.Add(this.lblDisPowRange);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisEndVolCh4);
            this.gBoxDischgSetting.Controls.Add(this.tBoxDisPowCh1);
            this.gBoxDischgSetting.Controls.Add(this.label5);
            this.gBoxDischgSetting.Controls.Add(this.lblDisEndVolRange);
            this.gBoxDischgSetting.Name = "gBoxDischgSetting";
            this.gBoxDischgSetting.TabStop = false;
            // 
            // cBoxAllCharger
            // 
            resources.ApplyResources(this.cBoxAllCharger, "cBoxAllCharger");
            this.cBoxAllCharger.Name = "cBoxAllCharger";
            this.cBoxAllCharger.UseVisualStyleBackColor = true;
            // 
            // lblDisSetting4
            // 
            resources.ApplyResources(this.lblDisSetting4, "lblDisSetting4");
            this.lblDisSetting4.Name = "lblDisSetting4";
            // 
            // lblDisSetting3
            // 
            resources.ApplyResources(this.lblDisSetting3, "lblDisSetting3");
            this.lblDisSetting3.Name = "lblDisSetting3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.lblChID4);
            this.groupBox2.Controls.Add(this.lblChID3);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.tBoxChIdCh4);
            this.groupBox2.Controls.Add(this.tBoxChIdCh1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tBoxChIdCh2);
            this.groupBox2.Controls.Add(this.tBoxChIdCh3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblChID4
            // 
            resources.ApplyResources(this.lblChID4, "lblChID4");
            this.lblChID4.Name = "lblChID4";
            // 
            // lblChID3
            // 
            resources.ApplyResources(this.lblChID3, "lblChID3");
            this.lblChID3.Name = "lblChID3";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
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
            // tBoxModel
            // 
            resources.ApplyResources(this.tBoxModel, "tBoxModel");
            this.tBoxModel.Name = "tBoxModel";
            this.tBoxModel.ReadOnly = true;
            this.tBoxModel.ShortcutsEnabled = false;
            this.tBoxModel.TabStop = false;
            // 
            // tBoxSerial
            // 
            resources.ApplyResources(this.tBoxSerial, "tBoxSerial");
            this.tBoxSerial.Name = "tBoxSerial";
            this.tBoxSerial.ReadOnly = true;
            this.tBoxSerial.ShortcutsEnabled = false;
            this.tBoxSerial.TabStop = false;
            // 
            // lblVer
            // 
            resources.ApplyResources(this.lblVer, "lblVer");
            this.lblVer.Name = "lblVer";
            // 
            // tBoxVer
            // 
            resources.ApplyResources(this.tBoxVer, "tBoxVer");
            this.tBoxVer.Name = "tBoxVer";
            this.tBoxVer.ReadOnly = true;
            this.tBoxVer.ShortcutsEnabled = false;
            this.tBoxVer.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tBoxChgrId);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tBoxChgrId
            // 
            resources.ApplyResources(this.tBoxChgrId, "tBoxChgrId");
            this.tBoxChgrId.Name = "tBoxChgrId";
            this.tBoxChgrId.TextChanged += new System.EventHandler(this.tBoxChgrId_TextChanged);
            this.tBoxChgrId.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tBox_MouseDown);
            // 
            // frmChgrSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tBoxVer);
            this.Controls.Add(this.lblVer);
            this.Controls.Add(this.tBoxSerial);
            this.Controls.Add(this.tBoxModel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gBoxDischgSetting);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSetup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChgrSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.gBoxDischgSetting.ResumeLayout(false);
            this.gBoxDischgSetting.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tBoxDisPowCh1;
        private System.Windows.Forms.TextBox tBoxDisEndVolCh1;
        private System.Windows.Forms.TextBox tBoxDisEndVolCh2;
        private System.Windows.Forms.TextBox tBoxDisPowCh2;
        private System.Windows.Forms.TextBox tBoxDisEndVolCh3;
        private System.Windows.Forms.TextBox tBoxDisPowCh3;
        private System.Windows.Forms.TextBox tBoxDisEndVolCh4;
        private System.Windows.Forms.TextBox tBoxDisPowCh4;
        private System.Windows.Forms.Label lblDisPowRange;
        private System.Windows.Forms.Label lblDisEndVolRange;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tBoxChIdCh1;
        private System.Windows.Forms.TextBox tBoxChIdCh2;
        private System.Windows.Forms.TextBox tBoxChIdCh3;
        private System.Windows.Forms.TextBox tBoxChIdCh4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gBoxDischgSetting;
        private System.Windows.Forms.CheckBox cBoxAllCharger;
        private System.Windows.Forms.Label lblDisSetting4;
        private System.Windows.Forms.Label lblDisSetting3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblChID4;
        private System.Windows.Forms.Label lblChID3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tBoxModel;
        private System.Windows.Forms.TextBox tBoxSerial;
        private System.Windows.Forms.Label lblVer;
        private System.Windows.Forms.TextBox tBoxVer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tBoxChgrId;
    }
}
