/*
 * Loads, upgrades and saves the application's XML settings and keeps them in static fields for the
 * rest of the program. Initialize must run first: it builds the file paths under the user's local
 * application data folder, reads each file or writes defaults, and fills the two charger
 * dictionaries from the ChargerSetting folder. Most getters read UserSetting or ModelSetting
 * directly, so they fail if called before Initialize. USB charger records are keyed by
 * "Model.Serial" and network ones by host name. Each record remembers its own file, so
 * SaveAdapterSetting can rewrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace BMS
{
	public class SetupConfig : SettingBase
	{
		public string Lang;

		public SetupConfig()
		{
			cVer = 1;
			Lang = "Auto";
		}
	}

	static class BmsConfig
	{
		#region --- Member veriable ---
		static string SetupConfigFileName;
		static SetupConfig SetupConf;
		static string UserSettingFileName;
		static BmsAppSetting UserSetting;
		static string ModelSettingFileName;
		static ModelSettings ModelSetting;
		/// <summary>
		/// Host names copied from the adapter models that have one. Initialize rebuilds this list
		/// after the model table is final.
		/// </summary>
		static List<string> AdaptersHostnames;

		static string SetupConfigName = "setup.config";
		static string UserSettingName = "BmsSetting.xml";
		static string ModelSettingName = "ModelSetting.xml";
		static string AdaptersSettingPath;

		/// <summary>
		/// USB charger records are keyed "Model.Serial", and the network records below are keyed by
		/// host name. When two files have the same key, the one read later replaces the earlier
		/// one.
		/// </summary>
		static Dictionary<string, AdapterSetting> usbAdapterSettings;
		static Dictionary<string, AdapterSetting> netAdapterSettings;
		#endregion

		#region --- Public methods ---
		public static SetupConfig Setup
		{
			get { return SetupConf; }
		}
		/// <summary>
		/// Reads the language from the user settings in BmsSetting.xml, not from SetupConf.Lang.
		/// </summary>
		public static string Lang
		{
			get { return UserSetting.Lang; }
		}
		public static int ViewMax
		{
			get { return UserSetting.ViewMax; }
		}
		public static int CacheEna
		{
			get { return UserSetting.CacheEna; }
		}
		public static CellBalanceConditon CellBalance
		{
			get { return UserSetting.CellBalanceCondition; }
		}
		public static VersionCheck VerCheck
		{
			get { return UserSetting.VerCheck; }
		}
		public static UsbAdapter usbAdapter
		{
			get { return UserSetting.usbAdapter; }
		}
		public static NetAdapter netAdapter
		{
			get { return UserSetting.netAdapter; }
		}
		public static AutoUpdateSetting AutoUpdate
		{
			get { return UserSetting.AutoUpdate; }
		}
		public static BatteryDetailSetting BatteryDetail
		{
			get { return UserSetting.BatteryDetail; }
		}
		public static GraphSetting Graph
		{
			get { return UserSetting.Graph; }
		}
		public static DatabaseSetting Database
		{
			get { return UserSetting.Database; }
		}
		public static List<AdapterModel> AdapterConfigs
		{
			get { return ModelSetting.Adapters; }
		}
		public static List<string> NetAdaptersHostnames
		{
			get { return AdaptersHostnames; }
		}
		public static List<BatteryModel> BatteryConfigs
		{
			get { return ModelSetting.Batterys; }
		}
		#endregion

		#region --- Define Setup Config ---
		static void DefaultSetupConfig()
		{
			SetupConf = new SetupConfig();
		}

		/// <summary>
		/// Called only when the file exists. A read or parse error propagates out of Initialize,
		/// and the stream is closed in both cases.
		/// </summary>
		static void ReadSetupConfig()
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(SetupConfig));
				fs = new FileStream(SetupConfigFileName, FileMode.Open, FileAccess.Read);
				SetupConf = (SetupConfig)serializer.Deserialize(fs);
			}
			catch (Exception e) {
				throw e;
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}
		#endregion
		#region --- Define User Setting ---
		static void DefaultUserSetting()
		{
			UserSetting = new BmsAppSetting();
		}

		static void ReadUserSetting()
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(BmsAppSetting));
				fs = new FileStream(UserSettingFileName, FileMode.Open);
				UserSetting = (BmsAppSetting)serializer.Deserialize(fs);
			}
			catch (Exception e) {
				throw e;
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}

		static void saveUserSetting()
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(BmsAppSetting));
				// FileMode.Create replaces the whole file on each save.
				fs = new FileStream(UserSettingFileName, FileMode.Create);
				serializer.Serialize(fs, UserSetting);
			}
			catch (Exception e) {
				throw e;
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}
		/// <summary>
		/// Only sections that have a Validate method are checked. Each one returns false when it
		/// changed a value, and the file is rewritten only if at least one did.
		/// </summary>
		static void ValidateUserSetting()
		{
			bool modified = false;
			if (!UserSetting.VerCheck.Validate())
				modified = true;
			if (!UserSetting.usbAdapter.Validate())
				modified = true;
			if (!UserSetting.AutoUpdate.Validate())
				modified = true;
			if (!UserSetting.Graph.Validate())
				modified = true;
			
			if (modified) {
				// if modifyed, saved.
				SaveUserSetting();
			}
		}
		#endregion
		#region --- Define Model Setting ---
		/// <summary>
		/// Replaces the current model table with the built-in one. Initialize also calls it to
		/// upgrade an older ModelSetting.xml, which discards that file's entries.
		/// </summary>
		static void DefaultModelSetting()
		{
			ModelSetting = new ModelSettings();
			BatteryModel bm = new BatteryModel(5, "E-7", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(4, "E-10", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(7, "ELITE", 2);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(8, "E-HL9", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(11, "IPL-98", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(12, "IPL-150", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(13, "DUO-C98", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(14, "DUO-C198", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(15, "DUO-C150", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(18, "Imicro-98", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(19, "Imicro-150", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(32, "DUO-C98P", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(33, "DUO-C150P", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(34, "DUO-C198P", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(35, "Imicro-50P", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(36, "Imicro-98P", 1);
			ModelSetting.Batterys.Add(bm);
			bm = new BatteryModel(37, "Imicro-150P", 1);
			ModelSetting.Batterys.Add(bm);

			// Only the last adapter entry here has a host name and discharge limits; the first
			// three have zero limits and an empty host name.
			AdapterModel ap = new AdapterModel(16, "VL-4Si");
			ModelSetting.Adapters.Add(ap);
			ap = new AdapterModel(17, "VAL-4Si");
			ModelSetting.Adapters.Add(ap);
			ap = new AdapterModel(18, "ESC-4i");
			ModelSetting.Adapters.Add(ap);
			ap = new AdapterModel(58, "ESC-2i", "esc2i", 45, 10, 140, 110);
			ModelSetting.Adapters.Add(ap);
		}

		static void ReadModelSetting()
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(ModelSettings));
				fs = new FileStream(ModelSettingFileName, FileMode.Open);
				ModelSetting = (ModelSettings)serializer.Deserialize(fs);
			}
			catch (Exception e) {
				throw e;
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}

		static void SaveModelSetting()
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(ModelSettings));
				fs = new FileStream(ModelSettingFileName, FileMode.Create);
				serializer.Serialize(fs, ModelSetting);
			} catch (Exception e) {
				throw e;
			} finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}
		#endregion
		#region --- Adapter Settings ---
		/// <summary>
		/// Returns the deserialized record. FileName is not stored in the XML, so the caller must
		/// set it.
		/// </summary>
		static AdapterSetting ReadAdpSetting(string file)
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(AdapterSetting));
				fs = new FileStream(file, FileMode.Open);
				return (AdapterSetting)serializer.Deserialize(fs);
			} catch (Exception e) {
				throw e;
			} finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}

		static void SaveAdpSettings(string file, AdapterSetting adps)
		{
			FileStream fs = null;
			try {
				XmlSerializer serializer = new XmlSerializer(typeof(AdapterSetting));
				fs = new FileStream(file, FileMode.Create);
				serializer.Serialize(fs, adps);
			} catch (Exception e) {
				throw e;
			} finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}

		static void ReadAdapterSettings()
		{
			try {
				// Scans only the top level of the folder, for files whose names end in
				// ".Setting.xml".
				string[] tmpFiles = Directory.GetFiles(AdaptersSettingPath, "*.Setting.xml", SearchOption.TopDirectoryOnly);
				foreach (var tmpFile in tmpFiles) {
					AdapterSetting tmpAdps = null;
					try {
						tmpAdps = ReadAdpSetting(tmpFile);
						tmpAdps.FileName = tmpFile;
						// An older record is marked version 2 and rewritten to its own file before
						// it is registered.
						if (tmpAdps.cVer != 2) {
							tmpAdps.cVer = 2; // Version Update
							SaveAdapterSetting(tmpAdps);
							TraceLog.Info("BmsConfig", "update " + tmpFile + " v2.");
						}
						// A record whose type is neither 0 nor 1 is read but not registered.
						if (tmpAdps.type == 0) {
							string key = string.Format("{0}.{1}", tmpAdps.ModelName, tmpAdps.Serial);
							usbAdapterSettings[key] = tmpAdps;
						} else if (tmpAdps.type == 1) {
							netAdapterSettings[tmpAdps.HostName] = tmpAdps;
						}
					} catch (Exception e) {
						// A file that fails to read, save or register is logged and skipped; the
						// files after it are still read.
						TraceLog.Error("BmsConfig", e);
					}
				}
			} catch {
				// Directory not found
			}
		}
		#endregion
		#region --- Call this first ---
		public static void Initialize(string ProductName)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			// For example, ProductName "P" gives the folder "<LocalAppData>\P". The settings files
			// and the ChargerSetting folder are placed beneath it.
			path += "\\" + ProductName;
			if (!Directory.Exists(path)) {
				Directory.CreateDirectory(path);
			}
			// Default file exist check
			SetupConfigFileName = ProductName + ".exe." + SetupConfigName;
			UserSettingFileName = path + "\\" + UserSettingName;
			ModelSettingFileName = path + "\\" + ModelSettingName;
			AdaptersSettingPath = path + "\\ChargerSetting";
			if (!Directory.Exists(AdaptersSettingPath)) {
				Directory.CreateDirectory(AdaptersSettingPath);
			}

			if (!File.Exists(SetupConfigFileName)) {
				DefaultSetupConfig();
				// No Write here
			} else {
				ReadSetupConfig();
			}

			// A missing user file is created from defaults. An existing one is upgraded and then
			// validated, which can save it a second time.
			if (!File.Exists(UserSettingFileName)) {
				DefaultUserSetting();
				SaveUserSetting();
			} else {
				ReadUserSetting();
				// Any version other than 4 is relabelled and saved. The serializer keeps
				// constructor defaults for elements the old file lacks, so new fields appear with
				// their defaults.
				if (UserSetting.cVer != 4) {
					UserSetting.cVer = 4;
					SaveUserSetting();
					TraceLog.Info("BmsConfig", "update " + UserSettingFileName + " v3");
				}
				ValidateUserSetting();
			}

			if (!File.Exists(ModelSettingFileName)) {
				DefaultModelSetting();
				SaveModelSetting();
			} else {
				ReadModelSetting();
				// Unlike the user file, an older model file is not merged; the built-in table
				// overwrites it.
				if (ModelSetting.cVer < 4) {
					DefaultModelSetting();
					SaveModelSetting();
					TraceLog.Info("BmsConfig", "update " + ModelSettingFileName + " v4");
				}
			}

			AdaptersHostnames = new List<string>();
			foreach (AdapterModel ma in ModelSetting.Adapters) {
				if (ma.HostName != "") {
					AdaptersHostnames.Add(ma.HostName);
				}
			}

			// Set ChargerSetting
			usbAdapterSettings = new Dictionary<string, AdapterSetting>();
			netAdapterSettings = new Dictionary<string, AdapterSetting>();
			// The dictionaries are created before reading so the reader can insert into them. A
			// missing or unreadable folder leaves them empty.
			ReadAdapterSettings();

			// Set Language
			if (Lang != "Auto") {
				// "Auto" keeps the culture the process started with. "Ja" selects Japanese, and
				// every other value falls back to English.
				if (Lang == "En") {
					Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en");
				} else if (Lang == "Ja") {
					Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ja");
				} else {
					Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en");
				}
			}
		}

		/// <summary>
		/// Returns true when either the UI culture's English name or its LCID matches. After
		/// Initialize with "Ja", CreateSpecificCulture("ja") yields the Japan culture, so this
		/// returns true.
		/// </summary>
		public static bool IsLangJa()
		{
			if ((Thread.CurrentThread.CurrentUICulture.EnglishName == "Japanese (Japan)") ||
				(Thread.CurrentThread.CurrentUICulture.LCID == 0x0411)) {
				return true;
			} else {
				return false;
			}
		}
		#endregion
		#region --- Accessor ---
		public static uint LogLevel
		{
			get { return UserSetting.LogLevel; }
		}
		public static WindowSize WinSize
		{
			get { return UserSetting.WinSize; }
		}
		/// <summary>
		/// The getters return the live setting objects, so changes made through them stay in
		/// UserSetting until this writes them to disk.
		/// </summary>
		public static void SaveUserSetting()
		{
			saveUserSetting();
		}

		/// <summary>
		/// Returns the cached USB record or creates one. For example, model "M" and serial "S" give
		/// key "M.S" and file "&lt;folder&gt;\M.S.Setting.xml", which is written at once.
		/// </summary>
		public static AdapterSetting AttachAdapterSetting(string model, string serial)
		{
			AdapterSetting tmpAdps = null;
			string key = string.Format("{0}.{1}", model, serial);
			if (usbAdapterSettings.ContainsKey(key)) {
				tmpAdps = usbAdapterSettings[key];
			}
			if (tmpAdps == null) {
				// create File & setting
				tmpAdps = new AdapterSetting(model, serial);
				// file name Gen.
				string file = string.Format("{0}\\{1}.Setting.xml", AdaptersSettingPath, key);
				tmpAdps.FileName = file;
				SaveAdpSettings(file, tmpAdps);
				usbAdapterSettings[key] = tmpAdps;
			}
			return tmpAdps;
		}

		public static int NetAdapterSettingsCount()
		{
			return netAdapterSettings.Count;
		}

		/// <summary>
		/// Returns a new array, so later additions or removals do not change it.
		/// </summary>
		public static AdapterSetting[] NetAdapterSettings()
		{
			return netAdapterSettings.Values.ToArray();
		}

		/// <summary>
		/// A lookup only: it returns null for an unknown host name, unlike the overload that
		/// creates a record.
		/// </summary>
		public static AdapterSetting AttachAdapterSetting(string hname)
		{
			AdapterSetting tmpAdps = null;
			if (netAdapterSettings.ContainsKey(hname)) {
				tmpAdps = netAdapterSettings[hname];
			}
			return tmpAdps;
		}
		/// <summary>
		/// Returns the stored settings for a network charger, keyed by host name and saved under a
		/// "HostName" file name, apart from a USB charger's "Model.Serial" one. The id argument is
		/// not stored.
		/// </summary>
		public static AdapterSetting AttachAdapterSetting(string hname, string model, string serial, string id, UInt16 maxch)
		{
			AdapterSetting tmpAdps = null;
			if (netAdapterSettings.ContainsKey(hname)) {
				tmpAdps = netAdapterSettings[hname];
			}
			// A new record has its first maxch channels (at most four) filled with defaults before
			// it is saved and cached.
			if (tmpAdps == null) {
				// create File & setting
				tmpAdps = new AdapterSetting(hname, model, serial, maxch);
				// file name Gen.
				string file = string.Format("{0}\\{1}.Setting.xml", AdaptersSettingPath, hname);
				tmpAdps.FileName = file;
				SaveAdpSettings(file, tmpAdps);
				netAdapterSettings[hname] = tmpAdps;
			}
			return tmpAdps;
		}

		/// <summary>
		/// Writes to the record's own FileName, which is set for records loaded or created by this
		/// class.
		/// </summary>
		public static void SaveAdapterSetting(AdapterSetting adps)
		{
			SaveAdpSettings(adps.FileName, adps);
		}

		/// <summary>
		/// Deletes the file and drops the cached record; an unknown host name does nothing. This
		/// method removes network records only.
		/// </summary>
		public static void RemoveAdapterSetting(string hname)
		{
			if (netAdapterSettings.ContainsKey(hname)) {
				File.Delete(netAdapterSettings[hname].FileName);
				netAdapterSettings.Remove(hname);
			}
		}
		#endregion
	}
}
