namespace BMS
{
    partial class frmAdapterList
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdapterList));
            this.lvAdapters = new System.Windows.Forms.ListView();
            this.chHostName = new System.Windows.Forms.ColumnHeader();
            this.chModel = new System.Windows.Forms.ColumnHeader();
            this.chSerial = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chRegistered = new System.Windows.Forms.ColumnHeader();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.gboxNetwork = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tboxName = new System.Windows.Forms.TextBox();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.tboxIpAddress = new System.Windows.Forms.TextBox();
            this.lblNetmask = new System.Windows.Forms.Label();
            this.tboxNetmask = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.tboxGateway = new System.Windows.Forms.TextBox();
            this.lblDns = new System.Windows.Forms.Label();
            this.tboxDns = new System.Windows.Forms.TextBox();
            this.cboxDhcp = new System.Windows.Forms.CheckBox();
            this.lblSsid = new System.Windows.Forms.Label();
            this.tboxSsid = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tboxPassword = new System.Windows.Forms.TextBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.gboxNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvAdapters
            // 
            resources.ApplyResources(this.lvAdapters, "lvAdapters");
            this.lvAdapters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHostName,
            this.chModel,
            this.chSerial,
            this.chName,
            this.chRegistered});
            this.lvAdapters.FullRowSelect = true;
            this.lvAdapters.HideSelection = false;
            this.lvAdapters.MultiSelect = false;
            this.lvAdapters.Name = "lvAdapters";
            this.lvAdapters.UseCompatibleStateImageBehavior = false;
            this.lvAdapters.View = System.Windows.Forms.View.Details;
            this.lvAdapters.SelectedIndexChanged += new System.EventHandler(this.lvAdapters_SelectedIndexChanged);
            // 
            // chHostName
            // 
            resources.ApplyResources(this.chHostName, "chHostName");
            // 
            // chModel
            // 
            resources.ApplyResources(this.chModel, "chModel");
            // 
            // chSerial
            // 
            resources.ApplyResources(this.chSerial, "chSerial");
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // chRegistered
            // 
            resources.ApplyResources(this.chRegistered, "chRegistered");
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // gboxNetwork
            // 
            resources.ApplyResources(this.gboxNetwork, "gboxNetwork");
            this.gboxNetwork.Controls.Add(this.lblName);
            this.gboxNetwork.Controls.Add(this.tboxName);
            this.gboxNetwork.Controls.Add(this.lblIpAddress);
            this.gboxNetwork.Controls.Add(this.tboxIpAddress);
            this.gboxNetwork.Controls.Add(this.lblNetmask);
            this.gboxNetwork.Controls.Add(this.tboxNetmask);
            this.gboxNetwork.Controls.Add(this.lblGateway);
            this.gboxNetwork.Controls.Add(this.tboxGateway);
            this.gboxNetwork.Controls.Add(this.lblDns);
            this.gboxNetwork.Controls.Add(this.tboxDns);
            this.gboxNetwork.Controls.Add(this.cboxDhcp);
            this.gboxNetwork.Controls.Add(this.lblSsid);
            this.gboxNetwork.Controls.Add(this.tboxSsid);
            this.gboxNetwork.Controls.Add(this.lblPassword);
            this.gboxNetwork.Controls.Add(this.tboxPassword);
            this.gboxNetwork.Controls.Add(this.btnRead);
            this.gboxNetwork.Controls.Add(this.btnWrite);
            this.gboxNetwork.Name = "gboxNetwork";
            this.gboxNetwork.TabStop = false;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // tboxName
            // 
            resources.ApplyResources(this.tboxName, "tboxName");
            this.tboxName.Name = "tboxName";
            // 
            // lblIpAddress
            // 
            resources.ApplyResources(this.lblIpAddress, "lblIpAddress");
            this.lblIpAddress.Name = "lblIpAddress";
            // 
            // tboxIpAddress
            // 
            resources.ApplyResources(this.tboxIpAddress, "tboxIpAddress");
            this.tboxIpAddress.Name = "tboxIpAddress";
            // 
            // lblNetmask
            // 
            resources.ApplyResources(this.lblNetmask, "lblNetmask");
            this.lblNetmask.Name = "lblNetmask";
            // 
            // tboxNetmask
            // 
            resources.ApplyResources(this.tboxNetmask, "tboxNetmask");
            this.tboxNetmask.Name = "tboxNetmask";
            // 
            // lblGateway
            // 
            resources.ApplyResources(this.lblGateway, "lblGateway");
            this.lblGateway.Name = "lblGateway";
            // 
            // tboxGateway
            // 
            resources.ApplyResources(this.tboxGateway, "tboxGateway");
            this.tboxGateway.Name = "tboxGateway";
            // 
            // lblDns
            // 
            resources.ApplyResources(this.lblDns, "lblDns");
            this.lblDns.Name = "lblDns";
            // 
            // tboxDns
            // 
            resources.ApplyResources(this.tboxDns, "tboxDns");
            this.tboxDns.Name = "tboxDns";
            // 
            // cboxDhcp
            // 
            resources.ApplyResources(this.cboxDhcp, "cboxDhcp");
            this.cboxDhcp.Name = "cboxDhcp";
            this.cboxDhcp.UseVisualStyleBackColor = true;
            // 
            // lblSsid
            // 
            resources.ApplyResources(this.lblSsid, "lblSsid");
            this.lblSsid.Name = "lblSsid";
            // 
            // tboxSsid
            // 
            resources.ApplyResources(this.tboxSsid, "tboxSsid");
            this.tboxSsid.Name = "tboxSsid";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // tboxPassword
            // 
            resources.ApplyResources(this.tboxPassword, "tboxPassword");
            this.tboxPassword.Name = "tboxPassword";
            // 
            // btnRead
            // 
            resources.ApplyResources(this.btnRead, "btnRead");
            this.btnRead.Name = "btnRead";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            resources.ApplyResources(this.btnWrite, "btnWrite");
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // frmAdapterList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gboxNetwork);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lvAdapters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdapterList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmAdapterList_Load);
            this.gboxNetwork.ResumeLayout(false);
            this.gboxNetwork.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvAdapters;
        private System.Windows.Forms.ColumnHeader chHostName;
        private System.Windows.Forms.ColumnHeader chModel;
        private System.Windows.Forms.ColumnHeader chSerial;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chRegistered;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox gboxNetwork;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tboxName;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.TextBox tboxIpAddress;
        private System.Windows.Forms.Label lblNetmask;
        private System.Windows.Forms.TextBox tboxNetmask;
        private System.Windows.Forms.Label lblGateway;
        private System.Windows.Forms.TextBox tboxGateway;
        private System.Windows.Forms.Label lblDns;
        private System.Windows.Forms.TextBox tboxDns;
        private System.Windows.Forms.CheckBox cboxDhcp;
        private System.Windows.Forms.Label lblSsid;
        private System.Windows.Forms.TextBox tboxSsid;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tboxPassword;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnClose;
    }
}
