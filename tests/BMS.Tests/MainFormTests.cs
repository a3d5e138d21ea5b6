/*
 * End-to-end tests of the main window. Each test points the per-user data and config folders at a
 * fresh folder, writes a USB charger file that the program finds through BMS_USB_CHARGERS, and may
 * start a network charger process. It then creates and shows frmMain and waits for its first
 * update. Tests click its tabs, panels and menus, answer the dialogs that open through the Ui
 * helper, and check labels, grids, files and images. Panel and Channel read a charger panel back
 * as text, Battery and Record drive the detail page, and Dispose closes everything and
 * reinitialises the static stores for the shared folders.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BMS.Properties;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The jobs of the running program, through frmMain as Program.Main creates it, shown under
    /// Xvfb and driven through its own controls, with the USB chargers of a charger file and the
    /// network charger stand-in. Each test starts in per-user folders of its own.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Host name of the network charger. Its setting is registered under this name, and the
        /// device list finds the charger under this key.
        /// </summary>
        const string NetHost = "esc2i-7001";

        // Charger A, VL-4Si A190623: BAY-1 a DUO-C98 charging, BAY-2 an IPL-150 charged with one
        // cell low, BAY-3 an IPL-98 discharging in a BMS recording with a graph of 180 samples,
        // BAY-4 empty. Charger B, VL-4Si A190624: DOCK-1 a battery without data, waiting.
        static string Usb(int milliamps = 2000, int tailMilliamps = 0)
        {
            // Builds both chargers' text. Charger A's header comes from Charger, followed by its
            // four channels with the graph from Graph on channel 2; charger B's header and four
            // channels follow. milliamps sets the graph's current and voltage offset, and
            // tailMilliamps, when above 0, sets the current of the last 30 samples.
            return Charger("41 19 06 23", "BAY") + "57 @292 00 4B 00 00 00 00 00 00 00 88 00 00 00 00 00 00\n" +
                "channel 0\n4E @11 10 00 01\n4E @6 1E 00 78\n81 @20 0D\n99 @0 07 \"D210458\"\n81 @19 44 21 04 58\n81 @7 3A\n" +
                "81 @16 00 8E\n81 @42 2A 8C\n81 @43 \"U0017\"\n81 @17 44\n81 @22 62\n81 @27 2A 6F\n81 @29 30 B4 1E A8 60\n" +
                "81 @83 0F 6E\n81 @84 0F 70\n81 @85 0F 6C\n81 @86 0F 71\n" +
                "channel 1\n4E @11 20 00 01\n4E @6 1E 00 78\n81 @20 0C\n99 @0 07 \"G200911\"\n81 @19 47 20 09 11\n81 @7 96\n" +
                "81 @83 10 68\n81 @84 0F 0A\n81 @85 10 69\n81 @86 10 67\n" +
                "channel 2\n4E @11 84 00 01\n4E @22 40 00\n4E @6 1E 00 78\n81 @20 0B\n99 @0 07 \"I210358\"\n81 @19 49 21 03 58\n" +
                "81 @7 44\n81 @16 00 D1\n81 @17 44\n81 @22 62\n" + Graph(milliamps, tailMilliamps > 0 ? tailMilliamps : milliamps) +
                "channel 3\n4E @11 01\n4E @6 1E 00 78\n" +
                Charger("41 19 06 24", "DOCK") + "channel 0\n4E @11 02 00 00\n4E @6 1E 00 78\nchannel 1\n4E @11 01\n4E @6 1E 00 78\n" +
                "channel 2\n4E @11 01\n4E @6 1E 00 78\nchannel 3\n4E @11 01\n4E @6 1E 00 78\n";
        }

        static string Charger(string serial, string ids)
        {
            // The header line carries the serial and the four channel IDs, from "<ids>-1" to
            // "<ids>-4". Three-letter ids get one extra zero byte, so "BAY-1" plus three zero
            // bytes and "DOCK-1" plus two both fill eight bytes.
            return "charger\n40 @0 10 62 \"VL-4Si\" 00 00 00 00 00 04 " + serial + " 01" +
                string.Concat(Enumerable.Range(1, 4).Select(i => " \"" + ids + "-" + i + "\" 00 00" + (ids.Length == 3 ? " 00" : ""))) +
                "\n4D @9 00 2D 00 0A 00 8C 00 6E\n";
        }

        /// <summary>
        /// 180 samples of 20 s from 16.300 V (less 0.5 V an ampere above 2 A) down by 5 mV a sample,
        /// at milliamps; the last 30 at tailMilliamps.
        /// </summary>
        static string Graph(int milliamps, int tailMilliamps)
        {
            // A fixed graph header and fields, then the samples appended after offset 142.
            StringBuilder s = new StringBuilder("22 @0 49 21 03 58 00 00 00 00 00 00 00 00 00 14 00 04 13 88 03 E8 00 B4\n" +
                "22 @57 0B\n22 @58 23\n22 @59 62\n22 @122 2A 72\n22 @124 07 \"I210358\"\n22 @142");
            // One sample per k; the first 150 use milliamps and the last 30 use tailMilliamps.
            for (int k = 0; k < 180; k++)
            {
                // vol counts 5 mV steps. At 2000 mA it starts at 3260 (16.300 V) and drops by one
                // each sample; at 3000 mA it starts 100 lower, at 3160 (15.800 V).
                int cur = k < 150 ? milliamps : tailMilliamps, vol = 3260 - k - (milliamps - 2000) / 10;
                // Each sample is a zero byte and three bytes: the top eight bits of the 12-bit
                // current, its low four bits above the voltage's top four, then the voltage's low
                // byte. The first sample at 2000 mA and 3260 is 00 7D 0C BC.
                s.AppendFormat(" 00 {0:X2} {1:X2} {2:X2}", cur >> 4, ((cur & 15) << 4) | (vol >> 8), vol & 0xFF);
            }
            return s.Append('\n').ToString();
        }

        // The network charger: channel 1 an IPL-98 charging, channel 2 an IPL-150 charged, with the
        // log of a discharge, 40 records a minute apart at 6.2 A.
        static readonly string Net = "charger " + NetHost + "\nserial E2I7001\nproduct 58\nversion 2.1\nname Bench 1\nip 192.0.2.40\n" +
            "netmask 255.255.255.0\ngateway 192.0.2.1\ndns 192.0.2.53\ndhcp 0\nssid workshop\npassword secret-1\n" +
            "channel\nmode 2\ntype 1\nid 4B01A23F\npid 11\nrcap 61\ncycles 143\ncells 4015 4022 4019 4011\n" +
            "channel\nmode 6\ntype 1\nserial K2B7710C\npid 12\nrcap 148\ncells 4170 4168 4172 4169\nlog 60\n" +
            string.Concat(Enumerable.Range(0, 40).Select(i => string.Format("rec {0} -6200\n", 16300 - 70 * i)));

        static void RegisterNet()
        {
            // Registers the network charger's setting under NetHost with its type, serial and
            // name. Tests pass this to Start so the setting is in place before the first update.
            BmsConfig.AttachAdapterSetting(NetHost, "ESC-2i", "E2I7001", "Bench 1", 2);
        }

        /// <summary>
        /// Answers dialogs and waits for conditions; disposed in Dispose.
        /// </summary>
        readonly Ui ui;
        /// <summary>
        /// This test's own folder under TestEnv.Home, which holds the XDG folders and the charger
        /// files.
        /// </summary>
        readonly string home;
        frmMain main;
        /// <summary>
        /// The network charger process, when a test started one; Dispose kills it.
        /// </summary>
        Process net;

        public MainFormTests()
        {
            TestEnv.Start();
            // A GUID in the name keeps each test's files apart from every other test's.
            home = Path.Combine(TestEnv.Home, "main-" + Guid.NewGuid().ToString("N"));
            // Set before Start creates frmMain, so the program's files are written into this
            // folder.
            SetHome(home);
            ui = new Ui();
        }

        public void Dispose()
        {
            // Closed only when a test created it and it is still open; tests that close it
            // themselves leave it disposed.
            if (main != null && !main.IsDisposed)
                main.Close();
            ui.Dispose();
            if (net != null && !net.HasExited)
            {
                net.Kill();
                net.WaitForExit();
            }
            // Back to the folders the other tests use.
            SetHome(TestEnv.Home);
            // The static stores are initialised again after the folders are set back, so tests in
            // other classes use the shared folders and not this test's.
            TraceLog.Initialize("BMS");
            BmsConfig.Initialize("BMS");
            BmsDatabase.Initialize("BMS");
            GraphCache.Initialize("BMS");
        }

        static void SetHome(string h)
        {
            // Data files go under share and the database under config, as the checks in the first
            // test show.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(h, "share"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(h, "config"));
        }

        /// <summary>
        /// Points the program at a new charger file holding this text; with an empty text, no USB
        /// charger panel appears.
        /// </summary>
        void UsbChargers(string text)
        {
            // The stand-in reads a charger file again only under another name.
            string path = Path.Combine(home, Guid.NewGuid().ToString("N") + ".chargers");
            Directory.CreateDirectory(home);
            File.WriteAllText(path, text);
            // Tests set this again before an update to change what the chargers report.
            Environment.SetEnvironmentVariable("BMS_USB_CHARGERS", path);
        }

        /// <summary>Starts the program as Program.Main does and waits for its first update.</summary>
        void Start(Action beforeShow = null)
        {
            // beforeShow runs after frmMain is constructed and before it is shown, so setting
            // files and records it adds exist for the first update.
            main = new frmMain();
            beforeShow?.Invoke();
            main.Show();
            WaitUpdated("the first update");
        }

        void WaitUpdated(string what)
        {
            Label status = Ui.Find<Label>(main, "lblStatus");
            // An update has finished once the status label shows the manual or the auto text; what
            // names the wait in Until's failure.
            ui.Until(() => status.Text == Resources.StatusManual || status.Text == Resources.StatusAuto, what);
        }

        void Restart()
        {
            // A full close followed by a new frmMain, so what comes after it checks what the
            // program saved and read back.
            main.Close();
            Start();
        }

        /// <summary>The status page's panel of the charger whose title holds this text.</summary>
        Control Panel(string title)
        {
            // Single throws unless exactly one visible panel's title button contains the text, so
            // a serial selects one charger.
            return Ui.Find(main, "flpnlChargerView").Controls.Cast<Control>().Single(p => p.Visible && Ui.Find(p, "fbtnChgr").Text.Contains(title));
        }

        /// <summary>A channel as the panel shows it: ID, state, battery, capacity, time to full.</summary>
        static string Channel(Control panel, int ch)
        {
            // Control names end in the channel number counted from 1; an empty bay reads as
            // "BAY-4||||".
            return string.Join("|", new[] { "gboxCh", "fbtnStat", "fbtnBatteryModel", "fbtnRcap", "fbtnTime" }.Select(n => Ui.Find(panel, n + ch).Text));
        }

        [Fact]
        public void StartOpensFourTabsCreatesItsFilesAndKeepsTheWindowSize()
        {
            UsbChargers(Usb());
            Start();

            // The tab buttons and the views share indexes.
            string[] tabs = { "fbtnChgrStat", "fbtnBatteryDetail", "fbtnDischargeGraph", "fbtnDatabase" };
            string[] views = { "chgrStatusView", "batteryDetailView", "dischargeGraphView", "dataBaseView" };
            Assert.Equal(new[] { "Charger Status", "Battery Detail", "Discharge Graph", "Database" }, tabs.Select(t => Ui.Find(main, t).Text));
            Assert.True(Ui.Find(main, views[0]).Visible);
            // Clicked out of order; after each click, only the matching view is visible.
            foreach (int i in new[] { 3, 1, 2, 0 })
            {
                Ui.Click(main, tabs[i]);
                Assert.Equal(views.Select((v, k) => k == i), views.Select(v => Ui.Find(main, v).Visible));
            }
            string data = Path.Combine(home, "share", "BMS"), config = Path.Combine(home, "config", "BMS");
            Assert.True(File.Exists(Path.Combine(data, "BmsSetting.xml")));
            Assert.True(File.Exists(Path.Combine(data, "ModelSetting.xml")));
            // The charger's setting file is named by model and serial.
            Assert.True(File.Exists(Path.Combine(data, "ChargerSetting", "VL-4Si.A190623.Setting.xml")));
            Assert.True(Directory.Exists(Path.Combine(data, "GraphCache")));
            Assert.True(File.Exists(Path.Combine(config, "bms.db")));

            // A size other than the default, which must survive Restart.
            main.Size = new Size(1010, 690);
            Restart();
            Assert.Equal(new Size(1010, 690), main.Size);
        }

        [Fact]
        public void StatusPageShowsEachChargerAndUpdatesByButtonTimerAndMenu()
        {
            UsbChargers(Usb());
            // The network charger process serves the Net text.
            net = NetNamespace.StartCharger(Net);
            Start(RegisterNet);
            Control a = Panel("A190623"), b = Panel("A190624"), n = Panel("E2I7001");
            Assert.Equal("---    VL-4Si    A190623", Ui.Find(a, "fbtnChgr").Text);
            // Only charging shows a time to full, 01:15 here; the other states show dashes in the
            // time box.
            Assert.Equal("BAY-1|Charging|DUO-C98|58Wh|01:15", Channel(a, 1));
            Assert.Equal("BAY-2|Complete|IPL-150|150Wh|----", Channel(a, 2));
            Assert.Equal("BAY-3|BMS Dischrg|IPL-98|68Wh|----", Channel(a, 3));
            Assert.Equal("BAY-4||||", Channel(a, 4));
            // State colours: red for charging, lime green for complete and orange for the BMS
            // discharge.
            Assert.Equal(new[] { Color.Red, Color.LimeGreen, Color.Orange }, new[] { 1, 2, 3 }.Select(i => Ui.Find(a, "fbtnStat" + i).BackColor));
            Assert.Equal("DOCK-1|Waiting|----|----|----", Channel(b, 1));
            Assert.Equal("Bench 1    ESC-2i    E2I7001", Ui.Find(n, "fbtnChgr").Text);
            Assert.Equal("1|Charging|IPL-98|61Wh|----", Channel(n, 1));
            Assert.Equal("2|Complete|IPL-150|148Wh|----", Channel(n, 2));
            // The first update's second USB pass reads the batteries whole.
            Assert.Equal(142, main.Adapter["16.41190623"].Channel[0].Battery.Cyc);

            // The update button reads the chargers again.
            UsbChargers(Usb().Replace("4E @11 10 00 01", "4E @11 20 00 01"));
            // With the changed charger file, the button's update shows BAY-1 as complete, so the
            // button reads the chargers again and does not reuse the first result.
            Ui.Click(main, "fbtnUpdateData");
            WaitUpdated("the update button's update");
            Assert.Equal("BAY-1|Complete|DUO-C98|58Wh|----", Channel(Panel("A190623"), 1));

            // Ticked, the auto-update box runs the timer, here shortened from its minute.
            CheckBox auto = Ui.Find<CheckBox>(main, "cboxAutoUpdate");
            // Ticking the box switches the status text to auto at once.
            auto.Checked = true;
            Assert.Equal(Resources.StatusAuto, Ui.Find(main, "lblStatus").Text);
            // Back to the first file, so the timer's update shows up as BAY-1 charging again.
            UsbChargers(Usb());
            ((Timer)typeof(frmMain).GetField("UpdateTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main)).Interval = 100;
            // Waits for the next timer update, after the private UpdateTimer's Interval was set to
            // 100 ms through reflection.
            ui.Until(() => Channel(Panel("A190623"), 1).StartsWith("BAY-1|Charging"), "the timer's update");

            // The menu opens the auto-update settings, here switching it off, and the device list.
            Control view = Ui.Find(main, "chgrStatusView");
            // Answers go to the dialogs in the order they open. This one sets an interval of 5 and
            // switches auto-update off.
            ui.Answer(f =>
            {
                Ui.Type(f, "tboxInterval", "5");
                Ui.Find<CheckBox>(f, "cboxAutoUpdate").Checked = false;
                Ui.Click(f, "btnOK");
            });
            Ui.MenuItem(view, "UpdateSettings").PerformClick();
            // OK in the settings dialog unticks the main window's box and sets the status back to
            // manual.
            Assert.False(auto.Checked);
            Assert.Equal(Resources.StatusManual, Ui.Find(main, "lblStatus").Text);
            string interval = null;
            // Opened again, the settings dialog shows the saved 5 and is cancelled; the next
            // answer closes the device list.
            ui.Answer(f => { interval = Ui.Find(f, "tboxInterval").Text; Ui.Click(f, "btnCancel"); });
            ui.Answer(f => Ui.Click(f, "btnClose"));
            Ui.MenuItem(view, "UpdateSettings").PerformClick();
            Ui.MenuItem(view, "NetworkDevices").PerformClick();
            Assert.Equal("5", interval);
            // Seen records each dialog as its type and title, and the last one is the device list.
            Assert.Equal("frmAdapterList " + Resources.NetworkDevices, ui.Seen.Last());
        }

        [Fact]
        public void BmsButtonAsksThenStartsOrCancelsAndAlarmShowsTheCellBalanceMessage()
        {
            UsbChargers(Usb());
            net = NetNamespace.StartCharger(Net);
            Start(RegisterNet);
            Control a = Panel("A190623"), n = Panel("E2I7001");
            // Three answers for three clicks: Cancel for the first start question, OK for the
            // second, and OK for the question about BAY-3's recording.
            ui.Answer(DialogResult.Cancel);
            ui.Answer(DialogResult.OK);
            ui.Answer(DialogResult.OK);
            Ui.Click(a, "fbtnBms1");
            Ui.Click(a, "fbtnBms1");
            Ui.Click(a, "fbtnBms3");
            // Cancelling BAY-3's BMS recording leaves it discharging.
            ui.Until(() => Channel(a, 3).StartsWith("BAY-3|Discharging"), "the cancelled recording");
            // Only the text after the box's title is compared; each text starts with the channel
            // ID and number.
            Assert.Equal(new[] { "BAY-1 (CH 1)\n" + Resources.BmsRecordingStart, "BAY-1 (CH 1)\n" + Resources.BmsRecordingStart,
                "BAY-3 (CH 3)\n" + Resources.BmsRecordingCancel }, ui.Seen.Select(d => d.Substring(d.IndexOf(": ") + 2)));
            Assert.StartsWith("BAY-1|BMS Charging|", Channel(a, 1));

            // The charger keeps them: the next update shows the same.
            Ui.Click(main, "fbtnUpdateData");
            // The states come from the charger on this update, so both survive it.
            WaitUpdated("the update");
            // Panel is called again after the update instead of reusing a.
            a = Panel("A190623");
            Assert.StartsWith("BAY-1|BMS Charging|", Channel(a, 1));
            Assert.StartsWith("BAY-3|Discharging|", Channel(a, 3));

            // A network channel is only ever started; its BMS button then stays off.
            ui.Answer(DialogResult.OK);
            // One OK answers the start question for network channel 1.
            Ui.Click(n, "fbtnBms1");
            ui.Until(() => Channel(n, 1).StartsWith("1|BMS"), "the network recording");
            Assert.False(Ui.Find(n, "fbtnBms1").Enabled);

            // BAY-2's pack is charged with one cell 350 mV low.
            Assert.Equal(new[] { false, true }, new[] { 1, 2 }.Select(i => Ui.Find(a, "fbtnAlarm" + i).Enabled));
            // Of the two alarm buttons checked, only BAY-2's is enabled; one OK answers its
            // warning.
            ui.Answer(DialogResult.OK);
            Ui.Click(a, "fbtnAlarm2");
            // Seen then holds five entries: the three BMS questions, the network one and the
            // warning.
            ui.Until(() => ui.Seen.Count == 5, "the alarm's message");
            // The warning shows the three cell-balance lines joined by newlines.
            Assert.Equal("MessageBox Warning: " + string.Join(Environment.NewLine, Resources.InfoMsgCellBalance1, Resources.InfoMsgCellBalance2,
                Resources.InfoMsgCellBalance3), ui.Seen[4]);
        }

        [Fact]
        public void ChargerButtonWritesIdsAndDischargeSettingsAndRejectsBadInput()
        {
            UsbChargers(Usb());
            net = NetNamespace.StartCharger(Net);
            // The network channels get IDs before the first update, so the test can later show
            // that applying settings to all chargers leaves those IDs alone.
            Start(() =>
            {
                RegisterNet();
                BmsConfig.AttachAdapterSetting(NetHost).channels[0].Id = "NET-1";
                BmsConfig.AttachAdapterSetting(NetHost).channels[1].Id = "NET-2";
            });
            // First, 50 is refused: a box opens and the dialog stays visible. Then the IDs and the
            // discharge values are entered and accepted.
            ui.Answer(f =>
            {
                Ui.Type(f, "tBoxDisPowCh1", "50");
                Ui.Click(f, "btnSetup");
                Assert.True(f.Visible);
                Ui.Type(f, "tBoxChgrId", "LAB-1");
                Ui.Type(f, "tBoxChIdCh1", "LEFT");
                Ui.Type(f, "tBoxDisPowCh1", "25");
                Ui.Type(f, "tBoxDisEndVolCh1", "11.5");
                Ui.Click(f, "btnSetup");
            });
            // Answers the error box for the load of 50.
            ui.Answer(DialogResult.OK);
            Ui.Click(Panel("A190623"), "fbtnChgr");
            WaitUpdated("the charger setting");
            // Seen[0] is the charger dialog itself and Seen[1] is the error.
            Assert.Equal("MessageBox Error: " + Resources.ErrDisLoadOutOfRange, ui.Seen[1]);
            Control a = Panel("A190623");
            Assert.Equal("LAB-1    VL-4Si    A190623", Ui.Find(a, "fbtnChgr").Text);
            Assert.StartsWith("LEFT|Charging", Channel(a, 1));

            // The dialog shows what the charger holds now; this time the discharge settings go to
            // every charger.
            string[] boxes = { "tBoxDisPowCh1", "tBoxDisEndVolCh1", "tBoxDisPowCh2", "tBoxDisEndVolCh2" };
            string[] shown = null;
            ui.Answer(f =>
            {
                shown = boxes.Select(x => Ui.Find(f, x).Text).ToArray();
                // With all chargers ticked, the discharge settings go to every charger; here
                // channel 2's power changes to 40.
                Ui.Find<CheckBox>(f, "cBoxAllCharger").Checked = true;
                Ui.Type(f, "tBoxDisPowCh2", "40");
                Ui.Click(f, "btnSetup");
            });
            Ui.Click(a, "fbtnChgr");
            WaitUpdated("the setting of all chargers");
            // The reopened dialog shows what was written the first time, with channel 2 still at
            // its 30 and 12.0.
            Assert.Equal(new[] { "25", "11.5", "30", "12.0" }, shown);
            ui.Answer(f => { shown = boxes.Select(x => Ui.Find(f, x).Text).ToArray(); Ui.Click(f, "btnClose"); });
            // Opening charger B's dialog and closing it shows that B now holds the values applied
            // to all chargers.
            Ui.Click(Panel("A190624"), "fbtnChgr");
            Assert.Equal(new[] { "25", "11.5", "40", "12.0" }, shown);
            // The network charger takes the discharge settings and keeps its own channel IDs.
            Assert.Equal(new[] { "NET-1 25 115", "NET-2 40 120" }, BmsConfig.AttachAdapterSetting(NetHost).channels.Take(2).Select(c => c.Id + " " + c.DisPow + " " + c.EndVol));
            // The network charger took 11.5 and 12.0 as 115 and 120, tenths of a volt, and its
            // channel 2 still shows complete under its own ID, NET-2.
            Assert.StartsWith("NET-2|Complete", Channel(Panel("E2I7001"), 2));

            // A network charger still shown, whose setting file is gone, gets a new one.
            BmsConfig.RemoveAdapterSetting(NetHost);
            // Seen's count before the dialog; exactly one more entry afterwards means no error box
            // opened.
            int seen = ui.Seen.Count;
            ui.Answer(f =>
            {
                Ui.Type(f, "tBoxChgrId", "BENCH-2");
                Ui.Type(f, "tBoxChIdCh1", "NET-9");
                Ui.Click(f, "btnSetup");
            });
            Ui.Click(Panel("E2I7001"), "fbtnChgr");
            WaitUpdated("the network charger's setting");
            Assert.Equal(seen + 1, ui.Seen.Count);
            // With its setting file removed, the charger gets a new one holding the values typed
            // in.
            Assert.Equal("NET-9", BmsConfig.AttachAdapterSetting(NetHost).channels[0].Id);
            Assert.Equal("BENCH-2    ESC-2i    E2I7001", Ui.Find(Panel("E2I7001"), "fbtnChgr").Text);
        }

        /// <summary>Opens a channel's battery on the detail page, through the progress dialog.</summary>
        Control Battery(string charger, int ch)
        {
            // Goes through the status tab, since the battery button sits on the charger panel
            // there.
            Ui.Click(main, "fbtnChgrStat");
            Ui.Click(Panel(charger), "fbtnBatteryModel" + ch);
            Control detail = Ui.Find(main, "batteryDetailView");
            // Waits for the page, which becomes visible only once the read behind the progress
            // dialog ends.
            ui.Until(() => detail.Visible, "the battery detail page");
            return detail;
        }

        /// <summary>Records the battery on the detail page; a new one asks first.</summary>
        void Record(Control detail, bool isNew)
        {
            // The record dialog's OK comes first; a new battery then asks one question, which the
            // second answer's OK confirms.
            ui.Answer(f => Ui.Click(f, "btnOK"));
            if (isNew)
                ui.Answer(DialogResult.OK);
            Ui.Click(detail, "fbtnRecord");
        }

        static string[] Texts(Control root, params string[] names)
        {
            return names.Select(x => Ui.Find(root, x).Text).ToArray();
        }

        [Fact]
        public void BatteryButtonShowsTheBatteryOnTheDetailPageWhereItIsRecordedAndGetsAUserId()
        {
            UsbChargers(Usb());
            Start();
            Control detail = Battery("A190623", 3);
            // A capacity of 31.7 Wh out of the nominal 98 Wh gives 32%. With no comparison record,
            // the sub capacity shows the nominal-capacity text.
            Assert.Equal(new[] { "---    VL-4Si    A190623  BAY-3", "IPL-98", "I210358", "209", "6.8Ah / 98Wh", "31.7Wh", Resources.NominalCapacity, "32%" },
                Texts(detail, "lblDetailTitle", "lblModel", "lblSerial", "lblNumberOfCycles", "lblNominalCapacity", "lblMainGraphCap", "lblSubGraphCap", "lblGraphRatio"));
            DataGridView records = Ui.Find<DataGridView>(detail, "dgvRecordList");
            Assert.Equal(0, records.RowCount);

            // Recording a new battery adds one row with its cycles, its capacity, load 31.7 and a
            // duration of 60.0, matching 180 samples of 20 s in minutes.
            Record(detail, true);
            Assert.Equal(1, records.RowCount);
            Assert.Equal(new object[] { 209, 31.7, 60.0, 31.7 }, new[] { BmsConst.NumberOfCycles, BmsConst.LastDischargeCapacity,
                BmsConst.LastDischargeDuration, BmsConst.LastDischargeLoad }.Select(c => records[c, 0].Value));
            // The graph is saved as one file whose name starts with the serial.
            Assert.Single(Directory.GetFiles(BmsDatabase.discharageGraphDataDirectory, "I210358_*.csv"));

            detail = Battery("A190623", 1);
            // The same page then shows BAY-1's battery, including the user ID the charger holds.
            Assert.Equal(new[] { "DUO-C98", "D210458", "U0017" }, Texts(detail, "lblModel", "lblSerial", "lblUserId"));
            ui.Answer(f => { Ui.Type(f, "tboxUserId", "NEW1"); Ui.Click(f, "btnOK"); });
            // The user ID item is enabled for this battery, and the queued answer types NEW1 into
            // its dialog.
            ToolStripItem userId = Ui.MenuItem(detail, BmsConst.BatteryUserIdSetup);
            Assert.True(userId.Enabled);
            userId.PerformClick();
            ui.Until(() => Ui.Find(detail, "lblUserId").Text == "NEW1", "the new user ID");
        }

        static void Tick(DataGridView grid, int row)
        {
            // The same steps as a grid's content click on column 0: current cell, edit mode, then
            // the protected handler raised by name.
            grid.CurrentCell = grid[0, row];
            grid.BeginEdit(false);
            Ui.Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, row));
        }

        [Fact]
        public void DetailPageComparesTwoRecordsGraphsAndDeletesOneWithItsGraphFile()
        {
            // At 3 A the voltages start 0.5 V lower, and the record's capacity is 46.0 Wh.
            UsbChargers(Usb(3000));
            Start();
            Control detail = Battery("A190623", 3);
            Record(detail, true);
            // The only graph file so far, which belongs to the 3 A record.
            string first = Directory.GetFiles(BmsDatabase.discharageGraphDataDirectory).Single();
            UsbChargers(Usb());
            detail = Battery("A190623", 3);
            Record(detail, false);
            DataGridView records = Ui.Find<DataGridView>(detail, "dgvRecordList");
            Assert.Equal(2, records.RowCount);

            // The record of 2 A is the main curve; the one of 3 A, ticked, the comparison.
            int[] row = new[] { 31.7, 46.0 }.Select(c => records.Rows.Cast<DataGridViewRow>().Single(r => (double)r.Cells[BmsConst.LastDischargeCapacity].Value == c).Index).ToArray();
            // Selecting a cell in row[0] makes it the main curve, and ticking row[1] adds it as
            // the comparison: 31.7 / 46.0 gives 69%.
            records.CurrentCell = records[1, row[0]];
            Tick(records, row[1]);
            Assert.Equal(new[] { "31.7Wh", "46.0Wh", "69%" }, Texts(detail, "lblMainGraphCap", "lblSubGraphCap", "lblGraphRatio"));
            // A double click on the graph opens the graph page with the same pair.
            Ui.Raise(Ui.Find(detail, "pboxGraph"), "OnDoubleClick", EventArgs.Empty);
            Control graph = Ui.Find(main, "dischargeGraphView");
            Assert.True(graph.Visible);
            Assert.Equal(new[] { "31.7Wh", "46.0Wh", "69%" }, Texts(graph, "lblMainGraphCap", "lblSubGraphCap", "lblGraphRatio"));
            Image plot = Ui.Find<PictureBox>(graph, "pboxGraph").Image;
            // Both curves are drawn, red for the main and steel blue for the comparison, each with
            // over 100 exactly matching pixels.
            Assert.True(Pixels(plot, Color.Red) > 100 && Pixels(plot, Color.SteelBlue) > 100);

            // Unticked, the record of 3 A is deleted, and its graph file with it.
            Ui.Click(main, "fbtnBatteryDetail");
            // Ticking again clears the comparison before the 3 A row is selected and deleted.
            Tick(records, row[1]);
            records.CurrentCell = records[1, row[1]];
            ui.Answer(DialogResult.OK);
            ToolStripItem delete = Ui.MenuItem(detail, BmsConst.DeleteBatteryRecord);
            Assert.True(delete.Enabled);
            // The queued OK confirms the deletion.
            delete.PerformClick();
            Assert.Equal(1, records.RowCount);
            string[] files = Directory.GetFiles(BmsDatabase.discharageGraphDataDirectory);
            Assert.Single(files);
            // The remaining file belongs to the 2 A record, not to first.
            Assert.NotEqual(first, files[0]);
        }

        static int Pixels(Image image, Color color)
        {
            // The image is cast to Bitmap. LockBits hands back 32-bit ARGB, so each pixel is one
            // int, and rows of four-byte pixels have no padding for Marshal.Copy to skip.
            Bitmap bmp = (Bitmap)image;
            Rectangle r = new Rectangle(Point.Empty, bmp.Size);
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int[] argb = new int[bmp.Width * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, argb, 0, argb.Length);
            bmp.UnlockBits(data);
            // Counts exact matches only; blended edge pixels are not counted.
            return argb.Count(p => p == color.ToArgb());
        }

        [Fact]
        public void GraphButtonShowsTheGraphPageThatTogglesTheCurrentAndSavesPlotAndData()
        {
            UsbChargers(Usb());
            net = NetNamespace.StartCharger(Net);
            Start(RegisterNet);
            // The graph button of BAY-3, the channel that holds the graph.
            Ui.Click(Panel("A190623"), "fbtnGraph3");
            Control graph = Ui.Find(main, "dischargeGraphView");
            ui.Until(() => graph.Visible, "the graph page");
            Assert.Equal(new[] { "---    VL-4Si    A190623  BAY-3", "31.7Wh", Resources.NominalCapacity, "32%" },
                Texts(graph, "lblTitle", "lblMainGraphCap", "lblSubGraphCap", "lblGraphRatio"));
            Assert.StartsWith("Battery Model: IPL-98    Serial Number: I210358    Load: ", Ui.Find(graph, "lblMetadata").Text);
            PictureBox box = Ui.Find<PictureBox>(graph, "pboxGraph");
            // The red voltage curve is drawn, and there is no blue current until its menu item is
            // ticked.
            Assert.True(Pixels(box.Image, Color.Red) > 100);
            Assert.Equal(0, Pixels(box.Image, Color.Blue));
            Assert.Equal("red: Voltage   blue: Current", Ui.Find(graph, "lblLegend").Text);

            // The item toggles: after the first click it is checked and blue pixels appear, and
            // after the second they are gone.
            ToolStripMenuItem current = (ToolStripMenuItem)GraphMenu(box, BmsConst.CurrentCurve);
            current.PerformClick();
            Assert.True(current.Checked);
            Assert.True(Pixels(box.Image, Color.Blue) > 100);
            GraphMenu(box, BmsConst.CurrentCurve).PerformClick();
            Assert.Equal(0, Pixels(box.Image, Color.Blue));

            // Saved as JPEG, the graph keeps the background it has on screen.
            string jpg = Path.Combine(home, "plot.jpg"), csv = Path.Combine(home, "graph.csv");
            // The save dialog gets the JPEG path.
            ui.Answer(f => Ui.SaveAs(f, jpg));
            GraphMenu(box, BmsConst.SavePlot).PerformClick();
            using (Bitmap saved = new Bitmap(jpg))
            {
                Assert.Equal(box.Image.Size, saved.Size);
                Color c = saved.GetPixel(saved.Width / 2, 2);
                // A pixel near the top middle is compared with the box's back colour, with a
                // tolerance of 30 summed over the three channels, since JPEG shifts colours
                // slightly.
                Assert.True(Math.Abs(c.R - box.BackColor.R) + Math.Abs(c.G - box.BackColor.G) + Math.Abs(c.B - box.BackColor.B) < 30, c.ToString());
            }
            ui.Answer(f => Ui.SaveAs(f, csv));
            GraphMenu(box, BmsConst.SaveData).PerformClick();
            string[] lines = File.ReadAllLines(csv);
            // Entries 6, 12 and 15 of the file's lines: the serial, the count of 180 samples, and
            // the first sample, 16300 mV at 2000 mA.
            Assert.Equal(new[] { "SerialString, I210358", "DataCount, 180", "16300, 2000" }, new[] { lines[6], lines[12], lines[15] });

            // A network channel's graph.
            Ui.Click(main, "fbtnChgrStat");
            // Channel 2 of the network charger, whose log holds the 40 records.
            Ui.Click(Panel("E2I7001"), "fbtnGraph2");
            // The page is already visible, so the wait also checks that the title has changed to
            // the network charger's.
            ui.Until(() => graph.Visible && Ui.Find(graph, "lblTitle").Text.StartsWith("Bench 1"), "the network channel's graph");
            Assert.Equal(new[] { "Bench 1    ESC-2i    E2I7001  2", "61.7Wh" }, Texts(graph, "lblTitle", "lblMainGraphCap"));
            Assert.True(Pixels(box.Image, Color.Red) > 100);
        }

        /// <summary>An item of the graph's context menu, opened over the graph.</summary>
        static ToolStripItem GraphMenu(PictureBox box, string name)
        {
            // Showing the menu at the graph's centre raises its opening events before the item is
            // taken; the menu is then closed and the item returned by name.
            box.ContextMenuStrip.Show(box, new Point(box.Width / 2, box.Height / 2));
            box.ContextMenuStrip.Close();
            return box.ContextMenuStrip.Items[name];
        }

        void Seed(string model, string serial, string user, int cycles, string graphFile = "", int capacity = 0, int daysAgo = 0)
        {
            // One timestamp for every date field; only DateOfRecord is moved back, by daysAgo.
            DateTime now = DateTime.Now;
            BmsDatabase.InsertBatteryDetailRecord(new BatteryDetail { BatteryModel = model, SerialNumber = serial, BatteryUserId = user, LotNumber = "L",
                NumberOfCycles = cycles, FfcDate = now, Cr1Date = now, Cr2Date = now, Cr3Date = now, Dr1Date = now, Dr2Date = now, Dr3Date = now, HighLoadDate = now,
                LowTempDate = now, HighTempDate = now, OverDischargeDate = now, DateOfRecord = now.AddDays(-daysAgo), DischargeDataFileName = graphFile,
                LastDischargeCapacity = capacity });
        }

        static string[] Rows(DataGridView grid)
        {
            // Serial and user ID of each row, sorted, so comparisons do not depend on the grid's
            // order.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[BmsConst.SerialNumber].Value + " " + r.Cells[BmsConst.UserID].Value).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void DatabasePageSearchesByItsConditionsAndOpensARecordsDetail()
        {
            // No USB chargers, so the records come only from Seed, run inside Start before the
            // first update.
            UsbChargers("");
            Start(() =>
            {
                Seed("IPL-98", "I1", "", 209);
                Seed("IPL-98", "I2", "", 12);
                Seed("DUO-C98", "D1", "U7", 140, "", 300, 1);
                Seed("DUO-C98", "D1", "U7", 142);
            });
            Ui.Click(main, "fbtnDatabase");
            Control db = Ui.Find(main, "dataBaseView");
            DataGridView list = Ui.Find<DataGridView>(db, "dgvBatteryList");
            Ui.Click(db, "fbtnSearch");
            // The two records of D1 appear as one row.
            Assert.Equal(new[] { "D1 U7", "I1 ", "I2 " }, Rows(list));
            // With a cycle count of 100, the batteries with more cycles, D1 and I1, remain.
            Ui.Type(db, "ltboxNumberOfCycles", "100");
            Ui.Click(db, "fbtnSearch");
            Assert.Equal(new[] { "D1 U7", "I1 " }, Rows(list));
            // This button flips the comparison, so only I2, with 12 cycles, remains.
            Ui.Click(db, "fbtnNumberOfCycles");
            Ui.Click(db, "fbtnSearch");
            Assert.Equal(new[] { "I2 " }, Rows(list));
            // Flipped back, the cycles filter combined with the model filter leaves I1.
            Ui.Click(db, "fbtnNumberOfCycles");
            Ui.Find<ComboBox>(db, "coboxModel").SelectedItem = "IPL-98";
            Ui.Click(db, "fbtnSearch");
            Assert.Equal(new[] { "I1 " }, Rows(list));
            // Reset empties the list.
            Ui.Click(db, "fbtnReset");
            Assert.Equal(0, list.RowCount);

            Ui.Click(db, "fbtnSearch");
            int d1 = list.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[BmsConst.SerialNumber].Value == "D1").Index;
            // Double-clicking D1 opens its detail with the newer record's 142 cycles and both
            // records listed.
            Ui.Raise(list, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, d1));
            Control detail = Ui.Find(main, "batteryDetailView");
            Assert.True(detail.Visible);
            Assert.Equal(new[] { "DUO-C98", "D1", "U7", "142" }, Texts(detail, "lblModel", "lblSerial", "lblUserId", "lblNumberOfCycles"));
            Assert.Equal(2, Ui.Find<DataGridView>(detail, "dgvRecordList").RowCount);

            // Found by its last discharge, the older record is the one the detail page shows.
            Ui.Click(main, "fbtnDatabase");
            // A remaining-capacity filter of 10 matches only the older D1 record, whose capacity
            // is 300, so the detail then shows its 140 cycles.
            Ui.Type(db, "ltboxRemainCapacity", "10");
            Ui.Click(db, "fbtnSearch");
            Assert.Equal(new[] { "D1 U7" }, Rows(list));
            Ui.Raise(list, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
            Assert.Equal("140", Ui.Find(detail, "lblNumberOfCycles").Text);
        }

        [Fact]
        public void DatabasePageAddsEditsAndDeletesBatteriesAndRunsMaintenance()
        {
            UsbChargers("");
            string graph = null;
            Start(() =>
            {
                // The graph file and the record are made inside Start, after frmMain's
                // constructor.
                graph = Path.Combine(BmsDatabase.discharageGraphDataDirectory, "I1_1.csv");
                File.WriteAllText(graph, "R2");
                Seed("IPL-98", "I1", "", 209, "I1_1.csv");
            });
            Ui.Click(main, "fbtnDatabase");
            Control db = Ui.Find(main, "dataBaseView");
            DataGridView list = Ui.Find<DataGridView>(db, "dgvBatteryList");
            Ui.Click(db, "fbtnSearch");

            // A shared answer that fills in the model and serial and presses OK.
            Action<Form> newE9 = f => { Ui.Type(f, "coboxModel", "E-7"); Ui.Type(f, "coboxSerialNumber", "E9"); Ui.Click(f, "btnOK"); };
            ui.Answer(newE9);
            Ui.MenuItem(db, BmsConst.NewBattery).PerformClick();
            Assert.Equal(new[] { "E9 ", "I1 " }, Rows(list));
            // The dialog is opened again: OK on the same battery brings a box saying it exists,
            // which is answered OK, and then the dialog is closed.
            ui.Answer(f => { newE9(f); Ui.Click(f, "btnClose"); });
            ui.Answer(DialogResult.OK);
            Ui.MenuItem(db, BmsConst.NewBattery).PerformClick();
            Assert.Equal("MessageBox New Battery: Battery E-7 / E9" + Environment.NewLine + Resources.MessageAlreadyExists, ui.Seen.Last());

            // The edit and delete items act on the current row.
            list.CurrentCell = list[0, list.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[BmsConst.SerialNumber].Value == "E9").Index];
            ui.Answer(f => { Ui.Type(f, "coboxUserID", "U9"); Ui.Click(f, "btnOK"); });
            Ui.MenuItem(db, BmsConst.EditBattery).PerformClick();
            Assert.Equal(new[] { "E9 U9", "I1 " }, Rows(list));

            list.CurrentCell = list[0, list.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[BmsConst.SerialNumber].Value == "I1").Index];
            ui.Answer(DialogResult.OK);
            // Deleting I1 also removes its graph file.
            Ui.MenuItem(db, BmsConst.DeleteBattery).PerformClick();
            Assert.Equal(new[] { "E9 U9" }, Rows(list));
            Assert.False(File.Exists(graph));

            // The maintenance dialog: optimise, then clear, whose question gets Yes and whose next
            // box gets OK, then close.
            ui.Answer(f => { Ui.Click(f, "btnOptimize"); Ui.Click(f, "btnClear"); Ui.Click(f, "btnClose"); });
            ui.Answer(DialogResult.Yes);
            ui.Answer(DialogResult.OK);
            Ui.MenuItem(db, BmsConst.DatabaseMainte).PerformClick();
            // Clearing empties the list, and a new search finds nothing.
            Assert.Equal(0, list.RowCount);
            Ui.Click(db, "fbtnSearch");
            Assert.Equal(0, list.RowCount);
        }

        [Fact]
        public void ClosingSavesTheSettingsAndTheReadUsbGraphsWhichTheNextStartReads()
        {
            UsbChargers(Usb());
            Start();
            // Opens BAY-3's graph from the status tab and returns the main capacity shown.
            Func<string> capacity = () =>
            {
                Control graph = Ui.Find(main, "dischargeGraphView");
                Ui.Click(main, "fbtnChgrStat");
                Ui.Click(Panel("A190623"), "fbtnGraph3");
                ui.Until(() => graph.Visible, "the graph page");
                return Ui.Find(graph, "lblMainGraphCap").Text;
            };
            Assert.Equal("31.7Wh", capacity());
            // Ticked before closing, to check that the setting comes back on the next start.
            Ui.Find<CheckBox>(main, "cboxAutoUpdate").Checked = true;
            main.Close();
            string cache = Path.Combine(home, "share", "BMS", "GraphCache");
            // Closing writes the one graph read to the cache, named by adapter key and channel
            // index.
            Assert.Equal(new[] { "16.41190623.2.csv" }, Directory.GetFiles(cache).Select(Path.GetFileName));

            // The charger's graph now ends at a higher current, but the start takes the graph
            // whose beginning matches from the cache.
            UsbChargers(Usb(2000, 4000));
            // The charger's last 30 samples are now at 4 A, but the capacity stays at 31.7 because
            // the cached graph is used.
            Start();
            Assert.True(Ui.Find<CheckBox>(main, "cboxAutoUpdate").Checked);
            Assert.Equal(Resources.StatusAuto, Ui.Find(main, "lblStatus").Text);
            Assert.Equal("31.7Wh", capacity());
            main.Close();
            // Without the cache file the graph is read from the charger, giving 36.8 Wh with the 4
            // A tail.
            File.Delete(Path.Combine(cache, "16.41190623.2.csv"));
            Start();
            Assert.Equal("36.8Wh", capacity());
        }

        /// <summary>
        /// Text boxes of the device settings dialog, read in this order before and after writing.
        /// </summary>
        static readonly string[] Settings = { "tboxName", "tboxIpAddress", "tboxNetmask", "tboxGateway", "tboxDns", "tboxSsid", "tboxPassword" };

        [Fact]
        public void DeviceListFindsRegistersRenamesAndUnregistersTheCharger()
        {
            // Only the network charger, with no USB chargers.
            UsbChargers("");
            net = NetNamespace.StartCharger(Net);
            Start();
            Control view = Ui.Find(main, "chgrStatusView");
            string[] found = null, read = null, written = null;
            // An async answer that awaits Ui.Wait between steps; each wait also checks that the
            // search button is enabled again.
            ui.Answer(async f =>
            {
                ListView list = Ui.Find<ListView>(f, "lvAdapters");
                Button search = Ui.Find<Button>(f, "btnSearch");
                search.PerformClick();
                await Ui.Wait(() => search.Enabled && list.Items.ContainsKey(NetHost), "the search");
                ListViewItem item = list.Items[NetHost];
                item.Selected = true;
                Ui.Click(f, "btnAdd");
                // Columns of the found row after adding: host, type, serial, name and the
                // registered mark.
                found = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray();
                Ui.Click(f, "btnRead");
                await Ui.Wait(() => search.Enabled && Ui.Find(f, "tboxIpAddress").Text != "", "the read");
                read = Texts(f, Settings);
                // A three-part netmask is refused with an error box, which the OK below answers.
                Ui.Type(f, "tboxNetmask", "255.255.255");
                Ui.Click(f, "btnWrite");
                Ui.Type(f, "tboxNetmask", "255.255.255.0");
                Ui.Type(f, "tboxIpAddress", "192.0.2.77");
                Ui.Type(f, "tboxDns", "192.0.2.60");
                Ui.Type(f, "tboxName", "Bay 9");
                Ui.Type(f, "tboxSsid", "lab");
                Ui.Click(f, "btnWrite");
                // The write is complete once the list's name column shows the new name.
                await Ui.Wait(() => search.Enabled && item.SubItems[3].Text == "Bay 9", "the write");
                Ui.Click(f, "btnRead");
                await Ui.Wait(() => search.Enabled && Ui.Find(f, "tboxIpAddress").Text != "", "the read after the write");
                written = Texts(f, Settings);
                Ui.Click(f, "btnClose");
            });
            // Answers the error box for the bad netmask.
            ui.Answer(DialogResult.OK);
            Ui.MenuItem(view, "NetworkDevices").PerformClick();
            WaitUpdated("the update after the device list");
            Assert.Equal(new[] { NetHost, "ESC-2i", "E2I7001", "Bench 1", "Yes" }, found);
            Assert.Equal(new[] { "Bench 1", "192.0.2.40", "255.255.255.0", "192.0.2.1", "192.0.2.53", "workshop", "secret-1" }, read);
            Assert.Equal("MessageBox " + Resources.NetworkDevices + ": " + Resources.ErrAddressInputError, ui.Seen[1]);
            Assert.Equal(new[] { "Bay 9", "192.0.2.77", "255.255.255.0", "192.0.2.1", "192.0.2.60", "lab", "secret-1" }, written);
            // The status page shows the new name.
            Assert.Equal("Bay 9    ESC-2i    E2I7001", Ui.Find(Panel("E2I7001"), "fbtnChgr").Text);

            // Removed without a search, it leaves the list and the status page.
            ui.Answer(f =>
            {
                ListView list = Ui.Find<ListView>(f, "lvAdapters");
                // Removing needs no search, since the charger is already listed.
                list.Items[NetHost].Selected = true;
                Ui.Click(f, "btnRemove");
                found = list.Items.Cast<ListViewItem>().Select(x => x.Name).ToArray();
                Ui.Click(f, "btnClose");
            });
            Ui.MenuItem(view, "NetworkDevices").PerformClick();
            WaitUpdated("the update after the removal");
            Assert.Empty(found);
            // With no USB chargers and the network one removed, no panel is visible.
            Assert.DoesNotContain(Ui.Find(main, "flpnlChargerView").Controls.Cast<Control>(), p => p.Visible);
        }
    }
}
