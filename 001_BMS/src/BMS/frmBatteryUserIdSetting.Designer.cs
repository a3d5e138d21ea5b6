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
            this.lblModelTitle.AutoSize = true;
            this.lblModelTitle.Location = new System.Drawing.Point(16, 18);
            this.lblModelTitle.Name = "lblModelTitle";
            this.lblModelTitle.Size = new System.Drawing.Size(80, 12);
            this.lblModelTitle.TabIndex = 0;
            this.lblModelTitle.Text = "Battery Model";
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(120, 18);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(0, 12);
            this.lblModel.TabIndex = 1;
            // 
            // lblSerialTitle
            // 
            this.lblSerialTitle.AutoSize = true;
            this.lblSerialTitle.Location = new System.Drawing.Point(16, 44);
            this.lblSerialTitle.Name = "lblSerialTitle";
            this.lblSerialTitle.Size = new System.Drawing.Size(80, 12);
            this.lblSerialTitle.TabIndex = 2;
            this.lblSerialTitle.Text = "Serial Number";
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(120, 44);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(0, 12);
            this.lblSerial.TabIndex = 3;
            // 
            // lblUserIdTitle
            // 
            this.lblUserIdTitle.AutoSize = true;
            this.lblUserIdTitle.Location = new System.Drawing.Point(16, 70);
            this.lblUserIdTitle.Name = "lblUserIdTitle";
            this.lblUserIdTitle.Size = new System.Drawing.Size(47, 12);
            this.lblUserIdTitle.TabIndex = 4;
            this.lblUserIdTitle.Text = "User ID";
            // 
            // tboxUserId
            // 
            this.tboxUserId.Location = new System.Drawing.Point(120, 67);
            this.tboxUserId.Name = "tboxUserId";
            this.tboxUserId.Size = new System.Drawing.Size(100, 19);
            this.tboxUserId.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(98, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(179, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmBatteryUserIdSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(270, 142);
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
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Battery userID setup";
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
