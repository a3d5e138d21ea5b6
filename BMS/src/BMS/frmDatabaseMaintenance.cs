/*
 * Offers two actions on the battery database. Optimize runs BmsDatabase.Vacuum synchronously on
 * the UI thread, with a wait cursor and a status message. Clear asks for confirmation, then calls
 * BmsDatabase.Clear(true) and sets isUpdate. Failures from either action are only written to
 * TraceLog and never shown to the user.
 */
using System;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS
{
    /// <summary>
    /// Optimizes or clears the battery database. isUpdate turns true after a clear, so the caller
    /// reloads its lists.
    /// </summary>
    public partial class frmDatabaseMaintenance : Form
    {
        public bool isUpdate;

        public frmDatabaseMaintenance()
        {
            InitializeComponent();
            Text = Resources.DatabaseMainte;
            isUpdate = false;
        }

        private void btnOptimize_Click(object sender, EventArgs e)
        {
            try
            {
                // Vacuum blocks the UI thread, so the message is painted before it starts.
                lblMessage.Text = Resources.DatabaseOptimizing;
                lblMessage.Update();
                Cursor = Cursors.WaitCursor;
                // The finally block restores the cursor and clears the message whether or not
                // Vacuum throws.
                BmsDatabase.Vacuum();
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmDatabaseMaintenance", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                lblMessage.Text = "";
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(Resources.MessageContinueClearDB, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
                BmsDatabase.Clear(true);
                // Set only after Clear returns without throwing; a No answer or a failure leaves
                // isUpdate false.
                isUpdate = true;
                MessageBox.Show(Resources.MessageDatabaseClear, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                TraceLog.Error("frmDatabaseMaintenance", ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
