using System.Collections.Generic;
using System.Windows.Forms;

namespace BMS.BmsView
{
    /// <summary>
    /// One charger on the charger status page: fbtnChgr across the top shows the charger, and
    /// below it the four channel group boxes, whose controls Channel hands out as ChannelPanels.
    /// At 854 wide all four channels show, at 432 the first two.
    /// </summary>
    public partial class ChgrPanel : UserControl
    {
        public List<ChannelPanel> Channel;

        public ChgrPanel()
        {
            InitializeComponent();

            Channel = new List<ChannelPanel>();
            Channel.Add(new ChannelPanel { gboxBase = gboxCh1, fbtnStat = fbtnStat1, fbtnBatteryModel = fbtnBatteryModel1, fbtnRcap = fbtnRcap1,
                fbtnTime = fbtnTime1, fbtnAlarm = fbtnAlarm1, fbtnBms = fbtnBms1, fbtnGraph = fbtnGraph1 });
            Channel.Add(new ChannelPanel { gboxBase = gboxCh2, fbtnStat = fbtnStat2, fbtnBatteryModel = fbtnBatteryModel2, fbtnRcap = fbtnRcap2,
                fbtnTime = fbtnTime2, fbtnAlarm = fbtnAlarm2, fbtnBms = fbtnBms2, fbtnGraph = fbtnGraph2 });
            Channel.Add(new ChannelPanel { gboxBase = gboxCh3, fbtnStat = fbtnStat3, fbtnBatteryModel = fbtnBatteryModel3, fbtnRcap = fbtnRcap3,
                fbtnTime = fbtnTime3, fbtnAlarm = fbtnAlarm3, fbtnBms = fbtnBms3, fbtnGraph = fbtnGraph3 });
            Channel.Add(new ChannelPanel { gboxBase = gboxCh4, fbtnStat = fbtnStat4, fbtnBatteryModel = fbtnBatteryModel4, fbtnRcap = fbtnRcap4,
                fbtnTime = fbtnTime4, fbtnAlarm = fbtnAlarm4, fbtnBms = fbtnBms4, fbtnGraph = fbtnGraph4 });
        }
    }
}
