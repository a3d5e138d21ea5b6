/*
 * Unit tests of the non-UI parts: setting files, the battery database, mDNS response parsing,
 * byte-buffer reads, range repair of settings, the cell-balance condition, packed dates and the
 * installer's custom action. The mDNS tests build DNS messages byte by byte through Name, Word and
 * Record. Response combines these into one message with two answer records and two additional
 * records. Variants with other flags, another service, a zero port or a cut length check what
 * mDnsParse rejects. The installer test runs a separate executable under mono, then calls a
 * private method through reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using VALNORIX.EnduraDevice;
using VALNORIX.Tools;
using Xunit;

namespace BMS.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Runs before each test, since xUnit creates a new instance for each one.
        /// </summary>
        public CoreTests()
        {
            TestEnv.Start();
        }

        [Fact]
        public void ConfigCreatesItsFilesInTheUserFolder()
        {
            string dir = Path.Combine(TestEnv.Home, "share", "BMS");
            Assert.True(File.Exists(Path.Combine(dir, "BmsSetting.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "ModelSetting.xml")));
            Assert.True(Directory.Exists(Path.Combine(dir, "ChargerSetting")));
            // At least one adapter setting with ProductID 16 is present after start.
            Assert.Contains(BmsConfig.AdapterConfigs, m => m.ProductID == 16);
        }

        [Fact]
        public void DatabaseInsertsUpdatesListsAndDeletes()
        {
            var bd = new BatteryDetail { BatteryModel = "E-7", SerialNumber = "A12345", BatteryUserId = "U1", LotNumber = "L", NumberOfCycles = 3,
                FfcDate = DateTime.Now, Cr1Date = DateTime.Now, Cr2Date = DateTime.Now, Cr3Date = DateTime.Now, Dr1Date = DateTime.Now, Dr2Date = DateTime.Now,
                Dr3Date = DateTime.Now, HighLoadDate = DateTime.Now, LowTempDate = DateTime.Now, HighTempDate = DateTime.Now, OverDischargeDate = DateTime.Now,
                DateOfRecord = DateTime.Now, DischargeDataFileName = "g1.csv" };
            // The new row's id comes back positive; the later calls select the row with "Id="
            // conditions built from it.
            long id = BmsDatabase.InsertBatteryDetailRecord(bd);
            Assert.True(id > 0);
            // UpdateRecord takes the assignment text and the condition text, and returns the
            // number of rows changed, here 1.
            Assert.Equal(1, BmsDatabase.UpdateRecord("NumberOfCycles=7", "Id=" + id));
            var list = BmsDatabase.GetBatteryDetailRecords("Id=" + id);
            Assert.Single(list);
            Assert.Equal(7, list[0].NumberOfCycles);
            // DeleteRecord returns the DischargeDataFileName of each deleted row, here the single
            // file.
            Assert.Equal(new[] { "g1.csv" }, BmsDatabase.DeleteRecord("Id=" + id));
            Assert.Empty(BmsDatabase.GetBatteryDetailRecords("Id=" + id));
        }
    
        /// <summary>
        /// Writes a DNS name as each dot-separated label's length byte followed by its ASCII bytes,
        /// ended by a zero byte; "a.bc" becomes 1 'a' 2 'b' 'c' 0. Empty labels, such as one from a
        /// trailing dot, are dropped.
        /// </summary>
        static void Name(List<byte> m, string name)
        {
            foreach (string l in name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                m.Add((byte)l.Length);
                m.AddRange(Encoding.ASCII.GetBytes(l));
            }
            m.Add(0);
        }

        /// <summary>
        /// Writes the low 16 bits of v high byte first, the byte order of DNS fields; 57423 becomes
        /// 0xE0 0x4F.
        /// </summary>
        static void Word(List<byte> m, int v)
        {
            m.Add((byte)(v >> 8));
            m.Add((byte)v);
        }

        /// <summary>
        /// Writes the part of a resource record that follows its owner name: type, class 1 (IN), a
        /// 32-bit TTL of 120 as two words, the data length, then the data. The caller writes the
        /// owner name first.
        /// </summary>
        static void Record(List<byte> m, int type, byte[] data)
        {
            Word(m, type); Word(m, 1); Word(m, 0); Word(m, 120); Word(m, data.Length);
            m.AddRange(data);
        }

        /// <summary>
        /// A response to the PTR query: PTR and TXT answers, then SRV and A records; the SRV
        /// name points back into the PTR answer.
        /// </summary>
        static byte[] Response(string service, ushort flags = 0x8400, int srvPort = 57423)
        {
            // Header: id 0, the flags, one question, two answers, no authority records and two
            // additional records.
            var m = new List<byte>();
            Word(m, 0); Word(m, flags); Word(m, 1); Word(m, 2); Word(m, 0); Word(m, 2);
            // The question asks for type 12 (PTR) in class 1.
            Name(m, service); Word(m, 12); Word(m, 1);
            // Offset of the PTR answer's owner name, which the TXT record's compression pointer
            // refers to. The pointers below hold the offset in a single byte, so it has to stay
            // under 256.
            int serviceAt = m.Count;
            Name(m, service);
            var ptr = new List<byte>();
            Name(ptr, "esc2i-0001." + service);
            // PTR data: the instance name, which is the service name with the "esc2i-0001" label
            // in front.
            Record(m, 12, ptr.ToArray());
            // 0xC0 followed by the offset forms a DNS compression pointer, so the TXT record's
            // owner is the service name written at serviceAt.
            m.AddRange(new byte[] { 0xC0, (byte)serviceAt });
            // TXT data holding one string: length 3, then "a=1".
            Record(m, 16, new byte[] { 3, (byte)'a', (byte)'=', (byte)'1' });
            // Offset of the SRV owner name, which the A record reuses through a pointer.
            int instanceAt = m.Count;
            Name(m, "esc2i-0001." + service);
            var srv = new List<byte>();
            // SRV data: priority 0, weight 0, the port, then the target host.
            Word(srv, 0); Word(srv, 0); Word(srv, srvPort);
            Name(srv, "esc2i-0001.local");
            Record(m, 33, srv.ToArray());
            m.AddRange(new byte[] { 0xC0, (byte)instanceAt });
            Record(m, 1, new byte[] { 10, 1, 2, 3 });
            return m.ToArray();
        }

        [Fact]
        public void MdnsResponseBecomesDevTarget()
        {
            byte[] msg = Response("_valnorix_bms._tcp.local");
            // The service is passed with its trailing dot. The expected host name is the instance
            // label alone, the instance name keeps the dot, and the address and port come from the
            // A and SRV records.
            devTarget t = new EnduraNetDiscovery().mDnsParse(msg, msg.Length, "_valnorix_bms._tcp.local.");
            Assert.Equal("esc2i-0001", t.hostName);
            Assert.Equal("esc2i-0001._valnorix_bms._tcp.local.", t.instanceName);
            Assert.Equal("10.1.2.3", t.address.ToString());
            Assert.Equal(57423, t.port);
        }

        [Fact]
        public void MdnsParseDropsQueriesOtherServicesAndBrokenMessages()
        {
            var d = new EnduraNetDiscovery();
            const string svc = "_valnorix_bms._tcp.local.";
            // Flags of 0x0000 make the message a query, not a response.
            byte[] query = Response("_valnorix_bms._tcp.local", 0x0000);
            // 0x8403 is a response carrying response code 3, an error.
            byte[] error = Response("_valnorix_bms._tcp.local", 0x8403);
            byte[] other = Response("_printer._tcp.local");
            // An SRV port of 0.
            byte[] noPort = Response("_valnorix_bms._tcp.local", 0x8400, 0);
            byte[] cut = Response("_valnorix_bms._tcp.local");
            Assert.Null(d.mDnsParse(query, query.Length, svc));
            Assert.Null(d.mDnsParse(error, error.Length, svc));
            Assert.Null(d.mDnsParse(other, other.Length, svc));
            Assert.Null(d.mDnsParse(noPort, noPort.Length, svc));
            // A length six bytes short leaves out the A record's length word and address, so the
            // records claim more bytes than the given length holds.
            Assert.Null(d.mDnsParse(cut, cut.Length - 6, svc));
        }

        [Fact]
        public void CbufReadsWordsLowByteFirstUnlessBigAndTextUpToZero()
        {
            byte[] b = { 0x34, 0x12, (byte)'A', (byte)'B', 0, (byte)'C', 0x41, 0x01, 0x02, 0x03 };
            // Without an endian argument GetWord reads the low byte first, so 0x34 0x12 gives
            // 0x1234; with Big it gives 0x3412.
            Assert.Equal(0x1234, cbuf.GetWord(b, 0));
            Assert.Equal(0x3412, cbuf.GetWord(b, 0, cbuf.Endian.Big));
            // GetString stops at the zero byte at index 4, although four bytes were asked for.
            Assert.Equal("AB", cbuf.GetString(b, 2, 4));
            Assert.Equal("AB", cbuf.GetSerialStr(b, 2, 2));
            // With 0x41 first, the result starts with 'A', followed by the next three bytes as
            // two-digit hex. With 0x05 first, the test expects hex digits only.
            Assert.Equal("A010203", cbuf.GetValnorixBatterySerialStr(b, 6));
            b[6] = 0x05;
            Assert.Equal("01020300", cbuf.GetValnorixBatterySerialStr(b, 6));
        }

        [Fact]
        public void SettingsValidateRepairsOutOfRangeValues()
        {
            // Every field is out of range, so Validate repairs them and returns false; a second
            // call on the repaired values returns true.
            var au = new AutoUpdateSetting { Ena = 3, Min = 10, Max = 5, Intval = 90 };
            Assert.False(au.Validate());
            Assert.Equal(new[] { 1, 1, 60, 60 }, new[] { au.Ena, au.Min, au.Max, au.Intval });
            Assert.True(au.Validate());

            // MaxIndex 40 is cut to 32, and DupRetry 0 is raised to 1.
            var usb = new UsbAdapter { MaxIndex = 40, DupRetry = 0 };
            Assert.False(usb.Validate());
            Assert.Equal(32, usb.MaxIndex);
            Assert.Equal(1, usb.DupRetry);

            // A fair threshold below the poor one is replaced, and the pair becomes 800 and 700.
            var g = new GraphSetting { LifeFair = 500, LifePoor = 600 };
            Assert.False(g.Validate());
            Assert.Equal(800, g.LifeFair);
            Assert.Equal(700, g.LifePoor);
        }

        [Fact]
        public void CellBalanceRaisesAnErrorOnlyAfterRepeatedImbalance()
        {
            var cond = new CellBalanceConditon();
            // One entry whose cells range from 3500 to 4100 mV, 600 mV apart. MaxMin is called on
            // each reading before ConditionUpdate.
            var cv = new CellVoltages(1);
            cv[0].v1 = 4100; cv[0].v2 = 3500; cv[0].v3 = 4100; cv[0].v4 = 4100;
            cv[0].MaxMin();
            // A single imbalanced reading while charging is not an error yet, so ConditionError
            // gives -1.
            cv.ConditionUpdate(_VmcStat.Charge, cond);
            Assert.Equal(-1, cv.ConditionError());
            var next = new CellVoltages(1);
            next[0].v1 = 4100; next[0].v2 = 3500; next[0].v3 = 4100; next[0].v4 = 4100;
            next[0].MaxMin();
            // The same imbalance again, with the earlier reading passed in, raises the error:
            // ConditionError gives 0, the only entry, with errCode 1.
            next.ConditionUpdate(_VmcStat.Charge, cond, cv);
            Assert.Equal(0, next.ConditionError());
            Assert.Equal(1, next[0].errCode);

            // Once charging is complete the code becomes 2, and in Wait the error is gone.
            next.ConditionUpdate(_VmcStat.Complite, cond);
            Assert.Equal(2, next[0].errCode);
            next.ConditionUpdate(_VmcStat.Wait, cond);
            Assert.Equal(-1, next.ConditionError());
        }

        [Fact]
        public void ValnorixDateUnpacksYearMonthDay()
        {
            // The packed value holds the year above 2000 in multiples of 512, the month in
            // multiples of 32 and the day below that: 15*512 + 3*32 + 7 = 7783.
            var d = new ValnorixDate { date = 15 * 512 + 3 * 32 + 7 };
            Assert.Equal(new DateTime(2015, 3, 7), d.SystemDateTime());
            Assert.Equal(new DateTime(2015, 3, 7).ToShortDateString(), d.Str());
            // Month 13 gives no valid date, so Str shows "----" and SystemDateTime throws.
            d.date = 15 * 512 + 13 * 32 + 7;
            Assert.Equal("----", d.Str());
            Assert.ThrowsAny<ArgumentException>(() => d.SystemDateTime());
            // A default ValnorixDate also shows "----".
            Assert.Equal("----", new ValnorixDate().Str());
        }

        [Fact]
        public async System.Threading.Tasks.Task InstallerExampleRunsTheCustomActionToTheFirewall()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallExample.exe");
            // Runs the installer example under mono, with the install folder as its argument.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" /tmp/bms-install")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Without a display, a MessageBox from a failing step would end the run with an error.
            psi.EnvironmentVariables.Remove("DISPLAY");
            using (var p = Process.Start(psi))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the test waits for it.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                Assert.Contains("Commit: firewall rule \"BMS\" asked for /tmp/bms-install/BMS.exe", output);
                Assert.Contains("Uninstall:", output);
            }

            // Removing a folder takes its nested folders and files, then the folder itself.
            string root = Path.Combine(TestEnv.Home, "install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "a", "b", "c"));
            File.WriteAllText(Path.Combine(root, "a", "b", "x.txt"), "x");
            File.WriteAllText(Path.Combine(root, "y.txt"), "y");
            // folderRemove is private, so it is reached through reflection.
            var remove = typeof(SetupCustomaction.Customaction).GetMethod("folderRemove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // A failing step would wait on its message box; the wait ends the test instead.
            var removing = System.Threading.Tasks.Task.Run(() => remove.Invoke(new SetupCustomaction.Customaction(), new object[] { root }));
            // Task.WhenAny returns the removal task only if it ended within 20 seconds. Otherwise
            // the delay finishes first and Assert.Same fails.
            Assert.Same(removing, await System.Threading.Tasks.Task.WhenAny(removing, System.Threading.Tasks.Task.Delay(20000)));
            Assert.False(Directory.Exists(root));
        }
    }
}
