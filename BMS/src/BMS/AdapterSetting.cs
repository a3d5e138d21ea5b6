/*
 * Holds the saved settings for each charger: one AdapterSetting per USB or network charger, each
 * with a list of ChannelSetting entries. BmsConfig reads and writes these as XML files. The
 * constructors that take arguments build a new record for a charger seen for the first time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BMS
{
	public class ChannelSetting
	{
		public string Id;
		public byte DisPow;  // %
		public byte EndVol;  // mV/10

		public ChannelSetting()
		{
			Id = "";
			DisPow = 0;
			EndVol = 0;
		}
	}
	
	public class AdapterSetting : SettingBase
	{
		public int type;  // 0: USB, 1: Network
		public string HostName;
		public string ipaddr;
		public string ModelName;
		public string Serial;
		public string Id;
		public List<ChannelSetting> channels;
		[XmlIgnore]
		public string FileName;

		/// <summary>
		/// The XML serializer uses this constructor when reading a file. channels is left null here
		/// and is filled only from the file's channels element.
		/// </summary>
		public AdapterSetting()
			: base()
		{
			cVer = 2;
			type = 0;
			HostName = "";
			ipaddr = "";
			ModelName = "";
			Serial = "";
			Id = "";
			FileName = "";
		}

		/// <summary>
		/// Builds a USB record: four blank channels with empty Id and zero values, and type 0, so
		/// BmsConfig files it under its Model.Serial key.
		/// </summary>
		public AdapterSetting(string model, string serial)
		{
			cVer = 2;
			type = 0;
			HostName = "";
			ipaddr = "";
			ModelName = model;
			Serial = serial;
			Id = "---";
			FileName = "";

			channels = new List<ChannelSetting>();
			ChannelSetting cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
		}

		public AdapterSetting(string hname, string model, string serial, UInt16 maxch)
		{
			cVer = 2;
			type = 1;
			HostName = hname;
			ipaddr = "";
			ModelName = model;
			Serial = serial;
			Id = "---";
			FileName = "";

			channels = new List<ChannelSetting>();
			ChannelSetting cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
			cs = new ChannelSetting();
			channels.Add(cs);
			// Only four channels exist, so maxch is capped. For example, maxch 2 gives channels
			// with Id "1" and "2", DisPow 35 and EndVol 120 (1200 mV), and channels 3 and 4 stay
			// blank.
			if (maxch > 4)
				maxch = 4;
			for (int i = 0;i < maxch;i++) {
				channels[i].Id = string.Format("{0}", i + 1);
				channels[i].DisPow = 35;
				channels[i].EndVol = 120;
			}
		}
	}
}
