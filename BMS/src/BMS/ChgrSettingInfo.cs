namespace BMS
{
    /// <summary>
    /// The values entered in frmChgrSettings for one charger, with flags for what changed.
    /// </summary>
    public class ChgrSettingInfo
    {
        public string ChgrId;
        public string[] ChannelId;
        public byte[] DisPow;
        public byte[] DisEndVol;
        public bool ChgrIDSettingChanged;
        public bool DischgSettingChanged;
        public bool ChannelIdSettingChanged;
        public bool DischgSettingAll;

        public ChgrSettingInfo()
        {
            ChgrId = "";
            ChannelId = new string[4];
            DisPow = new byte[4];
            DisEndVol = new byte[4];
        }
    }
}
