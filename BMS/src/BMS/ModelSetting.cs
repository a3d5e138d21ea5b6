/*
 * Describes the charger and battery model table kept in ModelSetting.xml. ModelSettings holds the
 * two lists, and each entry gets its product id and model name from ModelSetting. The
 * parameterless constructors serve the XML serializer; the others build BmsConfig's built-in
 * table.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BMS
{
	public class ModelSettings : SettingBase
	{
		public List<AdapterModel> Adapters;
		public List<BatteryModel> Batterys;

		public ModelSettings()
			: base()
		{
			// BmsConfig replaces any file whose version is below 4 with the built-in table.
			cVer = 4;
			Adapters = new List<AdapterModel>();
			Batterys = new List<BatteryModel>();
		}
	}

	public class ModelSetting
	{
		public UInt16 ProductID;
		public string ModelName;

		public ModelSetting()
		{
			ProductID = 0;
			ModelName = "----";
		}

		/// <summary>
		/// pid is a byte, so these constructors accept only ids 0..255, although ProductID is 16
		/// bits.
		/// </summary>
		public ModelSetting(byte pid, string name)
		{
			ProductID = pid;
			ModelName = name;
		}
	}

	public class AdapterModel : ModelSetting
	{
		public UInt16 DisPowMax;
		public UInt16 DisPowMin;
		public UInt16 DisEndVolMax;
		public UInt16 DisEndVolMin;
		/// <summary>
		/// A non-empty HostName adds this model to BmsConfig's list of network host names.
		/// </summary>
		public string HostName;

		public AdapterModel()
		{
			ProductID = 0;
			ModelName = "----";
			DisPowMax = 0;
			DisPowMin = 0;
			DisEndVolMax = 0;
			DisEndVolMin = 0;
			HostName = "";
		}

		public AdapterModel(byte pid, string name)
		{
			ProductID = pid;
			ModelName = name;
			DisPowMax = 0;
			DisPowMin = 0;
			DisEndVolMax = 0;
			DisEndVolMin = 0;
			HostName = "";
		}

		public AdapterModel(byte pid, string name, string hname, UInt16 pmax, UInt16 pmin, UInt16 vmax, UInt16 vmin)
		{
			ProductID = pid;
			ModelName = name;
			DisPowMax = pmax;
			DisPowMin = pmin;
			DisEndVolMax = vmax;
			DisEndVolMin = vmin;
			HostName = hname;
		}
	}

	public class BatteryModel : ModelSetting
	{
		public int nCells;  // Number of Cells

		public BatteryModel()
		{
			ProductID = 0;
			ModelName = "----";
			nCells = 0;
		}

		public BatteryModel(byte pid, string name, int cells)
		{
			ProductID = pid;
			ModelName = name;
			nCells = cells;
		}
	}
}
