using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The USB charger jobs through UsbAdapters, as frmMain calls them, against chargers that the
    /// WinUsb stand-in emulates from a charger file each test writes.
    /// </summary>
    public class UsbAdapterTests
    {
        // Charger A (VL-4Si, version 6.2): a DUO-C98 charging, an ELITE (two packs) complete, an
        // IPL-98 discharging in a BMS recording with a graph, an empty channel. Then a charger of
        // an unknown model, and charger C (ESC-4i, version 5.3) with an E-7 waiting.
        static readonly string Base =
            Charger("10 62", "41 19 06 23") +
            "4D @9 00 2D 00 0A 00 8C 00 5A\n57 @292 00 4B 00 00 00 00 00 00 00 88 00 00 00 00 00 00\n" +
            "channel 0\n4E @11 10 00 01\n4E @6 1E 00 78\n81 @20 0D\n99 @0 07 \"D210458\"\n81 @7 3A\n81 @16 00 8E\n81 @42 2A 8C\n" +
            "81 @21 23\n81 @18 \"L214\"\n81 @43 \"U0017\"\n81 @17 44\n81 @22 62\n81 @29 30 B4 1E A8 60\n81 @31 2F 6E 1E A0 5C\n" +
            "81 @32 30 C3 1E 6E 5A\n81 @36 2D 09 6C\n81 @37 2E EF 82 64 6E\n81 @39 2F 02 82\n81 @27 2A 6F\n81 @6 5C\n" +
            "81 @83 0F 6E\n81 @84 0F 70\n81 @85 0F 6C\n81 @86 0F 71\n" +
            "channel 1\n4E @11 20 00 01\n81 @20 07\n99 @0 07 \"E182207\"\n81 @51 00\n81 @83 10 68\n81 @84 10 66\n81 @85 10 69\n81 @86 10 67\n" +
            "channel 2\n4E @11 84 00 01\n4E @22 40 00\n81 @20 0B\n99 @0 07 \"I210358\"\n" + Graph() +
            "channel 3\n4E @11 01\n" +
            Charger("63 10", "41 00 00 01") +
            Charger("12 53", "43 20 11 05") +
            "channel 0\n4E @11 02 00 01\n81 @20 05\n81 @19 45 18 22 07\n81 @7 2E\n81 @16 02 1A\n81 @43 \"ST-04\"\n81 @30 30 C9 19 AE 5A\n";

        /// <summary>
        /// A new UsbAdapters for each test, so no cached adapter or graph state carries over from
        /// another test.
        /// </summary>
        readonly UsbAdapters usb;

        public UsbAdapterTests()
        {
            // TestEnv.Start returns at once after its first call, so every test constructor can
            // call it and the temporary Home and config are made only once per run.
            TestEnv.Start();
            usb = new UsbAdapters();
        }

        static string Charger(string pidVersion, string serial)
        {
            // Builds the charger record that opens each charger in a file; only the two byte
            // groups passed in change. In Base, the first and third chargers give host names
            // 16.41190623 and 18.43201105, and the middle one is left out of the list.
            return "charger\n40 @0 " + pidVersion + " \"TEST-4\" 00 00 00 00 00 04 " + serial + " 01 " +
                "\"CH1\" 00 00 00 00 00 \"CH2\" 00 00 00 00 00 \"CH3\" 00 00 00 00 00 \"CH4\" 00 00 00 00 00\n";
        }

        /// <summary>150 samples of 2 A, every 20 s, from 15.000 V down by 5 mV a sample.</summary>
        static string Graph()
        {
            // The header and identity lines come before the record line; each sample the loop adds
            // goes onto the open record line at offset 142, so the trailing newline is added only
            // after the loop.
            StringBuilder s = new StringBuilder("22 @0 49 21 03 58 00 00 00 00 00 00 00 00 00 14 00 04 13 88 03 E8 00 96\n" +
                "22 @57 0B\n22 @58 23\n22 @59 62\n22 @122 2A 72\n22 @124 07 \"I210358\"\n22 @142");
            // Worked example: k = 0 gives 3000 = 0x0BB8, written as "0B B8", and k = 149 gives
            // 2851 = 0x0B23. The graph test expects 15000 and 14255 for these, five times the
            // count.
            for (int k = 0; k < 150; k++)
                s.AppendFormat(" 00 7D {0:X2} {1:X2}", (3000 - k) >> 8, (3000 - k) & 0xFF);
            return s.Append('\n').ToString();
        }

        /// <summary>Writes a charger file to a new path and attaches its chargers.</summary>
        static void Attach(string text)
        {
            string path = Path.Combine(TestEnv.Home, Guid.NewGuid().ToString("N") + ".chargers");
            File.WriteAllText(path, text);
            Environment.SetEnvironmentVariable("BMS_USB_CHARGERS", path);
        }

        AdapterInfo[] List(bool readAll)
        {
            AdapterInfo[] list = usb.SysInfoUpdate(readAll);
            // SysInfoUpdate's order is not relied on; sorting by uIndex keeps list[0] as charger A
            // and list[1] as charger C in every test.
            Array.Sort(list, (a, b) => a.uIndex.CompareTo(b.uIndex));
            return list;
        }

        static void AssertConnectionChanged(Action job)
        {
            // Matching the resource text, not just the type, means a BmsException raised for any
            // other reason fails the assertion.
            Assert.Equal(Properties.Resources.ErrUsbConnectionChanged, Assert.Throws<BmsException>(job).Message);
        }

        /// <summary>
        /// Reads everything with readAll true and checks the decoded fields against Base. It also
        /// checks that a settings file named from the model and serial is created under the XDG
        /// data folder set by TestEnv.
        /// </summary>
        [Fact]
        public void SysInfoUpdateListsChargersChannelsAndBatteries()
        {
            Attach(Base);
            AdapterInfo[] list = List(true);

            Assert.Equal(new[] { "16.41190623", "18.43201105" }, Array.ConvertAll(list, a => a.hostName));
            AdapterInfo ai = list[0];
            Assert.Equal(new object[] { "TEST-4", "A190623", "6.2", (ushort)4, (ushort)45, (ushort)10, (ushort)140, (ushort)100 },
                new object[] { ai.ModelName, ai.SerialStr(), ai.VersionStr(), ai.MaxChannel, ai.DisPowMax, ai.DisPowMin, ai.DisEndVolMax, ai.DisEndVolMin });
            Assert.Equal("---    TEST-4    A190623", ai.ViewID);
            Assert.True(File.Exists(Path.Combine(TestEnv.Home, "share", "BMS", "ChargerSetting", "TEST-4.A190623.Setting.xml")));
            Assert.Equal(new[] { "CH1", "CH2", "CH3", "CH4" }, Array.ConvertAll(ai.Channel, c => c.ChannelId));
            Assert.Equal(new ushort[] { 75, 0, 136, 0 }, Array.ConvertAll(ai.Channel, c => c.TimeLeft));
            Assert.Equal(new[] { _VmcStat.Charge, _VmcStat.Complite, _VmcStat.Discharge, _VmcStat.None }, Array.ConvertAll(ai.Channel, c => c.VmcStat));
            Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(ai.Channel, c => c.IsBmsRec));
            Assert.Equal(new byte[] { 1, 1, 1, 0 }, Array.ConvertAll(ai.Channel, c => c.Vmt));
            Assert.Equal(new byte[] { 0, 0, 0x40, 0 }, Array.ConvertAll(ai.Channel, c => c.BmsStat));
            Assert.Equal(new ushort[] { 1, 1, 1, 1 }, Array.ConvertAll(ai.Channel, c => c.Disbox));
            Assert.Equal(30, ai.Channel[0].DisPow);
            Assert.Equal(120, ai.Channel[0].DisEndVol);

            ValnorixDigitalInfo b = ai.Channel[0].Battery;
            Assert.True(b.readComplete);
            Assert.Equal(new object[] { (ushort)13, "D210458", (byte)58, (ushort)142, (ushort)0x2A8C, "2.3", "L214", "U0017", (byte)68, (byte)98 },
                new object[] { b.Pid, b.SerialString, b.Rcap, b.Cyc, b.Ffcdate.date, b.VersionH + "." + b.VersionL, b.LotStr(), b.UsreidStr(), b.NominalCap, b.InitialCap });
            Assert.Equal(new object[] { (ushort)0x30B4, (byte)30, (byte)168, (byte)0x60, (ushort)0x2F6E, (byte)160 },
                new object[] { b.DisRec[0].idate.date, b.DisRec[0].load, b.DisRec[0].time, b.DisRec[0].itemp.temp, b.DisRec[2].idate.date, b.DisRec[2].time });
            Assert.Equal(new object[] { (ushort)0x30C3, (byte)30, (byte)110, (byte)0x5A }, new object[] { b.ChgRec[0].idate.date, b.ChgRec[0].cur, b.ChgRec[0].time, b.ChgRec[0].itemp.temp });
            Assert.Equal(new object[] { (ushort)0x2D09, (byte)108, (byte)130, (byte)100, (byte)0x6E, (ushort)0x2F02, (byte)0x82, (ushort)0x2A6F, (byte)0x5C },
                new object[] { b.MinVol.idate.date, b.MinVol.vol, b.HiLoadRec.vol, b.HiLoadRec.cur, b.HiLoadRec.itemp.temp, b.HiTemp.idate.date, b.HiTemp.itemp.temp, b.Shipdate.date, b.CellTemp.temp });
            Assert.Equal(new ushort[] { 3950, 3952, 3948, 3953, 3948, 3953 },
                new[] { b.vcells[0].v1, b.vcells[0].v2, b.vcells[0].v3, b.vcells[0].v4, b.vcells[0].vmin, b.vcells[0].vmax });
            Assert.Equal(2, ai.Channel[1].Battery.vcells.nPack);
        }

        [Fact]
        public void SysInfoUpdateOfOneChargerRereadsItAndRefusesAnotherIdentity()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            // Gives channel 0 the status bytes channel 1 has, which read as Complite; the same
            // charger identity lets SysInfoUpdate(ai) reread it in place.
            Attach(Base.Replace("4E @11 10 00 01", "4E @11 20 00 01"));
            usb.SysInfoUpdate(ai);
            Assert.Equal(_VmcStat.Complite, ai.Channel[0].VmcStat);
            Assert.Equal("---    TEST-4    A190623", ai.ViewID);

            // Only the charger serial changes here, and that alone is enough to make the reread
            // throw.
            Attach(Base.Replace("41 19 06 23", "41 19 06 24"));
            AssertConnectionChanged(() => usb.SysInfoUpdate(ai));
        }

        [Fact]
        public void BatteryInfoUpdateReadsTheWholeBatteryOfAnOlderCharger()
        {
            Attach(Base);
            // With readAll false the battery of charger C is not fully read yet, so readComplete
            // is false and Cyc is still zero before BatteryInfoUpdate.
            AdapterInfo ai = List(false)[1];
            ValnorixDigitalInfo b = ai.Channel[0].Battery;
            Assert.False(b.readComplete);
            Assert.Equal((ushort)0, b.Cyc);

            usb.BatteryInfoUpdate(ai, 0);
            Assert.True(b.readComplete);
            Assert.Equal(new object[] { (ushort)5, "E182207", (byte)46, (ushort)538, "ST-04", (ushort)0x30C9, (byte)25, (byte)174 },
                new object[] { b.Pid, b.SerialString, b.Rcap, b.Cyc, b.UsreidStr(), b.DisRec[1].idate.date, b.DisRec[1].load, b.DisRec[1].time });
        }

        [Fact]
        public void GraphInfoUpdateReadsTheGraphStopsOnRequestAndReusesTheCache()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            GraphInfo header = null;
            // The compare callback returns 1 after seeing only the header, and ai.Channel[2].Graph
            // stays null, so this result stops the read before the records are stored.
            usb.GraphInfoUpdate(ai, 2, null, g => { header = g; return 1; });
            Assert.Null(ai.Channel[2].Graph);
            Assert.Equal(150, header.rec_count);

            List<int> progress = new List<int>();
            // Progress comes in ten steps of ten percent, and the comparison with the channel's
            // battery lets the full read complete.
            usb.GraphInfoUpdate(ai, 2, progress.Add, g => ai.Channel[2].CompareBatteryAndGraph(g));
            GraphInfo gi = ai.Channel[2].Graph;
            Assert.Equal(new[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }, progress);
            Assert.True(gi.readComplete);
            Assert.Equal(new object[] { (ushort)150, (byte)20, (ushort)11, "I210358", "2.3", 98, (ushort)0x2A72, "16.41190623", 2 },
                new object[] { gi.rec_count, gi.interval, gi.Pid, gi.SerialString, gi.VersionStr(), gi.initialCap, gi.ffcdate.date, gi.hostName, gi.channel });
            Assert.Equal(new[] { 15000, 14995, 14255 }, new[] { gi.gRec.vol[0], gi.gRec.vol[1], gi.gRec.vol[149] });
            Assert.Equal(new[] { 2000, 2000 }, new[] { gi.gRec.cur[0], gi.gRec.cur[149] });
            Assert.Equal(29.255, gi.load, 3);
            Assert.Equal(243, gi.capacity);

            // A call without callbacks returns the graph already stored; Assert.Same shows the
            // same object was kept rather than read again.
            usb.GraphInfoUpdate(ai, 2);
            Assert.Same(gi, ai.Channel[2].Graph);
        }

        [Fact]
        public void BmsRecordingStartsAndCancelsAndTheGraphIsDeleted()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            Assert.False(usb.IsBmsRecordingNow(ai, 0));
            // Channel 2 was already recording in Base; starting channel 0 does not change it.
            usb.BmsRecordingStart(ai, 0);
            Assert.True(usb.IsBmsRecordingNow(ai, 0));
            Assert.True(usb.IsBmsRecordingNow(ai, 2));
            usb.BmsRecordingCancel(ai, 2);
            // The cancel takes effect only when it is read back by SysInfoUpdate: channel 2 stops
            // recording but keeps discharging.
            usb.SysInfoUpdate(ai);
            Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(ai.Channel, c => c.IsBmsRec));
            Assert.Equal(_VmcStat.Discharge, ai.Channel[2].VmcStat);

            usb.GraphInfoDelelte(ai, 2);
            usb.SysInfoUpdate(ai);
            Assert.False(ai.Channel[2].IsGraphExist());
        }

        [Fact]
        public void UserIdIsWrittenToTheSameBatteryOnly()
        {
            Attach(Base);
            AdapterInfo ai = List(true)[0];

            // IsCurrentBattery is called first; it checks the battery is still the one read before
            // the user ID is written.
            usb.IsCurrentBattery(ai, 0);
            usb.UserIdSetting(ai, 0, "NEW1");
            usb.BatteryInfoUpdate(ai, 0);
            // The written ID reads back as its ASCII bytes followed by a terminating zero.
            Assert.Equal(Encoding.ASCII.GetBytes("NEW1\0"), ai.Channel[0].Battery.UserID);

            // A different battery serial on the same channel makes the same check throw the
            // connection-changed error.
            Attach(Base.Replace("D210458", "D219999"));
            AssertConnectionChanged(() => usb.IsCurrentBattery(ai, 0));
        }

        [Fact]
        public void ChannelIdsAndDischargeSettingsAreWrittenToTheCharger()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            usb.VmChannelIdSetting(ai, new[] { "W", "XRAY-12", "Y", "Z" });
            // All values lie within the limits read in the first test (power 10 to 45, end voltage
            // 100 to 140), so they read back unchanged.
            usb.VmDischgSetting(ai, ai.MaxChannel, new byte[] { 20, 25, 30, 35 }, new byte[] { 110, 115, 120, 125 });
            usb.SysInfoUpdate(ai);
            Assert.Equal(new[] { "W", "XRAY-12", "Y", "Z" }, Array.ConvertAll(ai.Channel, c => c.ChannelId));
            Assert.Equal(new byte[] { 20, 25, 30, 35 }, Array.ConvertAll(ai.Channel, c => c.DisPow));
            Assert.Equal(new byte[] { 110, 115, 120, 125 }, Array.ConvertAll(ai.Channel, c => c.DisEndVol));
        }

        [Fact]
        public void ChannelStateComesFromTheStatusBitsInTheirOrder()
        {
            // Eight status values spread over two chargers of four channels each: i / 4 picks the
            // charger serial ending 00 or 01, so the two are distinct, and i % 4 picks the
            // channel. For example, i = 5 adds no charger line and gives channel 1 the status "04
            // 00 00", expected to read as Discharge.
            string[] st = { "00 00 00", "11 00 00", "02 00 00", "88 00 02", "14 00 00", "04 00 00", "20 00 00", "A0 00 00" };
            string text = "";
            for (int i = 0; i < st.Length; i++)
                text += (i % 4 == 0 ? Charger("10 62", "41 00 00 0" + i / 4) : "") + "channel " + i % 4 + "\n4E @11 " + st[i] + "\n";
            Attach(text);
            AdapterInfo[] list = List(false);

            List<ChannelInfo> ch = new List<ChannelInfo>(list[0].Channel);
            ch.AddRange(list[1].Channel);
            Assert.Equal(new[] { _VmcStat.None, _VmcStat.None, _VmcStat.Wait, _VmcStat.Wait, _VmcStat.Charge, _VmcStat.Discharge, _VmcStat.Complite, _VmcStat.Complite },
                ch.ConvertAll(c => c.VmcStat).ToArray());
            // Indices 3 and 7 are the only ones expected to read as recording, while also being
            // Wait and Complite.
            Assert.Equal(new[] { false, false, false, true, false, false, false, true }, ch.ConvertAll(c => c.IsBmsRec).ToArray());
            Assert.All(ch, c => Assert.Equal(0, c.Vmt));
        }

        [Fact]
        public void DischargeSettingsAreClampedToTheChargerLimits()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            // Worked example: power 5 rises to 10 and 50 falls to 45, while 45 and 10 stay; end
            // voltage 90 rises to 100 and 150 falls to 140.
            usb.VmDischgSetting(ai, ai.MaxChannel, new byte[] { 5, 50, 45, 10 }, new byte[] { 90, 150, 100, 140 });
            usb.SysInfoUpdate(ai);
            Assert.Equal(new byte[] { 10, 45, 45, 10 }, Array.ConvertAll(ai.Channel, c => c.DisPow));
            Assert.Equal(new byte[] { 100, 140, 100, 140 }, Array.ConvertAll(ai.Channel, c => c.DisEndVol));
        }

        [Fact]
        public void MultiPackCellsAreReadOnePackAnUpdate()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];
            CellVoltages vc = ai.Channel[1].Battery.vcells;
            // After the first listing only pack 0 of the two-pack battery holds voltages, and
            // rSelect is 0.
            Assert.Equal(new[] { 0, 4200, 0 }, new[] { vc.rSelect, vc[0].v1, vc[1].v1 });

            // Each SysInfoUpdate reads the pack rSelect points at and moves it on, so pack 1 is
            // filled here and rSelect comes back to 0 on the next call.
            usb.SysInfoUpdate(ai);
            Assert.Equal(new[] { 1, 4200, 4199 }, new[] { vc.rSelect, vc[1].v1, vc[1].v4 });
            usb.SysInfoUpdate(ai);
            Assert.Equal(0, vc.rSelect);
        }

        [Fact]
        public void AGoneChargerIsNotListedAndRaisesConnectionChanged()
        {
            Attach(Base);
            AdapterInfo ai = List(false)[0];

            // Points the variable at a file that is never written, so no charger is attached and
            // the AdapterInfo read earlier now refers to a charger that is gone.
            Environment.SetEnvironmentVariable("BMS_USB_CHARGERS", Path.Combine(TestEnv.Home, "no.chargers"));
            Assert.Empty(usb.SysInfoUpdate(true));
            AssertConnectionChanged(() => usb.IsBmsRecordingNow(ai, 0));
        }
    }
}
