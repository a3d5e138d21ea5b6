/*
 * Tests the network charger jobs and the parsing and status rules beneath them. Each test
 * describes one or more chargers as text and serves them from a separate process started by Serve.
 * It then calls a job, or drives an EnduraNetSession directly, and checks what comes back. The
 * constructor clears the adapter setting files and shortens the shared NetAdapter timings before
 * each test. Dispose kills the charger process after each test. Several tests attach a setting
 * file first, because SysInfoUpdate only reads chargers that have one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Serialization;
using VALNORIX.EnduraDevice;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The network charger jobs through NetAdapters, as frmMain and the device list call them,
    /// against the charger stand-in (stubs/NetCharger), inside the test run's network namespace
    /// (NetNamespace.cs); then the rules they rest on.
    /// </summary>
    public class NetAdapterTests : IDisposable
    {
        /// <summary>
        /// Host name of the Bench charger; the tests use it for setting files, AdapterInfo and
        /// lookups, and the served charger answers to it.
        /// </summary>
        const string Host = "esc2i-0001";

        // Channel 0: a digital battery charging. Channel 1: a smart battery that answers from the
        // second read on, and a log of 20 records.
        static readonly string Bench = @"
charger esc2i-0001
serial E2I0001
product 58
version 2.1
name Bench 1
ip 192.0.2.40
netmask 255.255.255.0
gateway 192.0.2.1
dns 192.0.2.53
dhcp 0
ssid workshop
password secret-1
channel
mode 2
type 1
id 4B01A23F
pid 11
rcap 61
cycles 143
chg3 2023-07-03 40 96 30
hitemp 2023-08-05 44
cells 4015 4022 4019 4011
channel
mode 6
late
type 2
serial SB7731
model DUO-C98__
remaining 6500
voltage 14400
design 6800
timeleft 12
log 10
" + string.Concat(Enumerable.Range(0, 20).Select(i => string.Format("rec {0} -5000\n", 15000 - 100 * i)));

        /// <summary>
        /// One NetAdapters instance per test; xUnit builds a new class instance for every test.
        /// </summary>
        readonly NetAdapters net = new NetAdapters();
        /// <summary>
        /// The running charger process, kept so that Stop can end it; null until Serve is called.
        /// </summary>
        Process charger;

        /// <summary>
        /// Runs before every test: it removes each saved adapter setting so that no test sees
        /// another's chargers, and it cuts the discovery cycle, retry count and wait times so that
        /// retries and timeouts finish within a test.
        /// </summary>
        public NetAdapterTests()
        {
            NetNamespace.Check();
            TestEnv.Start();
            foreach (AdapterSetting s in BmsConfig.NetAdapterSettings())
                BmsConfig.RemoveAdapterSetting(s.HostName);
            NetAdapter n = BmsConfig.netAdapter;
            n.mdnsCyc = 200;
            n.mdnsRetry = 7;
            n.battRdWait = 20;
            n.WriteWait = 20;
            n.RetryWait = 20;
        }

        /// <summary>
        /// Ends any charger still running so that the next test can serve its own.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Starts a charger process from the description text and replaces the reference held in
        /// charger.
        /// </summary>
        void Serve(string chargers)
        {
            charger = NetNamespace.StartCharger(chargers);
        }

        /// <summary>
        /// Kills the charger only if one was started and is still running, then waits for it to
        /// exit before returning.
        /// </summary>
        void Stop()
        {
            if (charger != null && !charger.HasExited)
            {
                charger.Kill();
                charger.WaitForExit();
            }
        }

        /// <summary>
        /// Creates the setting file for the Bench charger under Host, with two channels.
        /// </summary>
        static void AttachBench()
        {
            BmsConfig.AttachAdapterSetting(Host, "ESC-2i", "E2I0001", "---", 2);
        }

        [Fact]
        public void SysInfoUpdateReadsTheChargersThatHaveASettingFile()
        {
            // The second charger, product 77, has a setting file too, but only Host is expected
            // back from the update.
            Serve(Bench.Replace("name Bench 1\n", "name Bench 1\nbusy 1\n") + "charger esc2i-0002\naddress 127.0.0.2\nproduct 77\nchannel\n");
            AttachBench();
            BmsConfig.AttachAdapterSetting("esc2i-0002", "X", "X1", "---", 1);
            ChannelSetting cs = BmsConfig.AttachAdapterSetting(Host).channels[1];
            cs.Id = "Left";
            cs.DisPow = 40;
            cs.EndVol = 125;
            // The model's DisEndVolMin is lowered to 100 for the call, yet the limits reported
            // below stay 45/10/140/110, so the reported minimum does not come from this field. The
            // finally block restores it because the model list is shared with later tests.
            AdapterModel m = BmsConfig.AdapterConfigs.Find(a => a.ProductID == 58);
            ushort vmin = m.DisEndVolMin;
            m.DisEndVolMin = 100;
            AdapterInfo[] found;
            try
            {
                found = net.SysInfoUpdate();
            }
            finally
            {
                m.DisEndVolMin = vmin;
            }

            AdapterInfo ai = Assert.Single(found);
            Assert.Equal(new[] { 45, 10, 140, 110 }, new int[] { ai.DisPowMax, ai.DisPowMin, ai.DisEndVolMax, ai.DisEndVolMin });
            Assert.Equal("Bench 1    ESC-2i    E2I0001", ai.ViewID);
            Assert.Equal(2, ai.MaxChannel);
            ChannelInfo c0 = ai.Channel[0], c1 = ai.Channel[1];
            // Channel 1 takes its id, power and end voltage from the setting file written above,
            // not from the charger.
            Assert.Equal("Left 40 125", string.Format("{0} {1} {2}", c1.ChannelId, c1.DisPow, c1.DisEndVol));
            Assert.Equal(new object[] { _VmcStat.Charge, 0, _VmcStat.Complite, 0x80 }, new object[] { c0.VmcStat, (int)c0.BmsStat, c1.VmcStat, (int)c1.BmsStat });
            Assert.True(c0.BatteryIsDigital());
            // 4022 is the largest of the four cell voltages listed for channel 0.
            Assert.Equal("K01a23f 11 61 143 128 4022", string.Format("{0} {1} {2} {3} {4} {5}", c0.Battery.SerialStr(), c0.Battery.Pid,
                c0.Battery.Rcap, c0.Battery.Cyc, c0.Battery.HiTemp.itemp.temp, c0.Battery.vcells[0].vmax));
            Assert.Equal("SB7731 DUO-C98 93 68 7", string.Format("{0} {1} {2} {3} {4}", c1.Battery.SerialStr(), c1.Battery.ModelName,
                c1.Battery.Rcap, c1.Battery.NominalCap, c1.TimeLeft));

            // Setting the clock, refused once by the busy charger, is retried; the charger is
            // listed once.
            Assert.Single(net.SysInfoUpdate(true));
        }

        [Fact]
        public void SysInfoUpdateWithoutSettingFilesReturnsNoneAtOnce()
        {
            // A discovery cycle of 2 s would make the call take longer than the 1 s bound if it
            // searched, so the bound shows that no search runs when no setting file exists.
            BmsConfig.netAdapter.mdnsCyc = 2000;
            Stopwatch sw = Stopwatch.StartNew();
            Assert.Empty(net.SysInfoUpdate());
            Assert.True(sw.ElapsedMilliseconds < 1000);
        }

        [Fact]
        public void SeachAllReportsTheChargersOfTheModelsHostNames()
        {
            // printer-01 reports the same product 58 but is not listed, so the host name decides
            // whether a charger is included, not the product.
            Serve(Bench + "charger printer-01\naddress 127.0.0.3\nproduct 58\nchannel\n");
            List<devTarget> found = new List<devTarget>();
            net.SeachAll(found.Add);
            devTarget t = Assert.Single(found);
            Assert.Equal("esc2i-0001 E2I0001 58 2 Bench 1", string.Format("{0} {1} {2} {3} {4}", t.hostName, t.serial, t.productId, t.maxCh, t.chargerName));
        }

        [Fact]
        public void GraphInfoUpdateReadsTheLogIntoTheChannelsGraph()
        {
            Serve(Bench);
            AdapterInfo ai = new AdapterInfo(Host);
            List<int> steps = new List<int>();
            net.GraphInfoUpdate(ai, 1, steps.Add);
            GraphInfo g = ai.Channel[1].Graph;
            // 13100 and 5000 are record 19 from the Bench log, with the current's sign reversed;
            // the interval 10 comes from "log 10".
            Assert.Equal(new[] { 20, 10, 13100, 5000, 39 }, new[] { g.rec_count, g.interval, g.gRec.vol[19], g.gRec.cur[19], g.capacity });
            Assert.Equal(70.25, g.load, 6);
            Assert.Equal("SB7731 DUO-C98 97", string.Format("{0} {1} {2}", g.SerialString, g.ModelName, g.initialCap));
            // Progress is reported as 70 and then 100 twice.
            Assert.Equal(new[] { 70, 100, 100 }, steps);
        }

        [Fact]
        public void GraphInfoUpdateStopsAfterTheHeaderWhenToldTo()
        {
            Serve(Bench);
            AdapterInfo ai = new AdapterInfo(Host);
            GraphInfo kept = new GraphInfo(), header = null;
            ai.Channel[1].Graph = kept;
            List<int> steps = new List<int>();
            // A header callback that returns 2 ends the job after the header: the channel keeps
            // its old graph and no progress is reported.
            net.GraphInfoUpdate(ai, 1, steps.Add, gi => { header = gi; return 2; });
            Assert.Same(kept, ai.Channel[1].Graph);
            Assert.Equal(20, header.rec_count);
            Assert.Empty(steps);
        }

        [Fact]
        public void GraphInfoUpdateWithoutLogOrChargerRaisesAReadError()
        {
            Serve(Bench);
            AdapterInfo ai = new AdapterInfo(Host);
            ai.Channel[0].Graph = new GraphInfo();
            // Channel 0 of Bench has no log. The read error also clears the graph set just before,
            // and an unknown host raises the same error.
            EnduraNetException e = Assert.Throws<EnduraNetException>(() => net.GraphInfoUpdate(ai, 0));
            Assert.Equal(Properties.Resources.ErrNetCommRead, e.Message);
            Assert.Null(ai.Channel[0].Graph);
            e = Assert.Throws<EnduraNetException>(() => net.GraphInfoUpdate(new AdapterInfo("esc2i-0404"), 0));
            Assert.Equal(Properties.Resources.ErrNetCommRead, e.Message);
        }

        [Fact]
        public void BmsRecordingStartStartsARecordingOnTheChannel()
        {
            Serve(Bench);
            AdapterInfo ai = new AdapterInfo(Host);
            // Channel 1 starts as complete (mode 6). Right after the start it reads Wait with
            // recording on, and a later update sees it charging.
            net.BmsRecordingStart(ai, 1, 35, 120);
            Assert.Equal(_VmcStat.Wait, ai.Channel[1].VmcStat);
            Assert.True(ai.Channel[1].IsBmsRec);
            AttachBench();
            ChannelInfo now = net.SysInfoUpdate()[0].Channel[1];
            Assert.Equal(_VmcStat.Charge, now.VmcStat);
            Assert.True(now.IsBmsRec);
        }

        [Fact]
        public void AdapterIdSettingWritesTheNameAndReadsItBack()
        {
            Serve(Bench);
            AdapterInfo ai = new AdapterInfo(Host) { ModelName = "ESC-2i", SerialString = "E2I0001" };
            net.AdapterIdSetting(ai, "Bay 7");
            Assert.Equal("Bay 7", ai.Name);
            Assert.Equal("Bay 7    ESC-2i    E2I0001", ai.ViewID);
        }

        /// <summary>
        /// Formats the settings in the same order as the Bench lines, with each address byte array
        /// shown as a dotted IPv4 address.
        /// </summary>
        static string Show(NetworkSetting s)
        {
            return string.Join(" ", new IPAddress(s.ipaddr), new IPAddress(s.netmask), new IPAddress(s.geteway), new IPAddress(s.dns), s.dhcp, s.ssid, s.password);
        }

        [Fact]
        public void AdapterSettingWritesWhatIsMarkedAndNetworkInofUpdateReadsItBack()
        {
            Serve(Bench);
            // The name passed to the constructor, "Bay 9", is what IsCnamechanged writes; the last
            // assertion reads it back as the charger name.
            NetworkSetting set = new NetworkSetting("Bay 9");
            net.NetworkInofUpdate(Host, set);
            Assert.Equal("192.0.2.40 255.255.255.0 192.0.2.1 192.0.2.53 0 workshop secret-1", Show(set));

            set.ipaddr = new byte[] { 192, 0, 2, 77 };
            set.netmask = new byte[] { 255, 255, 0, 0 };
            set.geteway = new byte[] { 192, 0, 2, 254 };
            set.dns = new byte[] { 192, 0, 2, 60 };
            set.dhcp = 1;
            set.ssid = "lab";
            set.password = "pw-2";
            set.IsIpChanged = set.IsWifiChanged = set.IsCnamechanged = true;
            net.AdapterSetting(Host, set);
            // With every change flag cleared, this second call writes nothing, so "unmarked" never
            // reaches the charger and the read back still shows "lab".
            set.ssid = "unmarked";
            set.IsIpChanged = set.IsWifiChanged = set.IsCnamechanged = false;
            net.AdapterSetting(Host, set);

            NetworkSetting back = new NetworkSetting("");
            net.NetworkInofUpdate(Host, back);
            Assert.Equal("192.0.2.77 255.255.0.0 192.0.2.254 192.0.2.60 1 lab pw-2", Show(back));
            AttachBench();
            Assert.Equal("Bay 9", net.SysInfoUpdate()[0].Name);
        }

        [Fact]
        public void ChannelSettingClampsToTheModelAndSavesTheChargerSetting()
        {
            // No charger is served here, so the job only checks the values against the limits in
            // ai and saves the setting file.
            AttachBench();
            AdapterInfo ai = new AdapterInfo(Host) { MaxChannel = 2, DisPowMax = 45, DisPowMin = 10, DisEndVolMax = 140, DisEndVolMin = 110 };
            // Each value is clamped to the limits in ai: power 5 becomes 10 and 60 becomes 45; end
            // voltage 100 becomes 110 and 150 becomes 140. Entries past MaxChannel 2 are saved
            // empty, with id blank and zeros.
            net.ChannelSetting(ai, new[] { "L", "R", "x", "y" }, new byte[] { 5, 60, 30, 30 }, new byte[] { 100, 150, 120, 120 });
            AdapterSetting saved;
            using (FileStream fs = File.OpenRead(BmsConfig.AttachAdapterSetting(Host).FileName))
                saved = (AdapterSetting)new XmlSerializer(typeof(AdapterSetting)).Deserialize(fs);
            Assert.Equal("L 10 110|R 45 140| 0 0| 0 0", string.Join("|", saved.channels.Select(c => c.Id + " " + c.DisPow + " " + c.EndVol)));
            Assert.Equal("R 45 140", string.Format("{0} {1} {2}", ai.Channel[1].ChannelId, ai.Channel[1].DisPow, ai.Channel[1].DisEndVol));
        }

        // --- The rules the jobs rest on ---

        static byte[] Mdns(int flags, string instance, int port, bool withA = true)
        {
            List<byte> m = new List<byte> { 0, 0, (byte)(flags >> 8), (byte)flags, 0, 0, 0, (byte)(withA ? 2 : 1), 0, 0, 0, 0 };
            foreach (string l in instance.Split('.'))
            {
                m.Add((byte)l.Length);
                m.AddRange(l.Select(ch => (byte)ch));
            }
            m.AddRange(new byte[] { 0, 0, 33, 0, 1, 0, 0, 0, 120, 0, 7, 0, 0, 0, 0, (byte)(port >> 8), (byte)port, 0 });
            if (withA)
                m.AddRange(new byte[] { 0, 0, 1, 0, 1, 0, 0, 0, 120, 0, 4, 127, 0, 0, 5 });
            return m.ToArray();
        }

        [Fact]
        public void MdnsParseTakesOnlyResponsesWithTheServicesSrvRecord()
        {
            const string Service = "_valnorix_bms._tcp.local.";
            EnduraNetDiscovery d = new EnduraNetDiscovery();
            Func<byte[], devTarget> parse = b => d.mDnsParse(b, b.Length, Service);
            byte[] ok = Mdns(0x8400, Host + "._valnorix_bms._tcp.local", 57423);
            devTarget t = parse(ok);
            Assert.Equal("esc2i-0001 127.0.0.5 57423", string.Format("{0} {1} {2}", t.hostName, t.address, t.port));
            // Without the A record the answer is still accepted, but the address is 0.0.0.0.
            Assert.Equal("0.0.0.0", parse(Mdns(0x8400, Host + "._valnorix_bms._tcp.local", 57423, false)).address.ToString());
            // These answers give null: flags other than 0x8400, another service name, port 0, and
            // an answer cut short by 20 bytes.
            Assert.Null(parse(Mdns(0x0000, Host + "._valnorix_bms._tcp.local", 57423)));
            Assert.Null(parse(Mdns(0x8403, Host + "._valnorix_bms._tcp.local", 57423)));
            Assert.Null(parse(Mdns(0x8400, Host + "._other._tcp.local", 57423)));
            Assert.Null(parse(Mdns(0x8400, Host + "._valnorix_bms._tcp.local", 0)));
            Assert.Null(parse(ok.Take(ok.Length - 20).ToArray()));
            // The instance "a.b" is too short to hold the service name "b." plus a host part, so
            // it gives null.
            byte[] short3 = Mdns(0x8400, "a.b", 57423);
            Assert.Null(d.mDnsParse(short3, short3.Length, "b."));
        }

        [Fact]
        public void ChannelStatusFollowsTheModeTable()
        {
            // Each row is mode, sub mode, the expected status and whether a BMS recording is
            // expected. Row n is served as channel n, so the Select index doubles as the channel
            // number.
            var table = new[] { (0, 0, _VmcStat.None, false), (1, 0, _VmcStat.Wait, false), (2, 0, _VmcStat.Charge, false),
                (3, 0, _VmcStat.Charge, true), (4, 0, _VmcStat.Discharge, true), (5, 0, _VmcStat.ChargeLast, true),
                (6, 0, _VmcStat.Complite, false), (7, 0, _VmcStat.Charge, false), (8, 0, _VmcStat.None, false),
                (1, 3, _VmcStat.Charge, false), (1, 6, _VmcStat.Charge, false), (1, 7, _VmcStat.Wait, false),
                (1, 9, _VmcStat.Complite, false), (2, 9, _VmcStat.Charge, false) };
            Serve("charger " + Host + "\n" + string.Concat(table.Select(r => string.Format("channel\nmode {0}\nsub {1}\n", r.Item1, r.Item2))));
            // One session over TCP on port 57423 is opened once and reused for every channel of
            // the table.
            using (EnduraNetSession s = new EnduraNetSession(2000))
            {
                s.Open("127.0.0.1", 57423);
                var got = table.Select((r, ch) =>
                {
                    ChannelInfo ci = new ChannelInfo();
                    s.SelectChannel((byte)ch);
                    s.ChannelStatusRead(ci);
                    return (r.Item1, r.Item2, ci.VmcStat, ci.IsBmsRec);
                }).ToArray();
                // Tuples compare item by item, so a single wrong status or recording flag fails
                // the whole table.
                Assert.Equal(table, got);
            }
        }

        [Fact]
        public void BatteryAndLogHeaderFollowTheBatteryTypeRules()
        {
            // Each channel a battery, and a log of it; expected: type, serial, model and product
            // id of the battery read, then those of the log header.
            var cases = new[] {
                ("type 1\nserial V150-22871\npid 12", "1 V150-22871  12 / V150-22871  12"),
                ("type 1\nserial UN_0042\nid 4B01A23F\npid 11", "1 K01a23f  11 / K01a23f  11"),
                ("type 1\nserial 20240117\nid 01A23F77\npid 11", "1 a23f7700  11 / a23f7700  11"),
                ("type 1\nserial K1\npid 0", "0 K1  0 / B000000  0"),
                ("type 3\nserial K1", "0 K1  0 / B000000  0"),
                ("type 2\nserial SB7731\nmodel DUO-C98__", "1 SB7731 DUO-C98 0 / SB7731 DUO-C98 0"),
                ("type 2\nmodel DUO-95", "1 00000000 DUO-95 0 / 00000000 DUO-95 0"),
                ("type 2\nmaker VALNORIX\nmodel E-X1", "1 00000000 E-X1 0 / 00000000 E-X1 0"),
                ("type 2\nmodel E-X1", "2   0 / B000000  0") };
            // Every case becomes its own channel with a one-record log, so case n is read on
            // channel n.
            Serve("charger " + Host + "\n" + string.Concat(cases.Select(c => "channel\n" + c.Item1 + "\nlog 10\nrec 12000 -3000\n")));
            using (EnduraNetSession s = new EnduraNetSession(2000))
            {
                s.Open("127.0.0.1", 57423);
                string[] got = cases.Select((c, ch) =>
                {
                    AdapterInfo ai = new AdapterInfo(Host);
                    ChannelInfo ci = ai.Channel[0];
                    s.SelectChannel((byte)ch);
                    s.BatteryDataRead(ci, 0);
                    // The two-argument SelectChannel comes before reading the log header; the
                    // battery read above uses the single-argument form.
                    s.SelectChannel((byte)ch, 0);
                    GraphInfo g = s.LogHeaderRead(ai, 0);
                    return string.Format("{0} {1} {2} {3} / {4} {5} {6}", ci.Vmt, ci.Battery.SerialString, ci.Battery.ModelName, ci.Battery.Pid,
                        g.SerialString, g.ModelName, g.Pid);
                }).ToArray();
                Assert.Equal(cases.Select(c => c.Item2).ToArray(), got);
            }
        }

        [Fact]
        public async Task TheFirstQueryFindsAChargerAndTheRepeatedOneALateCharger()
        {
            Serve(Bench);
            NetAdapter n = BmsConfig.netAdapter;
            // With no retries and a 3 s cycle, the first query alone must find the charger that is
            // already running.
            n.mdnsRetry = 0;
            n.mdnsCyc = 3000;
            NetworkSetting set = new NetworkSetting("");
            net.NetworkInofUpdate(Host, set);
            Assert.Equal("workshop", set.ssid);

            Stop();
            n.mdnsRetry = 7;
            // The charger is stopped and served again 300 ms after the job starts. With 7 retries
            // at 500 ms cycles, a repeated query can still find it.
            n.mdnsCyc = 500;
            set = new NetworkSetting("");
            Task job = Task.Run(() => net.NetworkInofUpdate(Host, set));
            await Task.Delay(300);
            Serve(Bench);
            await job;
            Assert.Equal("workshop", set.ssid);
        }

        [Fact]
        public void ASessionThatKeepsFailingIsRetriedThenRaised()
        {
            Serve(Bench);
            BmsConfig.netAdapter.RetryWait = 200;
            AdapterInfo ai = new AdapterInfo(Host);
            // Bench has no channel 2, so every session attempt fails. The elapsed time must cover
            // Retry waits of 200 ms before the read error is raised and the graph is cleared.
            ai.Channel[2].Graph = new GraphInfo();
            Stopwatch sw = Stopwatch.StartNew();
            EnduraNetException e = Assert.Throws<EnduraNetException>(() => net.GraphInfoUpdate(ai, 2));
            Assert.True(sw.ElapsedMilliseconds >= BmsConfig.netAdapter.Retry * 200);
            Assert.Equal(Properties.Resources.ErrNetCommRead, e.Message);
            Assert.Null(ai.Channel[2].Graph);
        }
    }
}
