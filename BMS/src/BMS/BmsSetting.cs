/*
 * Defines the user settings tree stored in BmsSetting.xml: BmsAppSetting holds one object per
 * area. Each constructor supplies the defaults that a new file, or a missing element in an old
 * file, takes. Some sections have a Validate method that clamps out-of-range values and returns
 * false when it changed anything. BmsConfig uses that result to decide whether to save the file
 * again.
 */
using System.Xml.Serialization;

namespace BMS
{
	public class BmsAppSetting : SettingBase
	{
		public string Lang;
		public uint LogLevel;
		public int ViewMax;
		public int CacheEna;
		public VersionCheck VerCheck;
		public UsbAdapter usbAdapter;
		public NetAdapter netAdapter;
		public AutoUpdateSetting AutoUpdate;
		public BatteryDetailSetting BatteryDetail;
		public GraphSetting Graph;
		public DatabaseSetting Database;
		public CellBalanceConditon CellBalanceCondition;
		public WindowSize WinSize;

		public BmsAppSetting()
			: base()
		{
			// BmsConfig.Initialize checks for version 4 and relabels a file with any other number
			// to this value.
			cVer = 4;
			Lang = "Auto";
			LogLevel = (uint)TraceLog.Level.All;
			ViewMax = 32;
			CacheEna = 1;
			VerCheck = new VersionCheck();
			usbAdapter = new UsbAdapter();
			netAdapter = new NetAdapter();
			AutoUpdate = new AutoUpdateSetting();
			BatteryDetail = new BatteryDetailSetting();
			Graph = new GraphSetting();
			Database = new DatabaseSetting();
			CellBalanceCondition = new CellBalanceConditon();
			WinSize = new WindowSize();
		}
	}

	public class VersionCheck
	{
		public int Ena;
		public string Urlja;
		public string Urlen;

		public VersionCheck()
		{
			Ena = 1;
			Urlja = "http://updates.example/bms/latest_jp.php";
			Urlen = "http://updates.example/bms/latest_en.php";
		}

		/// <summary>
		/// Clamps Ena to 0 or 1. For example, 5 becomes 1 and the method returns false.
		/// </summary>
		public bool Validate()
		{
			bool result = true;
			if (Ena < 0) { Ena = 0; result = false; }
			if (Ena > 1) { Ena = 1; result = false; }
			return result;
		}
	}
	public class UsbAdapter
	{
		public int MaxIndex;
		public int LowRdRetry;
		public int LowWrRetry;
		public int CmdRdRetry;
		public int CmdWrRetry;
		public int DupRetry;
		public int DupWait;
		public int BmsWrAfterRd;
		public int ChgrWrAfterRd;
		public int BatteryWrAfterRd;

		public UsbAdapter()
		{
			MaxIndex = 32;
			LowRdRetry = 5;
			LowWrRetry = 5;
			CmdRdRetry = 3;
			CmdWrRetry = 3;
			DupRetry = 10;
			DupWait = 500;
			BmsWrAfterRd = 1000;
			ChgrWrAfterRd = 500;
			BatteryWrAfterRd = 500;
		}

		/// <summary>
		/// Keeps MaxIndex within 1..32, DupRetry at 1 or more, and the three wait values at zero or
		/// more. For example, MaxIndex 40 becomes 32.
		/// </summary>
		public bool Validate()
		{
			bool result = true;
			if (MaxIndex < 1) { MaxIndex = 1; result = false; }
			if (MaxIndex > 32) { MaxIndex = 32; result = false; }
			if (DupRetry < 1) { DupRetry = 1; result = false; }
			if (DupWait < 0) { DupWait = 0; result = false; }
			if (BmsWrAfterRd < 0) { BmsWrAfterRd = 0; result = false; }
			if (ChgrWrAfterRd < 0) { ChgrWrAfterRd = 0; result = false; }
			if (BatteryWrAfterRd < 0) { BatteryWrAfterRd = 0; result = false; }
			return result;
		}
	}
	public class NetAdapter
	{
		public int MaxIndex;
		public int SocTimeout;
		public int Retry;
		public int RetryWait;
		public int WriteWait;
		public int mdnsCyc;
		public int mdnsRetry;
		public int battRdWait;

		public NetAdapter()
		{
			MaxIndex = 32;
			SocTimeout = 3000;
			Retry = 3;
			RetryWait = 100;
			WriteWait = 100;
			mdnsCyc = 400;
			mdnsRetry = 7;
			battRdWait = 500;
		}
	}

	public class AutoUpdateSetting
	{
		public int Ena;
		public int Intval;
		public int Min;
		public int Max;

		public AutoUpdateSetting()
		{
			Ena = 0;
			Intval = 1;
			Min = 1;
			Max = 60;
		}

		/// <summary>
		/// Min and Max are repaired before Intval is clamped, so Intval always ends inside a valid
		/// range. For example, Min 10, Max 5 and Intval 0 give Min 1, Max 60 and Intval 1.
		/// </summary>
		public bool Validate()
		{
			bool result = true;

			if (Ena < 0) { Ena = 0; result = false; }
			if (Ena > 1) { Ena = 1; result = false; }
			if ((Min < 1) || (Max < 1) || (Min > Max)) { Min = 1; Max = 60; result = false; }
			if (Intval < Min) { Intval = Min; result = false; }
			if (Intval > Max) { Intval = Max; result = false; }
			return result;
		}
	}

	public class SplitDitance
	{
		public int H;
		public int V;

		public SplitDitance()
		{
			H = 276;
			V = 592;
		}
	}

	public class DetailColumnWidth
	{
		public int Graph;
		public int Date;
		public int Cycles;
		public int DischargeCap;
		public int DischargeDuration;
		public int DischargeLoad;
		public int OverDischarge;
		public int HighLoad;

		public DetailColumnWidth()
		{
			Graph = 30;
			Date = 100;
			Cycles = 100;
			DischargeCap = 120;
			DischargeDuration = 120;
			DischargeLoad = 120;
			OverDischarge = 100;
			HighLoad = 100;
		}
	}
	public class BatteryDetailSetting
	{
		public SplitDitance splitDitance;
		public DetailColumnWidth columnWidth;

		public BatteryDetailSetting()
		{
			splitDitance = new SplitDitance();
			columnWidth = new DetailColumnWidth();
		}
	}

	public class GraphMetadata
	{
		public int Model;
		public int Serial;
		public int Load;
		public int Time;
		public int Capacity;
		public int FfcDate;

		public GraphMetadata()
		{
			Model = 1;
			Serial = 1;
			Load = 1;
			Time = 1;
			Capacity = 1;
			FfcDate = 1;
		}
	}

	public class GraphSetting
	{
		/// <summary>
		/// For example, 800 per mille is 80 %.
		/// </summary>
		public int LifeFair; // per mille
		public int LifePoor; // per mille

		public GraphMetadata Metadata;

		public GraphSetting()
		{
			LifeFair = 800;
			LifePoor = 700;
			Metadata = new GraphMetadata();
		}

		/// <summary>
		/// Neither value may be negative, and Poor must not exceed Fair. Any breach resets both to
		/// 800 and 700; for example, Fair 600 with Poor 700 is reset.
		/// </summary>
		public bool Validate()
		{
			bool result = true;
			if ((LifePoor < 0) || (LifeFair < 0) || (LifePoor > LifeFair)) {
				LifeFair = 800;
				LifePoor = 700;
				result = false;
			}
			return result;
		}
	}

	public class SearchItem
	{
		public int Cycle;
		public int RemainCapacity;            // Remaining Capacity
		public int DischargeDuration;        // Discharging Duration
		public int DaysSinceFFC;          // Days since Fully Charged
		public int OverDischarge;             // Over Discharged
		public int HighLoad;                  // High Loaded
		public int Inactivity;                // Long-term Inactivity
		public int Model;
		public int Serial;
		public int UserID;

		public SearchItem()
		{
			Cycle = 1;
			RemainCapacity = 1;
			DischargeDuration = 1;
			DaysSinceFFC = 1;
			OverDischarge = 1;
			HighLoad = 1;
			Inactivity = 1;
			Model = 1;
			Serial = 1;
			UserID = 1;
		}
	}
	public class DbColumnWidth
	{
		public int Date;
		public int Model;
		public int Serial;
		public int UserId;
		public int Cycles;
		public int DischargeCapacity;
		public int DischargeDuration;
		public int DischargeLoad;
		public int DaysSinceFFC;
		public int OverDischarge;
		public int HighLoad;
		public int Inactivity;

		public DbColumnWidth()
		{
			Date = 100;
			Model = 120;
			Serial = 120;
			UserId = 100;
			Cycles = 100;
			DischargeCapacity = 220;
			DischargeDuration = 220;
			DischargeLoad = 220;
			DaysSinceFFC = 160;
			OverDischarge = 160;
			HighLoad = 100;
			Inactivity = 100;
		}
	}
	public class DatabaseSetting
	{
		public SearchItem searchItem;
		public DbColumnWidth columnWidth;

		public DatabaseSetting()
		{
			searchItem = new SearchItem();
			columnWidth = new DbColumnWidth();
		}
	}
	public class CellBalanceConditon
	{
		public CellBalanceFullCharge Fullcharge;
		public CellBalanceCharging Charging;

		public CellBalanceConditon()
		{
			Fullcharge = new CellBalanceFullCharge();
			Charging = new CellBalanceCharging();
		}
	}

	public class CellBalanceFullCharge
	{
		/// <summary>
		/// These defaults come from field initializers rather than a constructor. The serializer
		/// keeps them when the element is absent from the file.
		/// </summary>
		public int dVol = 300;
	}

	public class CellBalanceCharging
	{
		public int oVmaxVol = 4000;
		public int dVol = 500;
		public int cont = 2;
	}

	public class WindowSize
	{
		public int Width;
		public int Height;

		public WindowSize()
		{
			Width = 0;
			Height = 0;
		}
	}
}
