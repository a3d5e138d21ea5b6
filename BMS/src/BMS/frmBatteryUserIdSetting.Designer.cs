namespace BMS
{
    partial class frmBatteryUserIdSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBatteryUserIdSetting));
            this.lblModelTitle = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.lblSerialTitle = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblUserIdTitle = new System.Windows.Forms.Label();
            this.tboxUserId = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblModelTitle
            // 
            resources.ApplyResources(this.lblModelTitle, "lblModelTitle");
            this.lblModelTitle.Name = "lblModelTitle";
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            // 
            // lblSerialTitle
            // 
            resources.ApplyResources(this.lblSerialTitle, "lblSerialTitle");
            this.lblSerialTitle.Name = "lblSerialTitle";
            // 
            // lblSerial
            // 
            resources.ApplyResources(this.lblSerial, "lblSerial");
            this.lblSerial.Name = "lblSerial";
            // 
            // lblUserIdTitle
            // 
            resources.ApplyResources(this.lblUserIdTitle, "lblUserIdTitle");
            this.lblUserIdTitle.Name = "lblUserIdTitle";
            // 
            // tboxUserId
            // 
            resources.ApplyResources(this.tboxUserId, "tboxUserId");
            this.tboxUserId.Name = "tboxUserId";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmBatteryUserIdSetting
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tboxUserId);
            this.Controls.Add(this.lblUserIdTitle);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.lblSerialTitle);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.lblModelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatteryUserIdSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblModelTitle;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblSerialTitle;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblUserIdTitle;
        private System.Windows.Forms.TextBox tboxUserId;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
