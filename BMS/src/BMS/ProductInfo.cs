/*
 * Holds the data read from chargers and batteries and turns raw fields into display text.
 * ProductInfo supplies model, serial and version formatting. It is shared by AdapterInfo, a
 * charger with four ChannelInfo slots, and ValnorixDigitalInfo, a battery with its history records
 * and cell voltages. ValnorixDate decodes packed dates and ValnorixTemp decodes half-degree
 * temperatures. Cell-balance checks flow downward: AdapterInfo.ConditionUpdate calls each
 * channel's ConditionUpadte, which calls CellVoltages.ConditionUpdate, carrying counters over from
 * the previous reading of the same battery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BMS
{
    public class ProductInfo
    {
        public static string invalidSerial = "00000000";

        /// <summary>
        /// ChannelInfo.CompareBatteryAndGraph compares a graph's serial with this value. For a
        /// non-digital battery, a match skips the model and serial checks.
        /// </summary>
        public static string noDigiSerial = "B000000";
        public ushort Pid;
        /// <summary>
        /// Four raw bytes formatted by SerialStr, unless SerialString has been set.
        /// </summary>
        public byte[] Serial;
        public string ModelName;
        public string SerialString;
        public byte VersionH;
        public byte VersionL;

        public ProductInfo()
        {
            Pid = 0;
            ModelName = "";
            Serial = new byte[4];
            SerialString = "";
            VersionH = 0;
            VersionL = 0;
        }

        /// <summary>
        /// Linear search of the model configuration by product ID, where the first match wins.
        /// "----" marks no match, and the public overload checks for that marker.
        /// </summary>
        string BatteryModelStr(List<BatteryModel> ModelConf)
        {
            string ret = "----";
            foreach (BatteryModel bm in ModelConf)
            {
                if (bm.ProductID == Pid)
                {
                    ret = bm.ModelName;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Resolution order: a non-empty ModelName wins, and any name starting with "BH2" is shown
        /// as "ELITE". Otherwise the configuration is searched by Pid. If nothing matches, the
        /// prefix and Pid go in parentheses: prefix "E-" with Pid 12 gives "(E-12)", and the
        /// default empty prefix gives "(12)". A null prefix leaves "----".
        /// </summary>
        public string BatteryModelStr(List<BatteryModel> ModelConf, string prefix = "")
        {
            if (ModelName != "")
            {
                if (ModelName.StartsWith("BH2"))
                {
                    return "ELITE";
                }
                return ModelName;
            }
            string ret = BatteryModelStr(ModelConf);
            if (ret == "----")
            {
                if (prefix != null)
                {
                    ret = string.Format("({0}{1})", prefix, Pid);
                }
            }
            return ret;
        }

        /// <summary>
        /// A preset SerialString wins. Otherwise, a printable ASCII first byte (0x20 to 0x7E) is
        /// written as its character, because char ignores the x2 format, followed by the other
        /// three bytes in lowercase hex. For example, bytes 42 01 23 45 give "B012345". If the
        /// first byte is not printable, it is replaced by a trailing "00": bytes 00 12 34 56 give
        /// "12345600".
        /// </summary>
        public string SerialStr()
        {
            if (SerialString != "")
            {
                return SerialString;
            }
            string ret;
            if ((Serial[0] >= 0x20) && (Serial[0] <= 0x7E))
            {
                ret = string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", Convert.ToChar(Serial[0]), Serial[1], Serial[2], Serial[3]);
            }
            else
            {
                ret = string.Format("{0:x2}{1:x2}{2:x2}00", Serial[1], Serial[2], Serial[3]);
            }
            return ret;
        }

        /// <summary>
        /// Decimal major.minor: VersionH 1 and VersionL 12 give "1.12".
        /// </summary>
        public string VersionStr()
        {
            return string.Format("{0}.{1}", VersionH, VersionL);
        }
    }

    /// <summary>
    /// Decodes a 16-bit packed date: day in the low 5 bits, month in the next 4, and year offset
    /// above them. For example, year 2021, month 3, day 15 is stored as 21*512 + 3*32 + 15 = 10863.
    /// </summary>
    public class ValnorixDate
    {
        /// <summary>
        /// Static and shared by every instance, so changing it shifts all decoded years.
        /// </summary>
        public static int yBase = 2000;
        public ushort date;
        /// <summary>
        /// Preset text that, when non-empty, replaces decoding in Str.
        /// </summary>
        string dateStr;

        public ValnorixDate()
        {
            dateStr = "";
        }

        public ValnorixDate(string str)
        {
            dateStr = str;
        }

        /// <summary>
        /// A zero date yields "----". A month or day of zero, or any other invalid combination,
        /// makes the DateTime constructor throw; the exception is caught and also yields "----".
        /// The text follows the current culture's short date pattern.
        /// </summary>
        public string Str()
        {
            if (dateStr != "")
            {
                return dateStr;
            }
            string ret = "----";
            try
            {
                if (date != 0)
                {
                    int y = (date / 512) + yBase;
                    int m = (date % 512) / 32;
                    int d = (date % 512) % 32;
                    DateTime pDate = new DateTime(y, m, d);
                    ret = pDate.ToShortDateString();
                }
            }
            catch
            {
                ret = "----";
            }
            return ret;
        }

        /// <summary>
        /// Unlike Str, this has no catch, so invalid packed fields throw here. A zero date maps to
        /// 1 January of year 70.
        /// </summary>
        public DateTime SystemDateTime()
        {
            DateTime pDate;
            if (date != 0)
            {
                int y = (date / 512) + yBase;
                int m = (date % 512) / 32;
                int d = (date % 512) % 32;
                pDate = new DateTime(y, m, d);
            }
            else
            {
                pDate = new DateTime(70, 1, 1);
            }
            return pDate;
        }
    }

    /// <summary>
    /// Raw byte in half-degree steps offset by -20 °C, covering -20.0 to 107.5 °C.
    /// </summary>
    public class ValnorixTemp
    {
        public byte temp;

        public ValnorixTemp()
        {
            temp = 0;
        }

        /// <summary>
        /// Example: temp 90 gives 90*0.5 - 20 = 25.0. The decimal separator follows the current
        /// culture.
        /// </summary>
        public string cStr()
        {
            double dTemp = ((double)temp) * 0.5 - 20.0;
            return string.Format("{0:0.0}", dTemp);
        }
        /// <summary>
        /// Example: temp 90 gives 25.0 °C, so 1.8*25 + 32 = 77.0 °F.
        /// </summary>
        public string fStr()
        {
            double dTemp = ((double)temp) * 0.5 - 20.0;
            double fahrenheit = 1.8 * dTemp + 32;
            return string.Format("{0:0.0}", fahrenheit);
        }
    }

    /// <summary>
    /// History record in which only the date and temperature have decoding helpers; load and time
    /// stay as raw bytes.
    /// </summary>
    public class DisRecInfo
    {
        public ValnorixDate idate;
        public byte load;
        public byte time;
        public ValnorixTemp itemp;

        public DisRecInfo()
        {
            idate = new ValnorixDate();
            load = 0;
            time = 0;
            itemp = new ValnorixTemp();
        }
    }
    public class ChgRecInfo
    {
        public ValnorixDate idate;
        public byte cur;
        public byte time;
        public ValnorixTemp itemp;

        public ChgRecInfo()
        {
            idate = new ValnorixDate();
            cur = 0;
            time = 0;
            itemp = new ValnorixTemp();
        }
    }

    public class MinVolCntInfo
    {
        public ValnorixDate idate;
        public byte count;
        public MinVolCntInfo()
        {
            idate = new ValnorixDate();
            count = 0;
        }
    }
    public class MinVolInfo
    {
        public ValnorixDate idate;
        public byte vol;
        public MinVolInfo()
        {
            idate = new ValnorixDate();
            vol = 0;
        }
    }
    public class HiLoadRecInfo
    {
        public ValnorixDate idate;
        public byte vol;
        public byte cur;
        public ValnorixTemp itemp;
        public HiLoadRecInfo()
        {
            idate = new ValnorixDate();
            vol = 0;
            cur = 0;
            itemp = new ValnorixTemp();
        }
    }
    public class TempInfo
    {
        public ValnorixDate idate;
        public ValnorixTemp itemp;
        public TempInfo()
        {
            idate = new ValnorixDate();
            itemp = new ValnorixTemp();
        }
    }

    /// <summary>
    /// A charger, identified by hostName, with four channels. It inherits product fields for the
    /// charger's own model, serial and version.
    /// </summary>
    public class AdapterInfo : ProductInfo, IComparable<AdapterInfo>
    {
        /// <summary>
        /// Empty until SetViewID is called. CompareTo sorts on it, so adapters without one sort
        /// first.
        /// </summary>
        string viewID;
        /// <summary>
        /// Set to -1 by the constructor that takes only a host name.
        /// </summary>
        public int uIndex;
        public string hostName;
        public string Name;
        public ushort MaxChannel;
        public ushort DisPowMax;
        public ushort DisPowMin;
        public ushort DisEndVolMax;
        public ushort DisEndVolMin;
        /// <summary>
        /// Both constructors create exactly four channels, which ChannelViewID and ConditionUpdate
        /// index.
        /// </summary>
        public ChannelInfo[] Channel;

        public AdapterInfo(int uindex, string hname)
        {
            viewID = "";
            uIndex = uindex;
            hostName = hname;
            MaxChannel = 0;
            DisPowMax = 0;
            DisPowMin = 0;
            DisEndVolMax = 0;
            DisEndVolMin = 0;
            Channel = new ChannelInfo[4];
            Channel[0] = new ChannelInfo();
            Channel[1] = new ChannelInfo();
            Channel[2] = new ChannelInfo();
            Channel[3] = new ChannelInfo();
        }

        public AdapterInfo(string hname)
        {
            viewID = "";
            uIndex = -1;
            hostName = hname;
            MaxChannel = 0;
            DisPowMax = 0;
            DisPowMin = 0;
            DisEndVolMax = 0;
            DisEndVolMin = 0;
            Channel = new ChannelInfo[4];
            Channel[0] = new ChannelInfo();
            Channel[1] = new ChannelInfo();
            Channel[2] = new ChannelInfo();
            Channel[3] = new ChannelInfo();

        }

        public string keyString()
        {
            return hostName;
        }

        /// <summary>
        /// Tab-separated key, for example "host1\t2". The two static helpers below split it back
        /// into its parts.
        /// </summary>
        public string keyString(int ch)
        {
            return string.Format("{0}\t{1}", hostName, ch);
        }

        public static string keyString2hostName(string keyStr)
        {
            return keyStr.Split(new char[] { '\t' })[0];
        }

        /// <summary>
        /// A key without a tab yields channel 0. A non-numeric part after the tab makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public static int keyString2Channel(string keyStr)
        {
            string[] parts = keyStr.Split(new char[] { '\t' });
            if (parts.Length < 2)
            {
                return 0;
            }
            return Convert.ToInt32(parts[1]);
        }

        public void SetViewID(string chgrID, string modelName, string serial)
        {
            viewID = string.Format("{0}    {1}    {2}", chgrID, modelName, serial);
        }

        public string ViewID
        {
            get
            {
                return viewID;
            }
        }

        /// <summary>
        /// ch must be 0 to 3, matching the four channels built by the constructors.
        /// </summary>
        public string ChannelViewID(int ch)
        {
            return viewID + "  " + Channel[ch].ChannelId;
        }

        /// <summary>
        /// Orders by ViewID text, with ties broken by channel 0's ID. AdapterCache's List.Sort
        /// relies on this. A null argument throws ArgumentNullException.
        /// </summary>
        public int CompareTo(AdapterInfo other)
        {
            if (other == null)
            {
                throw new ArgumentNullException();
            }
            int ret = this.ViewID.CompareTo(other.ViewID);
            if (ret == 0)
            {
                ret = Channel[0].ChannelId.CompareTo(other.Channel[0].ChannelId);
            }
            return ret;
        }
        /// <summary>
        /// Pairs each channel with the same-index channel of the previous snapshot ai. Counters and
        /// the Graph reference carry over only when both channel arrays have the same length.
        /// Without ai, every channel evaluates from fresh counters.
        /// </summary>
        public void ConditionUpdate(CellBalanceConditon cellCond, AdapterInfo ai = null)
        {
            ChannelInfo[] prevChannels = null;
            if ((ai != null) && (Channel.Length == ai.Channel.Length))
            {
                prevChannels = ai.Channel;
            }
            for (int j = 0; j < Channel.Length; j++)
            {
                if (prevChannels != null)
                {
                    Channel[j].ConditionUpadte(cellCond, prevChannels[j]);
                    Channel[j].Graph = prevChannels[j].Graph;
                }
                else
                {
                    Channel[j].ConditionUpadte(cellCond);
                }

            }
        }
    }

    /// <summary>
    /// One charging slot: the charger's view of its state plus the battery data read from it.
    /// </summary>
    public class ChannelInfo
    {
        public ushort Disbox;
        public _VmcStat VmcStat;
        public bool IsBmsRec;
        public byte Vmt;
        public ushort TimeLeft;
        public byte BmsStat;
        public byte DisPow;
        public byte DisEndVol;
        public string ChannelId;
        public ValnorixDigitalInfo Battery;
        public GraphInfo Graph;
        public ChannelInfo()
        {
            Disbox = 0;
            VmcStat = _VmcStat.None;
            IsBmsRec = false;
            Vmt = 0;
            TimeLeft = 0;
            BmsStat = 0;
            DisPow = 0;
            DisEndVol = 0;
            ChannelId = "";
            Battery = new ValnorixDigitalInfo();
            Graph = null;
        }
        /// <summary>
        /// Return codes: 1 when neither the channel nor the argument has a graph; 0 on a match, or
        /// for a non-digital battery whose graph has the non-digital serial; 2 when the model
        /// strings differ; 3 when the serials differ. Passing gi overrides the channel's own Graph.
        /// </summary>
        public int CompareBatteryAndGraph(GraphInfo gi = null)
        {
            if ((Graph == null) && (gi == null))
            {
                return 1;
            }
            if (gi == null)
            {
                gi = Graph;
            }
            string gSerial = gi.SerialStr();
            if ((!BatteryIsDigital()) && (gSerial == ValnorixDigitalInfo.noDigiSerial))
            {
                // vmt==0 is donnt check bmbSerial;
                return 0;
            }
            // Both sides use the "E-" prefix, so two batteries with the same unknown Pid both
            // read, for example, "(E-12)" and count as the same model.
            if (Battery.BatteryModelStr(BmsConfig.BatteryConfigs, "E-") != gi.BatteryModelStr(BmsConfig.BatteryConfigs, "E-"))
            {
                return 2;
            }
            if (Battery.SerialStr() != gSerial)
            {
                return 3;
            }
            return 0;
        }
        public bool IsBmsRecording()
        {
            return IsBmsRec;
        }

        public bool IsGraphExist()
        {
            bool ret = false;
            // Only the exact values 0x40 and 0x80 count. A value holding both bits, 0xC0, does
            // not.
            if ((BmsStat == 0x40) || (BmsStat == 0x80))
            {
                ret = true;
            }
            return ret;
        }

        public _VmcStat VmcStatus()
        {
            return VmcStat;
        }

        /// <summary>
        /// The BMS variants of the text are chosen only while recording. ChargeLast always shows
        /// plain charging text. Any state not listed, such as None, yields an empty string.
        /// </summary>
        public string StatusStr()
        {
            string ret = "";
            _VmcStat vmc_st = VmcStatus();
            if (vmc_st == _VmcStat.Wait)
            {
                if (IsBmsRecording())
                {
                    ret = Properties.Resources.ChStatusBmsWaiting;
                }
                else
                {
                    ret = Properties.Resources.ChStatusWaiting;
                }
            }
            else if (vmc_st == _VmcStat.Charge)
            {
                if (IsBmsRecording())
                {
                    ret = Properties.Resources.ChStatusBmsCharging;
                }
                else
                {
                    ret = Properties.Resources.ChStatusCharging;
                }

            }
            else if (vmc_st == _VmcStat.Discharge)
            {
                if (IsBmsRecording())
                {
                    ret = Properties.Resources.ChStatusBmsDischarging;
                }
                else
                {
                    ret = Properties.Resources.ChStatusDischarging;
                }
            }
            else if (vmc_st == _VmcStat.ChargeLast)
            {
                ret = Properties.Resources.ChStatusCharging;
            }
            else if (vmc_st == _VmcStat.Complite)
            {
                ret = Properties.Resources.ChStatusComplete;
            }
            return ret;
        }

        public bool BatteryIsDigital()
        {
            bool ret = false;
            // Only Vmt 1 counts as digital.
            if (Vmt == 1)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Reuses the previous counters only when the reading comes from the same battery: same
        /// Vmt, Pid, ModelName and serial text. Otherwise counting restarts. Returns without work
        /// while no cell voltages have been read.
        /// </summary>
        public void ConditionUpadte(CellBalanceConditon cellCond, ChannelInfo ci = null)
        {
            if (Battery.vcells == null)
            {
                return;
            }
            CellVoltages prevVcells = null;
            if ((ci != null) && (ci.Battery.vcells != null) && (Vmt == ci.Vmt))
            {
                if ((Battery.Pid == ci.Battery.Pid) && (Battery.ModelName == ci.Battery.ModelName))
                {
                    if (Battery.SerialStr() == ci.Battery.SerialStr())
                    {
                        prevVcells = ci.Battery.vcells;
                    }
                }
            }
            Battery.vcells.ConditionUpdate(VmcStatus(), cellCond, prevVcells);


        }
    }

    public class CellVol
    {
        public ushort v1;
        public ushort v2;
        public ushort v3;
        public ushort v4;
        public ushort vmin;
        public ushort vmax;
        public int errCode;
        public int contCnt;

        public CellVol()
        {
            v1 = 0;
            v2 = 0;
            v3 = 0;
            v4 = 0;
            vmin = 0;
            vmax = 0;
            errCode = 0;
            contCnt = 0;
        }
        /// <summary>
        /// Must run after v1 to v4 are set and before Balance. ConditionUpdate reads vmax and vmin
        /// without recomputing them.
        /// </summary>
        public void MaxMin()
        {
            vmax = v1;
            vmin = v1;
            if (vmax < v2)
            {
                vmax = v2;
            }
            if (vmax < v3)
            {
                vmax = v3;
            }
            if (vmax < v4)
            {
                vmax = v4;
            }
            if (vmin > v2)
            {
                vmin = v2;
            }
            if (vmin > v3)
            {
                vmin = v3;
            }
            if (vmin > v4)
            {
                vmin = v4;
            }
        }
        /// <summary>
        /// The ushort fields are promoted to int, so the subtraction cannot wrap. Example: cells
        /// 4100, 4150, 4120 and 4090 give a spread of 4150 - 4090 = 60, which meets a threshold of
        /// 50.
        /// </summary>
        public bool Balance(int threshold)
        {
            bool ret = false;
            if ((vmax - vmin) >= threshold)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// The spread test applies only once the highest cell reaches ovMax; below that it reports
        /// false.
        /// </summary>
        public bool Balance(int threshold, int ovMax)
        {
            bool ret = false;
            if (vmax >= ovMax)
            {
                ret = Balance(threshold);
            }
            return ret;
        }
    }
    /// <summary>
    /// One CellVol per pack. Only the pack chosen by rSelect is evaluated; the others are only
    /// reset or carried over.
    /// </summary>
    public class CellVoltages
    {
        CellVol[] cells;
        /// <summary>
        /// Index of the pack evaluated by ConditionUpdate. When it is out of range, ConditionUpdate
        /// does nothing.
        /// </summary>
        public int rSelect;
        public CellVoltages(int packNum)
        {
            rSelect = 0;
            cells = new CellVol[packNum];
            for (int i = 0; i < packNum; i++)
            {
                cells[i] = new CellVol();
            }
        }
        public int nPack
        {
            get
            {
                return cells.Length;
            }
        }
        /// <summary>
        /// Indices at or past nPack return null.
        /// </summary>
        public CellVol this[int i]
        {
            get
            {
                if (i < cells.Length)
                {
                    return cells[i];
                }
                return null;
            }
        }

        /// <summary>
        /// State machine per status. Charge counts consecutive unbalanced readings. Complite checks
        /// the final balance. Every other status clears all packs. An out-of-range rSelect returns
        /// before anything changes, including the carry-over.
        /// </summary>
        public void ConditionUpdate(_VmcStat vs, CellBalanceConditon cond, CellVoltages cv = null)
        {
            int rs = rSelect;
            if (cells.Length <= rs)
            {
                return;
            }
            // Carries counters and error codes from the previous reading only when the pack counts
            // agree.
            if ((cv != null) && (cells.Length == cv.cells.Length))
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i].contCnt = cv.cells[i].contCnt;
                    cells[i].errCode = cv.cells[i].errCode;
                }
            }
            // Charging.cont sets how many consecutive unbalanced updates raise error 1. With cont
            // 3, contCnt goes 1, 2, 3 and errCode becomes 1 on the third. The count stops rising
            // at cont. One balanced reading resets both the count and the error.
            if (vs == _VmcStat.Charge)
            {
                if (cells[rs].Balance(cond.Charging.dVol, cond.Charging.oVmaxVol))
                {
                    if (cells[rs].contCnt < cond.Charging.cont)
                    {
                        cells[rs].contCnt++;
                    }
                    if (cells[rs].contCnt >= cond.Charging.cont)
                    {
                        cells[rs].errCode = 1;
                    }
                }
                else
                {
                    cells[rs].contCnt = 0;
                    cells[rs].errCode = 0;
                }

            }
            else if (vs == _VmcStat.Complite)
            {
                // Clears charging-phase errors (1) on every pack but leaves full-charge errors
                // (2). The selected pack is then judged by Fullcharge.dVol alone, with no ovMax
                // gate.
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i].contCnt = 0;
                    if (cells[i].errCode == 1)
                    {
                        cells[i].errCode = 0;
                    }
                }
                if (cells[rs].Balance(cond.Fullcharge.dVol))
                {
                    cells[rs].errCode = 2;
                }
                else
                {
                    cells[rs].errCode = 0;
                }
            }
            else
            {
                // Any status other than Charge and Complite clears all counters and errors.
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i].errCode = 0;
                    cells[i].contCnt = 0;
                }
            }
        }

        /// <summary>
        /// Returns the index of the first pack with a nonzero errCode, or -1 when all are clear.
        /// </summary>
        public int ConditionError()
        {
            int ret = -1;
            for (int i = 0; i < cells.Length; i++)
            {
                if (cells[i].errCode != 0)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// A digital battery's readout, including capacity, cycle count, dated usage records and
    /// per-pack cell voltages.
    /// </summary>
    public class ValnorixDigitalInfo : ProductInfo
    {
        public bool readComplete;
        public byte Rcap;
        /// <summary>
        /// Null until a caller creates it. ChannelInfo.ConditionUpadte skips the balance check
        /// while it is null.
        /// </summary>
        public CellVoltages vcells;
        public ushort Cyc;
        public ValnorixDate Ffcdate;
        public byte[] Lot;
        public byte[] UserID;
        public byte NominalCap;
        public byte InitialCap;
        /// <summary>
        /// Each history array holds three records, and LengthOfInactivity reads only index 0.
        /// </summary>
        public DisRecInfo[] DisRec;
        public ChgRecInfo[] ChgRec;
        public MinVolCntInfo MinVolCnt;
        public MinVolInfo MinVol;
        public ushort HiLoadCnt;
        public HiLoadRecInfo HiLoadRec;
        public TempInfo LoTemp;
        public TempInfo HiTemp;
        public ValnorixDate Shipdate;
        public byte MaxPower;
        public ValnorixTemp CellTemp;
        public ushort sbTemp_k;

        public ValnorixDigitalInfo()
        {
            readComplete = false;
            Cyc = 0;
            Rcap = 0;
            Ffcdate = new ValnorixDate();
            vcells = null;
            Lot = new byte[4];
            UserID = new byte[5];
            NominalCap = 0;
            InitialCap = 0;
            DisRec = new DisRecInfo[3];
            DisRec[0] = new DisRecInfo();
            DisRec[1] = new DisRecInfo();
            DisRec[2] = new DisRecInfo();
            ChgRec = new ChgRecInfo[3];
            ChgRec[0] = new ChgRecInfo();
            ChgRec[1] = new ChgRecInfo();
            ChgRec[2] = new ChgRecInfo();
            MinVolCnt = new MinVolCntInfo();
            MinVol = new MinVolInfo();
            HiLoadCnt = 0;
            HiLoadRec = new HiLoadRecInfo();
            LoTemp = new TempInfo();
            HiTemp = new TempInfo();
            Shipdate = new ValnorixDate();
            MaxPower = 0;
            CellTemp = new ValnorixTemp();
        }

        /// <summary>
        /// Returns the configured cell count for this Pid, or 1 when the model is unknown.
        /// </summary>
        public int nPackConf(List<BatteryModel> ModelConf)
        {
            int ret = 1;
            foreach (BatteryModel bm in ModelConf)
            {
                if (bm.ProductID == Pid)
                {
                    ret = bm.nCells;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Empty when the first byte is zero. Otherwise all four bytes are decoded as ASCII without
        /// trimming.
        /// </summary>
        public string LotStr()
        {
            if (Lot[0] == 00) return "";
            return ASCIIEncoding.ASCII.GetString(Lot);
        }

        /// <summary>
        /// Empty when the first byte is zero. Otherwise the five bytes are decoded as ASCII and
        /// trailing NUL padding is removed.
        /// </summary>
        public string UsreidStr()
        {
            if (UserID[0] == 0) return "";
            return ASCIIEncoding.ASCII.GetString(UserID).TrimEnd('\0');
        }

        // Use to compare order of last memory of use.
        // return days from 2000/01/01 to the latest discharge or charge date, -1 if none
        public int LengthOfInactivity()
        {
            int ret = -1;
            DateTime latestDisDate, latestChgDate, dtBase;
            // Fixed at 2000, independent of ValnorixDate.yBase.
            dtBase = new DateTime(2000, 1, 1);
            // Round-trips through Str and TryParse, which both use the current culture. A zero or
            // invalid record gives "----", fails to parse and is treated as absent.
            bool disGetOk = DateTime.TryParse(DisRec[0].idate.Str(), out latestDisDate);
            bool chgGetOk = DateTime.TryParse(ChgRec[0].idate.Str(), out latestChgDate);
            if (disGetOk & chgGetOk)
            {
                // When both dates exist, the later one is used; on a tie, the charge date is used.
                if (latestDisDate.CompareTo(latestChgDate) > 0)
                {
                    ret = (latestDisDate - dtBase).Days;
                }
                else
                {
                    ret = (latestChgDate - dtBase).Days;
                }
            }
            else if (disGetOk & !chgGetOk)
            {
                ret = (latestDisDate - dtBase).Days;
            }
            else if (!disGetOk & chgGetOk)
            {
                ret = (latestChgDate - dtBase).Days;
            }

            return ret;
        }


    }

    /// <summary>
    /// Three parallel arrays of equal length, count, allocated zeroed.
    /// </summary>
    public class GraphRecInfo
    {
        public int[] ana;
        public int[] vol;
        public int[] cur;

        public GraphRecInfo(ushort count)
        {
            ana = new int[count];
            vol = new int[count];
            cur = new int[count];
        }


    }
}
