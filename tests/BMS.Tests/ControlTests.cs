/*
 * Tests single WinForms dialogs, the DataGridViewDisableCheckBoxColumn and a round trip through
 * GraphCache, without the main window. Each dialog test shows its form modelessly, fills text
 * boxes by control name through SetText, and presses a button through Click. Click answers and
 * counts every modal box the button opens. The count, together with the form's Visible and
 * SettingChenged state, tells a rejected input from an accepted one. Grid cells are clicked
 * through the ClickGrid subclass, which can reach the grid's protected click handler.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BMS.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so TestEnv.Start and GraphCache.Initialize
        /// run before every one of them.
        /// </summary>
        public ControlTests()
        {
            TestEnv.Start();
            GraphCache.Initialize("BMS");
        }

        /// <summary>
        /// Clicks a button of a form shown modelessly, answering each message box it opens with
        /// answer, and returns how many it opened.
        /// </summary>
        static int Click(Form f, string button, DialogResult answer = DialogResult.OK)
        {
            // A set, so a box that stays open across several ticks is counted once; its size is
            // the result.
            var boxes = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread. It keeps ticking inside the message
            // loop that a modal box runs while PerformClick is still blocked in the button's
            // handler, so the tick can close the boxes the click is waiting on.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Each modal form open at the tick, which here includes message boxes, gets
                    // the given DialogResult, and that closes it. ToArray copies the list first
                    // because closing a form changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray())
                    {
                        boxes.Add(box);
                        box.DialogResult = answer;
                    }
                };
                // Started before the click, since PerformClick does not return until the handler
                // and any box it opened are done; when no box opens, it returns at once and the
                // count is 0.
                timer.Start();
                ((Button)f.Controls.Find(button, true)[0]).PerformClick();
            }
            // Leaving the using block disposes the timer, so no tick touches forms opened later.
            return boxes.Count;
        }

        /// <summary>
        /// Searches the whole control tree for the name and takes the first match; a missing name
        /// throws IndexOutOfRangeException.
        /// </summary>
        static void SetText(Form f, string name, string text)
        {
            f.Controls.Find(name, true)[0].Text = text;
        }

        [Fact]
        public void GraphCacheGivesBackTheSavedGraphAndNullForNone()
        {
            // One graph of three samples on channel 1 of "USB-TEST". Each vol and cur differs from
            // the others, so a mixed-up sample would make Compare fail.
            var gi = new GraphInfo(3, "USB-TEST", 1) { interval = 10, Pid = 16, SerialString = "A1", load = 12.5, capacity = 32 };
            gi.ffcdate.date = 1234;
            for (int i = 0; i < 3; i++)
            {
                gi.gRec.vol[i] = 16000 - i;
                gi.gRec.cur[i] = 2000 + i;
            }
            GraphCache.Save(gi);

            GraphInfo back = GraphCache.GetGraph("USB-TEST", 1);
            // A result of 0 from Compare over the 3 samples counts as equal graphs.
            Assert.Equal(0, gi.Compare(back, 3));
            Assert.Equal(("USB-TEST", 1, 12.5, 32), (back.hostName, back.channel, back.load, back.capacity));
            // Only channel 1 was saved, so channel 2 has no graph and GetGraph gives null.
            Assert.Null(GraphCache.GetGraph("USB-TEST", 2));

            // Where the decimal separator is a comma, the load comes back whole.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German formatting writes 12.5 as "12,5", which is the case the load has to survive.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                GraphCache.Save(gi);
                Assert.Equal(12.5, GraphCache.GetGraph("USB-TEST", 1).load);
            }
            finally
            {
                // Restored in finally so the culture does not carry over into other tests run on
                // this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AutoUpdateOkWritesValidValuesAndStaysOpenOnBadOnes()
        {
            var setting = new AutoUpdateSetting { Ena = 0, Intval = 5 };
            var f = new frmAutoUpdateSettings(setting);
            f.Show();
            // Text, zero and 61 are each refused with exactly one message box; the 60 accepted
            // below marks the top of the range.
            foreach (string bad in new[] { "abc", "0", "61" })
            {
                SetText(f, "tboxInterval", bad);
                Assert.Equal(1, Click(f, "btnOK"));
            }
            // After the three refusals the dialog is still open, and the setting object still
            // holds its interval of 5.
            Assert.True(f.Visible);
            Assert.False(f.SettingChenged);
            Assert.Equal(5, setting.Intval);

            // With 60 entered and the box ticked, OK closes the form without any box and writes
            // both Ena and Intval into the setting passed in.
            SetText(f, "tboxInterval", "60");
            ((CheckBox)f.Controls.Find("cboxAutoUpdate", true)[0]).Checked = true;
            Assert.Equal(0, Click(f, "btnOK"));
            Assert.False(f.Visible);
            Assert.True(f.SettingChenged);
            Assert.Equal((1, 60), (setting.Ena, setting.Intval));

            // A new dialog over the setting as it is now: OK without edits leaves SettingChenged
            // false, so the flag marks real changes only.
            var same = new frmAutoUpdateSettings(setting);
            same.Show();
            Click(same, "btnOK");
            Assert.False(same.SettingChenged);
        }

        [Fact]
        public void UserIdOkTakesUpToFiveAsciiCharacters()
        {
            var f = new frmBatteryUserIdSetting("E-7", "A12345", "U1");
            f.Show();
            // Six characters and a non-ASCII letter are each refused with one box.
            foreach (string bad in new[] { "ABCDEF", "\u00dc1" })
            {
                SetText(f, "tboxUserId", bad);
                Assert.Equal(1, Click(f, "btnOK"));
            }
            Assert.True(f.Visible);
            Assert.False(f.SettingChenged);

            // Five ASCII characters including a hyphen pass and become UserID.
            SetText(f, "tboxUserId", "AB-12");
            Assert.Equal(0, Click(f, "btnOK"));
            Assert.False(f.Visible);
            Assert.True(f.SettingChenged);
            Assert.Equal("AB-12", f.UserID);

            // The same arguments as the first dialog and no edit, so OK reports no change.
            var same = new frmBatteryUserIdSetting("E-7", "A12345", "U1");
            same.Show();
            Click(same, "btnOK");
            Assert.False(same.SettingChenged);
        }

        [Fact]
        public void DatabaseClearRunsOnlyAfterYes()
        {
            // A file in the graph directory shows whether clearing removes graph files along with
            // the records.
            string graph = Path.Combine(BmsDatabase.discharageGraphDataDirectory, "clear-test.csv");
            File.WriteAllText(graph, "R2");
            var f = new frmDatabaseMaintenance();
            f.Show();

            // Answering No to the question opens one box and changes nothing.
            Assert.Equal(1, Click(f, "btnClear", DialogResult.No));
            Assert.False(f.isUpdate);
            Assert.True(File.Exists(graph));

            // Yes leads to a second box after the question. The graph file and every battery
            // record are then gone, and isUpdate is set.
            Assert.Equal(2, Click(f, "btnClear", DialogResult.Yes));
            Assert.True(f.isUpdate);
            Assert.False(File.Exists(graph));
            Assert.Equal(0, BmsDatabase.batteryDetailRecordCount());
            f.Close();
        }

        /// <summary>
        /// Clicks a cell's content as the grid does for a mouse click or the space key.
        /// </summary>
        class ClickGrid : DataGridViewEx
        {
            /// <summary>
            /// Sets the current cell and enters edit mode before raising the protected handler, so
            /// EditedFormattedValue shows the toggled value as it would after a real click.
            /// </summary>
            public void ClickContent(int col, int row)
            {
                CurrentCell = this[col, row];
                BeginEdit(false);
                OnCellContentClick(new DataGridViewCellEventArgs(col, row));
            }
        }

        [Fact]
        public void CheckBoxCellThatIsNotEnabledCannotBeTicked()
        {
            var form = new Form();
            // AllowUserToAddRows is off, so the grid holds exactly the two rows added.
            var grid = new ClickGrid { AllowUserToAddRows = false, Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            grid.Columns.Add(new DataGridViewDisableCheckBoxColumn());
            grid.Rows.Add(2);
            ((DataGridViewDisableCheckBoxCell)grid[0, 1]).Enabled = false;
            form.Show();

            // Both cells start unticked; the enabled one toggles to true, while the disabled one
            // stays false.
            grid.ClickContent(0, 0);
            grid.ClickContent(0, 1);
            Assert.Equal(true, grid[0, 0].EditedFormattedValue);
            Assert.Equal(false, grid[0, 1].EditedFormattedValue);
            form.Close();
        }
    }
}
