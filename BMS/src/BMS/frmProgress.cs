/*
 * Shows a fixed-size dialog with a message label and a progress bar that background work can
 * drive. Callers set the caption, message and bar range through wrapper properties. IsReady turns
 * true once the Shown event has fired, so a worker can wait for it before posting updates.
 * ValueUpdate moves updates onto the form's own thread when called from elsewhere, and a negative
 * value closes the form instead of moving the bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BMS
{
    public class frmProgress : Form
    {
        public frmProgress()
        {
            // InitializeComponent has to run first because it creates progressBar. The defaults
            // are 0..100 with step 10, so ten PerformStep calls fill the bar.
            InitializeComponent();
            progressBar.Maximum = 100;
            progressBar.Minimum = 0;
            progressBar.Step = 10;
            progressBar.Value = 0;
            ready = false;
        }
        private void frmProgress_Load(object sender, EventArgs e)
        {
        }
        private void frmProgress_Shown(object sender, EventArgs e)
        {
            // Shown fires the first time the form is displayed, so its window handle exists by
            // then and the BeginInvoke in ValueUpdate can post to it.
            ready = true;
        }
        
        public bool IsReady { get { return ready; } }
        public void Close()
        {
            base.Close();
        }

        public string Title { set { Text = value; } }
        
        public string Message { set { lblMsg.Text = value; } }

        /// <summary>
        /// ProgressBar throws ArgumentOutOfRangeException for a value outside Minimum..Maximum, so
        /// set the range before the value.
        /// </summary>
        public int ProgressValue { get { return progressBar.Value; } set { progressBar.Value = value; } }

        public int ProgressMax { get { return progressBar.Maximum; } set { progressBar.Maximum = value; } }

        public int ProgressMin { get { return progressBar.Minimum; } set { progressBar.Minimum = value; } }

        public int ProgressStep { get { return progressBar.Step; } set { progressBar.Step = value; } }


        public void PerformStep()
        {
            progressBar.PerformStep();
        }

        private delegate void updateDelegate(int val);

        // バックグランウドの処理中にプログレスバーの更新を行います。引数値が負のとき、処理終了とみなしプログレスバーを閉じます。
        // 注：Invokeを使用しているので、プログレスバーを起動したスレッドからのみ使用してください（UI-Threadからの使用不可）。
        public void ValueUpdate(int val)
        {
            // InvokeRequired is true when the caller runs on a thread other than the one that
            // created the form's handle.
            if (InvokeRequired)
            {
                // 別スレッドから更新されます
                updateDelegate d = delegate(int v)
                {
                    if (v < 0) //　実行中のバックグランド処理が労務を終えたらプログレスバーを閉じます
                    {
                        this.Close();
                        return;
                    }
                    progressBar.Value = v;
                    this.Update();
                };
                // BeginInvoke queues d on the form's thread and returns without waiting, so the
                // worker is not blocked. For val = -1 the queued delegate closes the form.
                this.BeginInvoke(d, val);
                return;
            }
            if (val < 0)    //　実行中のバックグランド処理が労務を終えたらプログレスバーを閉じます
            {
                Close();
                return;
            }
            progressBar.Value = val;
            this.Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgress));
            this.lblMsg = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // frmProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmProgress_Load);
            this.Shown += new System.EventHandler(this.frmProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private bool ready;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
