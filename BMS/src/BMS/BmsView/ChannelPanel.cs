/*
 * Holds the controls that make up one channel's tile in the battery view and switches their
 * colours and enabled state to match what the channel is doing. The caller assigns the group box
 * and the seven buttons, then drives the tile through the SetAttr methods and the write-only text
 * and enable setters. SetAttrEmpty greys out the tile. The battery-model methods bring back the
 * model, capacity and time buttons. The four status methods recolour only the status button, so a
 * tile is normally set up by one battery call plus one status call.
 */
using System.Drawing;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS.BmsView
{
    /// <summary>
    /// Every button property and gboxBase must be assigned before any method or setter here runs,
    /// since each one dereferences them without a null check.
    /// </summary>
    public class ChannelPanel
    {
        public GroupBox gboxBase { get; set; }

        /// <summary>
        /// Only this button changes colour with the channel state; see SetAttrCharge through
        /// SetAttrWait.
        /// </summary>
        public FlatButton fbtnStat { get; set; }
        public FlatButton fbtnBatteryModel { get; set; }
        public FlatButton fbtnRcap { get; set; }
        public FlatButton fbtnTime { get; set; }
        public FlatButton fbtnAlarm { get; set; }
        public FlatButton fbtnBms { get; set; }
        public FlatButton fbtnGraph { get; set; }

        /// <summary>
        /// Uses LightSteelBlue for the plain, enter, leave, pressed and mouse-over colours, so the
        /// button gives no visual feedback on hover or click while still being enabled.
        /// </summary>
        public void SetAttrDefault(FlatButton btn)
        { //								background							FlatAppearance
            btn.BackColor = Color.LightSteelBlue;
            btn.BackColorEnter = Color.LightSteelBlue;
            btn.BackColorLeave = Color.LightSteelBlue;
            btn.Enabled = true;
            btn.FlatAppearance.MouseDownBackColor = Color.LightSteelBlue;
            btn.FlatAppearance.MouseOverBackColor = Color.LightSteelBlue;
        }

        /// <summary>
        /// Write-only; only the model, alarm, BMS and graph buttons get the tag, while status,
        /// capacity and time keep whatever Tag they had.
        /// </summary>
        public string ControlTag
        {
            set
            {
                fbtnBatteryModel.Tag = value;
                fbtnAlarm.Tag = value;
                fbtnBms.Tag = value;
                fbtnGraph.Tag = value;
            }
        }

        /// <summary>
        /// Greys the button with ControlDark and disables it; LightSlateGray is set as the
        /// mouse-over colour.
        /// </summary>
        private void SetAttrEmpty(FlatButton btn)
        {  //								background							FlatAppearance
            btn.BackColor = System.Drawing.SystemColors.ControlDark;
            btn.BackColorEnter = System.Drawing.SystemColors.ControlDark;
            btn.BackColorLeave = System.Drawing.SystemColors.ControlDark;
            btn.Enabled = false;
            btn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Empty;
            btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSlateGray;
        }

        /// <summary>
        /// Resets the tile to its no-battery look.
        /// </summary>
        public void SetAttrEmpty()
        {  //								background							FlatAppearance
            SetAttrEmpty(fbtnStat);
            SetAttrEmpty(fbtnBatteryModel);
            SetAttrEmpty(fbtnRcap);
            SetAttrEmpty(fbtnTime);
            // The action buttons are only disabled and keep their current colours; they come back
            // through AlarmEnablde, BmsEnabled and GraphEnabled, not through the battery methods.
            fbtnAlarm.Enabled = false;
            fbtnBms.Enabled = false;
            fbtnGraph.Enabled = false;

        }

        /// <summary>
        /// Same base colour as SetAttrDefault, but the enter and mouse-over colours use a separate
        /// RGB shade, so this is the one button style here that changes on hover.
        /// </summary>
        private void SetAttrValnorixBattery(FlatButton btn)
        { //								background							FlatAppearance
            btn.BackColor = Color.LightSteelBlue;
            btn.BackColorEnter = Color.FromArgb(158, 176, 199);
            btn.BackColorLeave = Color.LightSteelBlue;
            btn.Enabled = true;
            btn.FlatAppearance.MouseDownBackColor = Color.LightSteelBlue;
            btn.FlatAppearance.MouseOverBackColor = Color.FromArgb(158, 176, 199);
        }

        /// <summary>
        /// Re-enables the three info buttons that SetAttrEmpty disabled, giving only the model
        /// button a hover shade; fbtnStat is left for a status method to recolour and enable.
        /// </summary>
        public void SetAttrValnorixBattery()
        { //								background							FlatAppearance
            SetAttrValnorixBattery(fbtnBatteryModel);
            SetAttrDefault(fbtnRcap);
            SetAttrDefault(fbtnTime);
        }


        private void SetAttrUnknownBattery(FlatButton btn)
        { //								background							FlatAppearance
            btn.BackColor = Color.LightSteelBlue;
            btn.BackColorEnter = Color.LightSteelBlue;
            btn.BackColorLeave = Color.LightSteelBlue;
            btn.Enabled = true;
            btn.FlatAppearance.MouseDownBackColor = Color.LightSteelBlue;
            btn.FlatAppearance.MouseOverBackColor = Color.LightSteelBlue;
        }

        /// <summary>
        /// This applies the same styles as SetAttrValnorixBattery; the single-button
        /// SetAttrUnknownBattery overload above is not called here.
        /// </summary>
        public void SetAttrUnknownBattery()
        { //								background							FlatAppearance
            SetAttrValnorixBattery(fbtnBatteryModel);
            SetAttrDefault(fbtnRcap);
            SetAttrDefault(fbtnTime);
        }

        /// <summary>
        /// Each status method sets one solid colour on fbtnStat for every mouse state and
        /// re-enables it. Charge is red, Complete LimeGreen, Discharge orange and Wait
        /// LightSteelBlue.
        /// </summary>
        public void SetAttrCharge()
        { //								background							FlatAppearance
            fbtnStat.BackColor = System.Drawing.Color.Red;
            fbtnStat.BackColorEnter = System.Drawing.Color.Red;
            fbtnStat.BackColorLeave = System.Drawing.Color.Red;
            fbtnStat.Enabled = true;
            fbtnStat.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            fbtnStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
        }

        public void SetAttrComplete()
        { //								background							FlatAppearance
            fbtnStat.BackColor = System.Drawing.Color.LimeGreen;
            fbtnStat.BackColorEnter = System.Drawing.Color.LimeGreen;
            fbtnStat.BackColorLeave = System.Drawing.Color.LimeGreen;
            fbtnStat.Enabled = true;
            fbtnStat.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            fbtnStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
        }

        public void SetAttrDischarge()
        { //								background							FlatAppearance
            fbtnStat.BackColor = System.Drawing.Color.Orange;
            fbtnStat.BackColorEnter = System.Drawing.Color.Orange;
            fbtnStat.BackColorLeave = System.Drawing.Color.Orange;
            fbtnStat.Enabled = true;
            fbtnStat.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Orange;
            fbtnStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
        }

        public void SetAttrWait()
        { //								background							FlatAppearance
            fbtnStat.BackColor = System.Drawing.Color.LightSteelBlue;
            fbtnStat.BackColorEnter = System.Drawing.Color.LightSteelBlue;
            fbtnStat.BackColorLeave = System.Drawing.Color.LightSteelBlue;
            fbtnStat.Enabled = true;
            fbtnStat.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSteelBlue;
            fbtnStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
        }

        /// <summary>
        /// These setters have no getters, so the panel keeps no copy of the values and they can
        /// only be read back from the controls themselves.
        /// </summary>
        public string ChannelId { set { gboxBase.Text = value; } }
        public string Status { set { fbtnStat.Text = value; } }
        public string BatteryModel { set { fbtnBatteryModel.Text = value; } }
        public string RemainCapacity { set { fbtnRcap.Text = value; } }
        public string Time { set { fbtnTime.Text = value; } }
        public bool AlarmEnablde { set { fbtnAlarm.Enabled = value; } }
        public bool BmsEnabled { set { fbtnBms.Enabled = value; } }
        public bool GraphEnabled { set { fbtnGraph.Enabled = value; } }

    }
}
