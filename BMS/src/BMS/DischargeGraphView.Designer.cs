namespace BMS
{
    partial class DischargeGraphView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DischargeGraphView));
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblPointValue = new System.Windows.Forms.Label();
            this.lblMetadata = new System.Windows.Forms.Label();
            this.lblLegend = new System.Windows.Forms.Label();
            this.lblSubGraphCap = new System.Windows.Forms.Label();
            this.lblGraphPer = new System.Windows.Forms.Label();
            this.lblMainGraphCap = new System.Windows.Forms.Label();
            this.lblGraphRatio = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pboxGraph = new System.Windows.Forms.PictureBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.Controls.Add(this.lblPointValue);
            this.pnlInfo.Controls.Add(this.lblMetadata);
            this.pnlInfo.Controls.Add(this.lblLegend);
            this.pnlInfo.Controls.Add(this.lblSubGraphCap);
            this.pnlInfo.Controls.Add(this.lblGraphPer);
            this.pnlInfo.Controls.Add(this.lblMainGraphCap);
            this.pnlInfo.Controls.Add(this.lblGraphRatio);
            this.pnlInfo.Controls.Add(this.lblTitle);
            this.pnlInfo.Name = "pnlInfo";
            // 
            // lblPointValue
            // 
            resources.ApplyResources(this.lblPointValue, "lblPointValue");
            this.lblPointValue.Name = "lblPointValue";
            // 
            // lblMetadata
            // 
            resources.ApplyResources(this.lblMetadata, "lblMetadata");
            this.lblMetadata.Name = "lblMetadata";
            // 
            // lblLegend
            // 
            resources.ApplyResources(this.lblLegend, "lblLegend");
            this.lblLegend.Name = "lblLegend";
            // 
            // lblSubGraphCap
            // 
            resources.ApplyResources(this.lblSubGraphCap, "lblSubGraphCap");
            this.lblSubGraphCap.Name = "lblSubGraphCap";
            // 
            // lblGraphPer
            // 
            resources.ApplyResources(this.lblGraphPer, "lblGraphPer");
            this.lblGraphPer.Name = "lblGraphPer";
            // 
            // lblMainGraphCap
            // 
            resources.ApplyResources(this.lblMainGraphCap, "lblMainGraphCap");
            this.lblMainGraphCap.Name = "lblMainGraphCap";
            // 
            // lblGraphRatio
            // 
            resources.ApplyResources(this.lblGraphRatio, "lblGraphRatio");
            this.lblGraphRatio.Name = "lblGraphRatio";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // pboxGraph
            // 
            resources.ApplyResources(this.pboxGraph, "pboxGraph");
            this.pboxGraph.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pboxGraph.Name = "pboxGraph";
            this.pboxGraph.TabStop = false;
            this.pboxGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pboxGraph_MouseMove);
            // 
            // DischargeGraphView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pboxGraph);
            this.Controls.Add(this.pnlInfo);
            this.Name = "DischargeGraphView";
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxGraph)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblGraphRatio;
        private System.Windows.Forms.Label lblMainGraphCap;
        private System.Windows.Forms.Label lblGraphPer;
        private System.Windows.Forms.Label lblSubGraphCap;
        private System.Windows.Forms.Label lblLegend;
        private System.Windows.Forms.Label lblMetadata;
        private System.Windows.Forms.Label lblPointValue;
        private System.Windows.Forms.PictureBox pboxGraph;
    }
}
