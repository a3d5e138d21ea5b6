/*
 * Talks to USB adapters through EnduraUsb handles. Each public operation opens a handle, either by
 * device index or by searching for a known adapter's identity, and closes it in a finally block or
 * in the task that used it. Adapter-wide status and four channels are decoded from fixed reply
 * offsets, most data starting at reply byte 4 and multi-byte values big-endian. Per-channel reads
 * and writes only follow SetChannel on the same handle. SysInfoUpdate(bool) builds the AdapterInfo
 * objects that every other public method later takes to re-find, refresh or command that adapter.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using VALNORIX.CellAdapterCtrl;
using VALNORIX.EnduraDevice;
using VALNORIX.Tools;

namespace BMS
{
    public class UsbAdapters
    {
        /// <summary>
        /// Upper bound on the device indexes tried when scanning; the constructor keeps it at least
        /// 1.
        /// </summary>
        public int UsbMaxIndex;
        public object ifLock;

        // Private Functions ***************************************************
        EnduraUsb OpenEdrUsb(int index)
        {
            // Retry counts come from the shared configuration, so every handle this class opens
            // uses the same settings.
            EnduraUsb EdrUsb = new EnduraUsb()
            {
                RdRetry = BmsConfig.usbAdapter.LowRdRetry,
                WrRetry = BmsConfig.usbAdapter.LowWrRetry,
                CmdRdRetry = BmsConfig.usbAdapter.CmdRdRetry,
                CmdWrRetry = BmsConfig.usbAdapter.CmdWrRetry
            };

            // A failed open is not reported as an error: the handle is closed and null is
            // returned, which the scanning loops read as the end of the attached devices.
            try
            {
                EdrUsb.Open(index);
            }
            catch
            {
                EdrUsb.Close();
                EdrUsb = null;
            }
            return EdrUsb;
        }

        /// <summary>
        /// True only when the product ID, all four serial bytes and the stored host name all match
        /// the values just read from the device; any single difference gives false.
        /// </summary>
        bool IsCurrentAdapter(AdapterInfo ai, byte pid, byte s1, byte s2, byte s3, byte s4)
        {
            bool ok = true;
            if (ai.Pid != pid)
                ok = false;
            else if (ai.Serial[0] != s1)
                ok = false;
            else if (ai.Serial[1] != s2)
                ok = false;
            else if (ai.Serial[2] != s3)
                ok = false;
            else if (ai.Serial[3] != s4)
                ok = false;

            // The host name must equal the string SysInfoRead builds from the same values; e.g.
            // pid 5 and serial bytes 0x0a, 0x1b, 0x2c, 0x3d give "5.0a1b2c3d".
            if (ai.hostName != string.Format("{0}.{1:x2}{2:x2}{3:x2}{4:x2}", pid, s1, s2, s3, s4))
                ok = false;

            return ok;
        }

        /// <summary>
        /// Reopens the adapter described by ai. It first tries the index the adapter was found at,
        /// then, if that index holds a different device or none, walks indexes from 0 until one
        /// matches or an open fails. The returned handle is open and the caller must close it; null
        /// means the adapter was not found, which each caller here turns into a BmsException.
        /// </summary>
        EnduraUsb OpenEdrUsb(AdapterInfo ai)
        {
            EnduraUsb EdrUsb;
            EdrUsb = OpenEdrUsb(ai.uIndex);
            if (EdrUsb != null)
            {
                byte[] rbuf;
                try
                {
                    rbuf = EdrUsb.ReadCmd(0x40, 0, 0, 18);
                }
                catch
                {
                    // The handle is closed before the error goes on, as after a mismatch below.
                    EdrUsb.Close();
                    throw;
                }
                // The product ID is taken from reply byte 4 and the serial bytes from 18-21, the
                // same offsets SysInfoRead uses.
                if (IsCurrentAdapter(ai, rbuf[4], rbuf[18], rbuf[19], rbuf[20], rbuf[21]))
                {
                    return EdrUsb;
                }

                EdrUsb.Close();
            }

            // The search restarts from index 0 and may retest the remembered index; a device that
            // opens but does not match is closed before the next index is tried.
            for (int i = 0; i < UsbMaxIndex; i++)
            {
                EdrUsb = OpenEdrUsb(i);
                if (EdrUsb == null)
                    break;

                byte[] rbuf;
                try
                {
                    rbuf = EdrUsb.ReadCmd(0x40, 0, 0, 18);
                }
                catch
                {
                    EdrUsb.Close();
                    throw;
                }
                if (IsCurrentAdapter(ai, rbuf[4], rbuf[18], rbuf[19], rbuf[20], rbuf[21]))
                {
                    return EdrUsb;
                }
                EdrUsb.Close();
            }
            return null;
        }

        /// <summary>
        /// Accepts only product IDs listed in the configured adapter types; SysInfoRead returns
        /// null for any other device, so such a device never produces an AdapterInfo.
        /// </summary>
        bool AdapterTypeIsFound(byte id)
        {
            bool ret = false;
            foreach (var item in BmsConfig.AdapterConfigs)
            {
                if (item.ProductID == id)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Selects the channel that later per-channel commands on this handle address. The first
        /// payload byte is always 0 and the second carries ch.
        /// </summary>
        void SetChannel(EnduraUsb eu, int ch)
        {
            byte[] ebuf = new byte[2];
            ebuf[0] = 0;
            ebuf[1] = (byte)ch;
            eu.WriteCmd(0x4f, 0, 0, ebuf);
        }

        /// 
        /// single pack read 
        /// 
        void ReadCellsSingle(EnduraUsb eu, CellVoltages vcells)
        {
            byte[] rbuf;
            // Single-pack batteries always use slot 0. The four cell values at addresses 0x53-0x56
            // are 16-bit big-endian, e.g. bytes 0x0F, 0xA0 give 4000.
            vcells.rSelect = 0;

            int i = vcells.rSelect;
            rbuf = eu.ReadCmd(0x81, 0, 0x53, 2);    // cell 1 
            vcells[i].v1 = (ushort)((rbuf[4] << 8) | rbuf[5]);
            rbuf = eu.ReadCmd(0x81, 0, 0x54, 2);
            vcells[i].v2 = (ushort)((rbuf[4] << 8) | rbuf[5]);
            rbuf = eu.ReadCmd(0x81, 0, 0x55, 2);
            vcells[i].v3 = (ushort)((rbuf[4] << 8) | rbuf[5]);
            rbuf = eu.ReadCmd(0x81, 0, 0x56, 2);
            vcells[i].v4 = (ushort)((rbuf[4] << 8) | rbuf[5]);
            // MaxMin runs only after all four cells are stored, so it works on this read's values.
            vcells[i].MaxMin();
        }
        /// 
        /// multi pack read 
        /// 
        void ReadCellsMulti(EnduraUsb eu, CellVoltages vcells)
        {
            byte[] rbuf;
            byte[] cbuf = new byte[1];

            // The device keeps the index of the pack to report next; it is read first so the cell
            // values below are stored under that pack.
            rbuf = eu.ReadCmd(0x81, 0, 0x33, 1);
            vcells.rSelect = rbuf[4];

            int i = vcells.rSelect;
            // An index at or past nPack stores nothing, but the write below still moves the device
            // on to a valid index.
            if (i < vcells.nPack)
            {
                rbuf = eu.ReadCmd(0x81, 0, 0x53, 2);
                vcells[i].v1 = (ushort)((rbuf[4] << 8) | rbuf[5]);
                rbuf = eu.ReadCmd(0x81, 0, 0x54, 2);
                vcells[i].v2 = (ushort)((rbuf[4] << 8) | rbuf[5]);
                rbuf = eu.ReadCmd(0x81, 0, 0x55, 2);
                vcells[i].v3 = (ushort)((rbuf[4] << 8) | rbuf[5]);
                rbuf = eu.ReadCmd(0x81, 0, 0x56, 2);
                vcells[i].v4 = (ushort)((rbuf[4] << 8) | rbuf[5]);
                vcells[i].MaxMin();
            }

            // The next index wraps to 0, so each call advances one pack and repeated calls cycle
            // through all of them; e.g. with nPack 3 and rSelect 2, 0 is written back.
            int j = vcells.rSelect + 1;
            if (j >= vcells.nPack)
                j = 0;
            cbuf[0] = (byte)j;

            eu.WriteCmd(0x80, 0, 0x33, cbuf);
        }

        /// <summary>
        /// Fills the channel's digital battery record; the caller must already have selected ch.
        /// Product ID, serial string and Rcap are read every time, the other fields only when
        /// IsReadAll, and readComplete is set true only at the end of that full path.
        /// </summary>
        void BatteryInfoRead(EnduraUsb EdrUsb, AdapterInfo ai, int ch, bool IsReadAll)
        {
            byte[] rbuf;
            ValnorixDigitalInfo bInfo = ai.Channel[ch].Battery;

            // Batteries that are not digital are left untouched.
            if (!ai.Channel[ch].BatteryIsDigital())
                return;

            rbuf = EdrUsb.ReadCmd(0x81, 0, 20, 1);
            byte pid = rbuf[4];
            // A product ID of 0 means no digital battery, so the channel is marked as having none
            // and its cell data and product ID are dropped.
            if (pid == 0)
            {
                ai.Channel[ch].Vmt = 0;
                ai.Channel[ch].Battery.vcells = null;
                bInfo.Pid = 0;
                return;
            }
            string str;

            // Adapters with VersionH 6 or above return a length-prefixed serial string, capped at
            // 15 characters; older ones return four bytes that GetValnorixBatterySerialStr
            // formats. IsCurrentBattery reads the serial the same way.
            if ((ai.VersionH >= 6) && (ai.VersionL >= 0))
            {
                rbuf = EdrUsb.ReadCmd(0x99, 0, 0, 16);
                int n = cbuf.GetByte(rbuf, 4);
                if (n > 15)
                    n = 15;

                str = cbuf.GetSerialStr(rbuf, 5, n);

            }
            else
            {
                rbuf = EdrUsb.ReadCmd(0x81, 0, 19, 4);
                str = cbuf.GetValnorixBatterySerialStr(rbuf, 4);
            }

            bInfo.Pid = pid;    //Pid Read
            bInfo.SerialString = str;

            rbuf = EdrUsb.ReadCmd(0x81, 0, 7, 1);
            bInfo.Rcap = rbuf[4]; //Rcap Read
            // A short read stops here, leaving the remaining fields of bInfo as an earlier full
            // read left them.
            if (!IsReadAll)
                return;

            rbuf = EdrUsb.ReadCmd(0x81, 0, 16, 2); //Cycle Read
            bInfo.Cyc = (ushort)((rbuf[4] << 8) | rbuf[5]);
            rbuf = EdrUsb.ReadCmd(0x81, 0, 42, 2); //FirstFullChargeDate Read
            bInfo.Ffcdate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);

            rbuf = EdrUsb.ReadCmd(0x81, 0, 21, 1);
            // One byte holds both version parts, e.g. 0x23 gives VersionH 2 and VersionL 3.
            bInfo.VersionH = (byte)((rbuf[4] >> 4) & 0x0f);
            bInfo.VersionL = (byte)(rbuf[4] & 0x0f);

            rbuf = EdrUsb.ReadCmd(0x81, 0, 18, 4); //Lot Read
            bInfo.Lot[0] = rbuf[4];
            bInfo.Lot[1] = rbuf[5];
            bInfo.Lot[2] = rbuf[6];
            bInfo.Lot[3] = rbuf[7];
            rbuf = EdrUsb.ReadCmd(0x81, 0, 43, 5); //User ID Read
            bInfo.UserID[0] = rbuf[4];
            bInfo.UserID[1] = rbuf[5];
            bInfo.UserID[2] = rbuf[6];
            bInfo.UserID[3] = rbuf[7];
            bInfo.UserID[4] = rbuf[8];
            rbuf = EdrUsb.ReadCmd(0x81, 0, 17, 1);
            bInfo.NominalCap = rbuf[4];
            rbuf = EdrUsb.ReadCmd(0x81, 0, 22, 1);
            bInfo.InitialCap = rbuf[4];

            // Three records at consecutive addresses 29-31, each five bytes: a big-endian date,
            // then load, time and temperature.
            for (int j = 0; j < 3; j++)
            {
                byte adr = (byte)(29 + j);
                rbuf = EdrUsb.ReadCmd(0x81, 0, adr, 5);     // DR1 Read
                bInfo.DisRec[j].idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
                bInfo.DisRec[j].load = rbuf[6];
                bInfo.DisRec[j].time = rbuf[7];
                bInfo.DisRec[j].itemp.temp = rbuf[8];
            }

            // The three ChgRec entries follow at addresses 32-34 in the same layout, with current
            // in place of load.
            for (int j = 0; j < 3; j++)
            {
                byte adr = (byte)(32 + j);
                rbuf = EdrUsb.ReadCmd(0x81, 0, adr, 5);     // CR1 Read
                bInfo.ChgRec[j].idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
                bInfo.ChgRec[j].cur = rbuf[6];
                bInfo.ChgRec[j].time = rbuf[7];
                bInfo.ChgRec[j].itemp.temp = rbuf[8];
            }

            rbuf = EdrUsb.ReadCmd(0x81, 0, 35, 3);      // MinVolCnt Read
            bInfo.MinVolCnt.idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
            bInfo.MinVolCnt.count = rbuf[6];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 36, 3);      // MinVol Read
            bInfo.MinVol.idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
            bInfo.MinVol.vol = rbuf[6];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 28, 2);      // HiLoadCnt Read
            bInfo.HiLoadCnt = (ushort)((rbuf[4] << 8) | rbuf[5]);

            rbuf = EdrUsb.ReadCmd(0x81, 0, 37, 5);      // HiLoadRec Read
            bInfo.HiLoadRec.idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
            bInfo.HiLoadRec.vol = rbuf[6];
            bInfo.HiLoadRec.cur = rbuf[7];
            bInfo.HiLoadRec.itemp.temp = rbuf[8];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 38, 3);      // LoTemp Read
            bInfo.LoTemp.idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
            bInfo.LoTemp.itemp.temp = rbuf[6];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 39, 3);      // HiTemp Read
            bInfo.HiTemp.idate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);
            bInfo.HiTemp.itemp.temp = rbuf[6];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 27, 2);      // ShipDate Read
            bInfo.Shipdate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);

            rbuf = EdrUsb.ReadCmd(0x81, 0, 13, 1);      // MaxPower Read
            bInfo.MaxPower = rbuf[4];

            rbuf = EdrUsb.ReadCmd(0x81, 0, 6, 1);       // Temp Read
            bInfo.CellTemp.temp = rbuf[4];

            bInfo.readComplete = true;
        }

        /// <summary>
        /// Reads the adapter-wide status, then each of the four channels. When ai is given it is
        /// updated in place and returned; otherwise a new AdapterInfo is made from the handle's
        /// index and the built host name. A product ID missing from the configuration returns null
        /// before anything is changed.
        /// </summary>
        AdapterInfo SysInfoRead(EnduraUsb eu, bool readAll, AdapterInfo ai = null)
        {
            byte[] rbuf = eu.ReadCmd(0x40, 0, 0, 63); //Read Status

            byte pidN = rbuf[4];
            if (!AdapterTypeIsFound(pidN))
                return null;

            // Built in the same format that IsCurrentAdapter checks, so a later reopen of this
            // adapter can match it.
            string sID = string.Format("{0}.{1:x2}{2:x2}{3:x2}{4:x2}", pidN, rbuf[18], rbuf[19], rbuf[20], rbuf[21]);
            if (ai == null)
                ai = new AdapterInfo(eu.Index, sID);

            ai.Pid = pidN;
            ai.Serial[0] = rbuf[18];
            ai.Serial[1] = rbuf[19];
            ai.Serial[2] = rbuf[20];
            ai.Serial[3] = rbuf[21];
            // Byte 22 is copied to every channel's Disbox below; GraphInfoUpdate and
            // GraphInfoDelelte act only when it is 1.
            ushort disboxS = rbuf[22];

            ai.VersionH = (byte)((rbuf[5] >> 4) & 0x0f);
            ai.VersionL = (byte)(rbuf[5] & 0x0f);

            // Bytes 6-15 form the model name. Characters outside printable ASCII 32-126 become
            // spaces and the result is trimmed, so trailing zero bytes vanish.
            byte[] cbuf = new byte[10];
            for (int i = 0; i < 10; i++)
            {
                byte b = rbuf[6 + i];
                if (b >= 32 && b <= 126)
                    cbuf[i] = b;
                else
                    cbuf[i] = (byte)' ';
            }
            ai.ModelName = System.Text.Encoding.ASCII.GetString(cbuf).Trim();

            ai.MaxChannel = (ushort)((rbuf[16] << 8) | rbuf[17]);

            // Four 8-byte channel IDs follow back to back at 23-54 and are cleaned the same way;
            // VmChannelIdSetting writes IDs of this width.
            int adr = 23;
            for (int j = 0; j < 4; j++)
            {
                cbuf = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    byte b = rbuf[adr++];
                    if (b >= 32 && b <= 126)
                        cbuf[i] = b;
                    else
                        cbuf[i] = (byte)' ';
                }
                ai.Channel[j].ChannelId = System.Text.Encoding.ASCII.GetString(cbuf).Trim();
            }

            rbuf = eu.ReadCmd(0x4D, 0, 9, 8);  // 0x09-0x11
            ai.DisPowMax = (ushort)((rbuf[4] << 8) | rbuf[5]);
            ai.DisPowMin = (ushort)((rbuf[6] << 8) | rbuf[7]);
            ai.DisEndVolMax = (ushort)((rbuf[8] << 8) | rbuf[9]);
            ai.DisEndVolMin = (ushort)((rbuf[10] << 8) | rbuf[11]);
            // Raising DisEndVolMin to at least 100 means VmDischgSetting never writes an end
            // voltage below 100.
            if (ai.DisEndVolMin < 100)
                ai.DisEndVolMin = 100;      /* 1.1.68.0 */

            // Each channel's time left is 16-bit big-endian at a 4-byte stride: bytes 4-5, 8-9,
            // 12-13 and 16-17.
            rbuf = eu.ReadCmd(0x57, 1, 36, 16);  // read Time left/ ch
            ai.Channel[0].TimeLeft = (ushort)((rbuf[4] << 8) | rbuf[5]);
            ai.Channel[1].TimeLeft = (ushort)((rbuf[8] << 8) | rbuf[9]);
            ai.Channel[2].TimeLeft = (ushort)((rbuf[12] << 8) | rbuf[13]);
            ai.Channel[3].TimeLeft = (ushort)((rbuf[16] << 8) | rbuf[17]);

            for (int i = 0; i < 4; i++)
            {
                ai.Channel[i].Disbox = disboxS;
                SetChannel(eu, i);

                rbuf = eu.ReadCmd(0x4E, 0, 11, 9);
                byte v = rbuf[4];
                // The bits are tested in a fixed order and the first match wins: bit 0 gives None,
                // bit 1 or 3 Wait, then bit 4 Charge, bit 2 Discharge, bit 5 Complite, and none of
                // these None. E.g. v = 0x14 (bits 2 and 4) gives Charge.
                if ((v & 1) != 0)
                {
                    ai.Channel[i].VmcStat = _VmcStat.None;
                }
                else if (((v & 2) != 0) || ((v & 8) != 0))
                {
                    ai.Channel[i].VmcStat = _VmcStat.Wait;
                }
                else if ((v & 16) != 0)
                {
                    ai.Channel[i].VmcStat = _VmcStat.Charge;
                }
                else if ((v & 4) != 0)
                {
                    ai.Channel[i].VmcStat = _VmcStat.Discharge;
                }
                else if ((v & 32) != 0)
                {
                    ai.Channel[i].VmcStat = _VmcStat.Complite;
                }
                else
                    ai.Channel[i].VmcStat = _VmcStat.None;      /*1.1.45*/

                // Bit 7 is independent of the state above and is the same bit IsBmsRecordingNow
                // tests.
                if ((v & 128) != 0)
                    ai.Channel[i].IsBmsRec = true;
                else
                    ai.Channel[i].IsBmsRec = false;

                // Vmt is 1 only when byte 6 is exactly 1, and only such channels get a battery
                // read below.
                if (rbuf[6] == 1)
                    ai.Channel[i].Vmt = 1;
                else
                    ai.Channel[i].Vmt = 0;

                rbuf = eu.ReadCmd(0x4E, 0, 22, 2);
                ai.Channel[i].BmsStat = rbuf[4];

                rbuf = eu.ReadCmd(0x4E, 0, 6, 9);
                ai.Channel[i].DisPow = rbuf[4];
                ai.Channel[i].DisEndVol = rbuf[6];

                if (ai.Channel[i].Vmt == 1)
                {
                    try
                    {
                        BatteryInfoRead(eu, ai, i, readAll);
                        // readComplete ends true when this call read everything or when it was
                        // already true from an earlier full read; a short read with no earlier
                        // full read leaves it false.
                        if (ai.Channel[i].Battery.readComplete && !readAll)
                            ai.Channel[i].Battery.readComplete = true;
                        else
                            ai.Channel[i].Battery.readComplete = readAll;

                        if (ai.Channel[i].Battery.Pid > 0)
                        {
                            // Cell storage is sized once per battery from the configured pack
                            // count and kept across updates; it goes back to null when the battery
                            // is gone, so the next battery gets a fresh size.
                            if (ai.Channel[i].Battery.vcells == null)
                            {
                                int nPack;

                                nPack = ai.Channel[i].Battery.nPackConf(BmsConfig.BatteryConfigs);

                                ai.Channel[i].Battery.vcells = new CellVoltages(nPack);

                            }
                            // A single pack is read whole each time; several packs are read one
                            // pack per call through the device's rotating index.
                            if (ai.Channel[i].Battery.vcells.nPack == 1)
                            {
                                ReadCellsSingle(eu, ai.Channel[i].Battery.vcells);
                            }
                            else
                            {
                                ReadCellsMulti(eu, ai.Channel[i].Battery.vcells);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A negative CommandResut aborts the whole adapter read; any other failure
                        // is confined to this channel, which is then treated as having no battery.
                        if (eu.CommandResut < 0)
                            throw e;
                        ai.Channel[i].Vmt = 0;
                        ai.Channel[i].Battery.vcells = null;
                    }
                }
        }
            return ai;
        }

        // Public Functions ***************************************************
        public UsbAdapters()
        {
            // Any configured maximum below 1 is raised to 1, so the scan always tries index 0.
            if (BmsConfig.usbAdapter.MaxIndex < 1)
                UsbMaxIndex = 1;    // minimam 1.
            else
                this.UsbMaxIndex = BmsConfig.usbAdapter.MaxIndex;
            ifLock = new object();

        }

        /// <summary>
        /// Scans from index 0 upward, stopping at the first index that cannot be opened, and reads
        /// each adapter on its own task with its own handle, which that task closes. Failures are
        /// logged, not thrown, so an adapter whose read fails or whose product ID is unknown is
        /// simply missing from the returned array. Each found adapter then gets its view ID from
        /// the configured setting for its model name and serial string.
        /// </summary>
        public AdapterInfo[] SysInfoUpdate(bool readAll)
        {
            SyncList<AdapterInfo> alist = new SyncList<AdapterInfo>();
            List<Task> tasks = new List<Task>();
            for (int index = 0; index < UsbMaxIndex; index++)
            {
                EnduraUsb EdrUsb = OpenEdrUsb(index);
                if (EdrUsb == null)
                    break;

                // EdrUsb is declared inside the loop body, so each task captures its own handle
                // rather than a shared one.
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    try
                    {
                        AdapterInfo ai;
                        ai = SysInfoRead(EdrUsb, readAll);
                        if (ai == null)
                            return;
                        alist.Add(ai);
                    }
                    finally
                    {
                        EdrUsb.Close();
                    }
                }));
            }
            if (tasks.Count > 0)
            {
                try
                {
                    // Waiting for all tasks before alist is read means every read that completed
                    // is included.
                    Task.WaitAll(tasks.ToArray());
                }
                catch (AggregateException e)
                {
                    foreach (Exception e1 in e.Flatten().InnerExceptions)
                    {
                        TraceLog.Error(nameof(UsbAdapters), e1);
                    }
                }
                catch (Exception e2)
                {
                    TraceLog.Error(nameof(UsbAdapters), e2);
                }

            }

            AdapterInfo[] allAdpInfo = alist.ToArray();
            foreach (var item in allAdpInfo)
            {
                string s = item.SerialStr();
                AdapterSetting setting = BmsConfig.AttachAdapterSetting(item.ModelName, s);
                item.SetViewID(setting.Id, item.ModelName, s);
            }

            return allAdpInfo;
        }

        /// <summary>
        /// Refreshes an adapter found by an earlier scan in place, with a short battery read on
        /// each channel. An adapter that can no longer be found or no longer reports a known
        /// product ID raises BmsException; the handle is closed either way.
        /// </summary>
        public void SysInfoUpdate(AdapterInfo adpi)
        {
            EnduraUsb EdrUsb = OpenEdrUsb(adpi);
            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                AdapterInfo ai = SysInfoRead(EdrUsb, false, adpi);
                if (ai == null)
                {
                    throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);
                }
                else if (adpi.hostName != ai.hostName)
                {
                    throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

                }
                string s = ai.SerialStr();
                AdapterSetting setting = BmsConfig.AttachAdapterSetting(ai.ModelName, s);
                ai.SetViewID(setting.Id, ai.ModelName, s);
            }
            finally
            {
                EdrUsb.Close();
            }

        }

        /// <summary>
        /// Re-finds the adapter, selects ch and does a full battery read into ai; any error is
        /// passed on after the handle is closed.
        /// </summary>
        public void BatteryInfoUpdate(AdapterInfo ai, int ch)
        {
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);
            try
            {
                SetChannel(EdrUsb, ch);
                BatteryInfoRead(EdrUsb, ai, ch, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                EdrUsb.Close();
            }
        }

        /// <summary>
        /// Downloads the recorded samples of one channel into a new GraphInfo and stores it on the
        /// channel. Nothing happens unless the channel's Disbox is 1 and a graph exists. After the
        /// header is read, readContinue may return nonzero to stop before the samples, leaving the
        /// channel's Graph unchanged. progres receives percentages and gets 100 at the end of every
        /// completed download.
        /// </summary>
        public void GraphInfoUpdate(AdapterInfo ai, int ch, Action<int> progres = null, Func<GraphInfo, int> readContinue = null)
        {
            EnduraUsb EdrUsb = null;

            try
            {
                if (ai.Channel[ch].Disbox != 1)
                    return;
                if (!ai.Channel[ch].IsGraphExist())
                    return;

                EdrUsb = OpenEdrUsb(ai);
                if (EdrUsb == null)
                    throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

                SetChannel(EdrUsb, ch);

                byte[] rbuf;

                // The 26-byte header supplies the sample count, the voltage and current scales,
                // the bytes per sample and the interval, all used below.
                rbuf = EdrUsb.ReadCmd(0x22, 0, 0, 26); //Read graph Status
                ushort graph_count = (ushort)((rbuf[24] << 8) | rbuf[25]);
                ushort voltScale = (ushort)((rbuf[20] << 8) | rbuf[21]);
                ushort curScale = (ushort)((rbuf[22] << 8) | rbuf[23]);
                byte sampleSize = rbuf[19];
                int progress = 0;

                GraphInfo gInfo = new GraphInfo(graph_count, ai.hostName, ch);
                gInfo.interval = rbuf[17];
                gInfo.Serial[0] = rbuf[4];
                gInfo.Serial[1] = rbuf[5];
                gInfo.Serial[2] = rbuf[6];
                gInfo.Serial[3] = rbuf[7];

                if ((ai.VersionH >= 6) && (ai.VersionL >= 0))
                {
                    rbuf = EdrUsb.ReadCmd(0x22, 0, 124, 16); // read serial string
                    if (rbuf[4] != 0)
                    {
                        int n = rbuf[4];
                        if (n > 15)
                            n = 15;
                        gInfo.SerialString = cbuf.GetSerialStr(rbuf, 5, n);
                    }

                }

                // When the four serial bytes equal this fixed pattern, the date, product ID and
                // serial string are cleared and the battery header fields are not read.
                if ((gInfo.Serial[0] == 0x42) && (gInfo.Serial[1] == 0) && (gInfo.Serial[2] == 0) && (gInfo.Serial[3] == 0))
                {
                    gInfo.ffcdate.date = 0;
                    gInfo.Pid = 0;
                    gInfo.SerialString = "";        /*1.1.70.0*/
                }
                else
                {
                    rbuf = EdrUsb.ReadCmd(0x22, 0, 122, 2); //Read first full charge date
                    gInfo.ffcdate.date = (ushort)((rbuf[4] << 8) | rbuf[5]);

                    rbuf = EdrUsb.ReadCmd(0x22, 0, 57, 1); //read product ID
                    gInfo.Pid = rbuf[4];
                    rbuf = EdrUsb.ReadCmd(0x22, 0, 58, 1); //read version
                    gInfo.VersionH = (byte)((rbuf[4] >> 4) & 0x0f);
                    gInfo.VersionL = (byte)(rbuf[4] & 0x0f);
                    rbuf = EdrUsb.ReadCmd(0x22, 0, 59, 1); //read inital capacity
                    gInfo.initialCap = rbuf[4];
                }
                if (readContinue != null)
                {
                    if (readContinue(gInfo) != 0)
                    {
                        return;
                    }

                }

                if (graph_count > 0)
                {
                    int g_index = 0;
                    // Each read takes as many whole samples as fit in 60 bytes; e.g. sampleSize 3
                    // gives 20 samples, or 60 bytes, per read. Samples start at address 142.
                    int g_read_count = 60 / sampleSize;       //max buff size="mcap - 4"
                    int read_bytes = g_read_count * sampleSize;     // read_count
                    ushort adr = 142;
                    double Wh = 0;
                    double total_eqv_sec = 0;

                    int graph_total = graph_count;

                    // The cache check below happens after the tenth read, whose start address lies
                    // nine full blocks past 142.
                    int next_cache_adr = adr + (read_bytes * 9);

                    while (graph_count > 0)
                    {
                        // The last read shrinks to the remaining samples, so it never reads past
                        // the recorded data.
                        if (graph_count < g_read_count)
                        {
                            g_read_count = graph_count;
                            read_bytes = g_read_count * sampleSize;
                        }

                        byte msb = (byte)(adr >> 8); //Read graph status
                        byte lsb = (byte)(adr & 0xff);
                        rbuf = EdrUsb.ReadCmd(0x22, msb, lsb, (byte)read_bytes);
                        // Each pass covers one whole sample: the loop's i++ plus the sampleSize -
                        // 1 added at the end.
                        for (int i = 0; i < read_bytes; i++)
                        {
                            // A sample's first three bytes pack two 12-bit values: current from
                            // one byte and the next byte's high nibble, voltage from that low
                            // nibble and the byte after. E.g. 0x12, 0x34, 0x56 give current 291
                            // and voltage 1110, which are then multiplied by their scales, and the
                            // stored values are those products divided by 1000.
                            ushort curr = (ushort)(rbuf[5 + i] * 16 + ((rbuf[6 + i] >> 4)));
                            int cur1 = curr * curScale;
                            ushort volt = (ushort)(((rbuf[6 + i] & 0x0f) * 256) + rbuf[7 + i]);
                            int vol1 = volt * voltScale;
                            gInfo.gRec.ana[g_index] = 0;
                            gInfo.gRec.cur[g_index] = cur1 / 1000;
                            gInfo.gRec.vol[g_index++] = vol1 / 1000;

                            // For energy the scaled values are divided by 1,000,000 to give amps
                            // and volts, and their product goes both into a plain sum and, divided
                            // by the samples per hour, into Wh.
                            double Amp = cur1 / 1000000.0;     //A      1.1.60.0
                            double Vlt = vol1 / 1000000.0;
                            double apv = Amp * Vlt;

                            total_eqv_sec += apv;
                            // 3600 / interval is the number of samples per hour; e.g. interval 10
                            // gives 360, so a 12 W sample adds 12 / 360 Wh.
                            Wh += apv / ((3600 / gInfo.interval));
                            i += (sampleSize - 1);
                        }
                        if (BmsConfig.CacheEna != 0)
                        {
                            if (adr == next_cache_adr)
                            {
                                // When Compare returns 0 against the channel's stored graph, that
                                // stored graph is taken over and the remaining samples are not
                                // read.
                                if (gInfo.Compare(ai.Channel[ch].Graph, g_index) == 0)
                                {
                                    gInfo = ai.Channel[ch].Graph;
                                    break;
                                }
                            }
                        }

                        graph_count -= (ushort)g_read_count;
                        adr += (ushort)read_bytes;
                        if (progres != null)
                        {
                            // Progress counts samples already read, e.g. 50 samples with 30 still
                            // left gives 40.
                            progress = (graph_total - (int)graph_count) * 100 / graph_total;
                            progres(progress);
                        }
                    }
                    // Load and capacity are computed only for a freshly read graph, while a graph
                    // taken from the cache keeps its own values. Load is the sum of amp-volt
                    // products divided by gInfo.rec_count.
                    if (gInfo != ai.Channel[ch].Graph)
                    {
                        gInfo.load = (total_eqv_sec) / gInfo.rec_count;
                        // The factor of 10 stores capacity in tenths of a Wh before it is
                        // truncated to int.
                        Wh = Wh * 10.0;
                        gInfo.capacity = (int)Wh;
                    }
                }
                if ((progres != null) && (progress < 100))
                    progres(100);
                gInfo.readComplete = true;
                // The channel's Graph is replaced only after the whole read has succeeded.
                ai.Channel[ch].Graph = gInfo;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (EdrUsb != null)
                    EdrUsb.Close();
            }

        }

        /// <summary>
        /// Has the same preconditions as GraphInfoUpdate and returns silently unless Disbox is 1
        /// and a graph exists; otherwise it writes a single zero byte to address 23 on the selected
        /// channel.
        /// </summary>
        public void GraphInfoDelelte(AdapterInfo ai, int ch)
        {
            byte[] ebuf;

            if (ai.Channel[ch].Disbox != 1)
                return;
            if (!ai.Channel[ch].IsGraphExist())
                return;

            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                SetChannel(EdrUsb, ch);

                ebuf = new byte[1];
                ebuf[0] = 0;
                EdrUsb.WriteCmd(0x4E, 0, 23, ebuf); //delete graph

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                EdrUsb.Close();
            }

        }

        /// <summary>
        /// Reads the same status byte as SysInfoRead and reports bit 7, the flag SysInfoRead stores
        /// as IsBmsRec.
        /// </summary>
        public bool IsBmsRecordingNow(AdapterInfo ai, int ch)
        {
            bool ret = false;

            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                SetChannel(EdrUsb, ch);
                byte[] rbuf = EdrUsb.ReadCmd(0x4E, 0, 11, 9);
                if ((rbuf[4] & 128) != 0)
                    ret = true;
            }
            finally
            {
                EdrUsb.Close();
            }
            return ret;
        }

        /// <summary>
        /// Writes value 1 to address 10 of the selected channel; BmsRecordingCancel writes 5 to the
        /// same address and is otherwise identical.
        /// </summary>
        public void BmsRecordingStart(AdapterInfo ai, int ch)
        {
            byte[] cbuf;
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                SetChannel(EdrUsb, ch);
                cbuf = new byte[2];
                cbuf[0] = 0;
                cbuf[1] = 1;
                EdrUsb.WriteCmd(0x4E, 0, 10, cbuf);
            }
            finally
            {
                EdrUsb.Close();
            }
        }

        public void BmsRecordingCancel(AdapterInfo ai, int ch)
        {
            byte[] cbuf;
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                SetChannel(EdrUsb, ch);
                cbuf = new byte[2];
                cbuf[0] = 0;
                cbuf[1] = 5;
                EdrUsb.WriteCmd(0x4E, 0, 10, cbuf);
            }
            finally
            {
                EdrUsb.Close();
            }
        }

        /// <summary>
        /// Returns normally only when the channel's product ID and serial string still equal those
        /// an earlier battery read stored in ai; any difference throws BmsException. The serial is
        /// read the same version-dependent way as in BatteryInfoRead, so the two strings are
        /// comparable.
        /// </summary>
        public void IsCurrentBattery(AdapterInfo ai, int ch)
        {
            byte[] rbuf;
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            ValnorixDigitalInfo bInfo = ai.Channel[ch].Battery;
            try
            {
                SetChannel(EdrUsb, ch);

                rbuf = EdrUsb.ReadCmd(0x81, 0, 20, 1);
                if (bInfo.Pid != rbuf[4])
                    throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

                string sStr;
                if ((ai.VersionH >= 6) && (ai.VersionL >= 0))
                {
                    rbuf = EdrUsb.ReadCmd(0x99, 0, 0, 16);
                    int n = cbuf.GetByte(rbuf, 4);
                    if (n > 15)
                        n = 15;

                    sStr = cbuf.GetSerialStr(rbuf, 5, n);

                }
                else
                {
                    rbuf = EdrUsb.ReadCmd(0x81, 0, 19, 4);
                    sStr = cbuf.GetValnorixBatterySerialStr(rbuf, 4);
                }

                if (bInfo.SerialString != sStr)
                    throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);
            }
            finally
            {
                EdrUsb.Close();
            }
        }



        /// <summary>
        /// Channel i gets id[i], starting at channel 0. Each ID is ASCII, cut or zero-padded to 8
        /// bytes, the width SysInfoRead reads back; e.g. "AB" is sent as A, B and six zero bytes.
        /// </summary>
        public void VmChannelIdSetting(AdapterInfo ai, string[] id)
        {
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                for (int i = 0; i < id.Length; i++)
                {
                    SetChannel(EdrUsb, i);

                    byte[] ewkbuf = System.Text.Encoding.ASCII.GetBytes(id[i]);
                    byte[] ebuf = new byte[8];
                    for (int j = 0; j < ebuf.Length; j++)
                    {
                        if (j < ewkbuf.Length)
                            ebuf[j] = ewkbuf[j];
                        else
                            ebuf[j] = 0;
                    }
                    EdrUsb.WriteCmd(0x4e, 0, 0, ebuf); //write chennel id
                }
            }
            finally
            {
                EdrUsb.Close();
            }
        }

        /// <summary>
        /// For channels 0 to maxch - 1, writes discharge power and end voltage, each clamped into
        /// the adapter's limits read by SysInfoRead; e.g. with DisPowMin 10 and DisPowMax 50 a
        /// requested 60 is sent as 50. pow and vol need at least maxch entries.
        /// </summary>
        public void VmDischgSetting(AdapterInfo ai, int maxch, byte[] pow, byte[] vol)
        {
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                byte[] ebuf = new byte[2];
                ebuf[0] = 0;
                for (int i = 0; i < maxch; i++)
                {
                    SetChannel(EdrUsb, i);

                    ebuf[1] = pow[i];
                    if (ebuf[1] < ai.DisPowMin)
                        ebuf[1] = (byte)ai.DisPowMin;
                    else if (ebuf[1] > ai.DisPowMax)
                        ebuf[1] = (byte)ai.DisPowMax;

                    EdrUsb.WriteCmd(0x4E, 0, 1, ebuf); //write dispow

                    ebuf[1] = (vol[i]);

                    if (ebuf[1] < ai.DisEndVolMin)
                        ebuf[1] = (byte)ai.DisEndVolMin;
                    else if (ebuf[1] > ai.DisEndVolMax)
                        ebuf[1] = (byte)ai.DisEndVolMax;
                    EdrUsb.WriteCmd(0x4E, 0, 2, ebuf); //write disendVol
                }
            }
            finally
            {
                EdrUsb.Close();
            }
        }

        /// <summary>
        /// The user ID is ASCII, cut or zero-padded to 5 bytes and written to address 43 on the
        /// selected channel, where BatteryInfoRead reads the five UserID bytes from.
        /// </summary>
        public void UserIdSetting(AdapterInfo ai, int ch, string id)
        {
            EnduraUsb EdrUsb = OpenEdrUsb(ai);

            if (EdrUsb == null)
                throw new BmsException(BMS.Properties.Resources.ErrUsbConnectionChanged);

            try
            {
                SetChannel(EdrUsb, ch);

                byte[] ewkbuf = System.Text.Encoding.ASCII.GetBytes(id);
                byte[] ebuf = new byte[5];
                for (int i = 0; i < ebuf.Length; i++)
                {
                    if (i < ewkbuf.Length)
                        ebuf[i] = ewkbuf[i];
                    else
                        ebuf[i] = 0;
                }
                EdrUsb.WriteCmd(0x80, 0, 43, ebuf); //write user ID
            }
            finally
            {
                EdrUsb.Close();
            }
        }
    }
}
