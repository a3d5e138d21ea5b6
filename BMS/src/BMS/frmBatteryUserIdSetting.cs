using System;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS
{
    /// <summary>
    /// Shows a battery's model and serial and edits its user ID. OK with a changed valid ID sets
    /// SettingChenged and UserID.
    /// </summary>
    public partial class frmBatteryUserIdSetting : Form
    {
        /// <summary>
        /// The battery holds the user ID in five ASCII bytes (UsbAdapters.UserIdSetting).
        /// </summary>
        const int IdMaxLen = 5;

        public bool SettingChenged;
        public string UserID;

        public frmBatteryUserIdSetting(string model, string serial, string userId)
        {
            InitializeComponent();
            Text = Resources.BatteryUserIdSetup;
            lblModelTitle.Text = Resources.BatteryModel;
            lblSerialTitle.Text = Resources.SerialNumber;
            lblUserIdTitle.Text = Resources.UserID;

            lblModel.Text = model;
            lblSerial.Text = serial;
            tboxUserId.Text = userId;
            SettingChenged = false;
            UserID = userId;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string id = tboxUserId.Text;
            bool valid = (id.Length <= IdMaxLen);
            foreach (char c in id)
            {
                if (c > 0x7f)
                {
                    valid = false;
                }
            }
            if (!valid)
            {
                MessageBox.Show(Resources.ErrUserIDSettingError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (id != UserID)
            {
                UserID = id;
                SettingChenged = true;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
