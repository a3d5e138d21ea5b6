namespace BMS
{
    partial class ChgrStatusView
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
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.Label lblStatus;
        private FlatButton fbtnMenu;
        private System.Windows.Forms.CheckBox cboxAutoUpdate;
        private FlatButton fbtnUpdateData;
        private System.Windows.Forms.FlowLayoutPanel flpnlChargerView;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChgrStatusView));
            this.pnlControl = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.fbtnMenu = new BMS.FlatButton();
            this.cboxAutoUpdate = new System.Windows.Forms.CheckBox();
            this.fbtnUpdateData = new BMS.FlatButton();
            this.flpnlChargerView = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControl
            // 
            resources.ApplyResources(this.pnlControl, "pnlControl");
            this.pnlControl.Controls.Add(this.lblStatus);
            this.pnlControl.Controls.Add(this.fbtnMenu);
            this.pnlControl.Controls.Add(this.cboxAutoUpdate);
            this.pnlControl.Controls.Add(this.fbtnUpdateData);
            this.pnlControl.Name = "pnlControl";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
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
            // cboxAutoUpdate
            // 
            resources.ApplyResources(this.cboxAutoUpdate, "cboxAutoUpdate");
            this.cboxAutoUpdate.Name = "cboxAutoUpdate";
            this.cboxAutoUpdate.UseVisualStyleBackColor = true;
            this.cboxAutoUpdate.CheckedChanged += new System.EventHandler(this.cboxAutoUpdate_CheckedChanged);
            // 
            // fbtnUpdateData
            // 
            resources.ApplyResources(this.fbtnUpdateData, "fbtnUpdateData");
            this.fbtnUpdateData.BackColor = System.Drawing.Color.LightSteelBlue;
            this.fbtnUpdateData.BackColorEnter = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnUpdateData.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            this.fbtnUpdateData.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.fbtnUpdateData.FlatAppearance.BorderSize = 0;
            this.fbtnUpdateData.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.fbtnUpdateData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fbtnUpdateData.ForeColorEnter = System.Drawing.SystemColors.ControlText;
            this.fbtnUpdateData.ForeColorLeave = System.Drawing.SystemColors.ControlText;
            this.fbtnUpdateData.Name = "fbtnUpdateData";
            this.fbtnUpdateData.UseVisualStyleBackColor = false;
            this.fbtnUpdateData.Click += new System.EventHandler(this.fbtnUpdateData_Click);
            // 
            // flpnlChargerView
            // 
            resources.ApplyResources(this.flpnlChargerView, "flpnlChargerView");
            this.flpnlChargerView.BackColor = System.Drawing.SystemColors.ControlDark;
            this.flpnlChargerView.Name = "flpnlChargerView";
            // 
            // ChgrStatusView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.flpnlChargerView);
            this.Controls.Add(this.pnlControl);
            this.Name = "ChgrStatusView";
            this.SizeChanged += new System.EventHandler(this.ChgrStatusView_SizeChanged);
            this.Resize += new System.EventHandler(this.ChgrStatusView_Resize);
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
