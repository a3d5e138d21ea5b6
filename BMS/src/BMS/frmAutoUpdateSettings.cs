using System;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS
{
    /// <summary>
    /// Switches the automatic update on or off and sets its interval in minutes. OK writes into
    /// the setting it was given; SettingChenged tells whether anything changed.
    /// </summary>
    public partial class frmAutoUpdateSettings : Form
    {
        AutoUpdateSetting Setting;

        public bool SettingChenged;

        public frmAutoUpdateSettings(AutoUpdateSetting setting)
        {
            InitializeComponent();
            Text = Resources.UpdateSettings;
            Setting = setting;
            SettingChenged = false;

            cboxAutoUpdate.Checked = (setting.Ena != 0);
            tboxInterval.Text = setting.Intval.ToString();
            lblRange.Text = string.Format("({0} - {1})", setting.Min, setting.Max);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The interval is checked even with the update off, and an error keeps the dialog open.
            int intval;
            if (!int.TryParse(tboxInterval.Text, out intval))
            {
                MessageBox.Show(Resources.ErrAutoUpdateSettingError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if ((intval < Setting.Min) || (intval > Setting.Max))
            {
                MessageBox.Show(Resources.ErrAutoUpdateOutOfRange, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            int ena = cboxAutoUpdate.Checked ? 1 : 0;
            if ((ena != Setting.Ena) || (intval != Setting.Intval))
            {
                Setting.Ena = ena;
                Setting.Intval = intval;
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
