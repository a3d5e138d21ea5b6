/*
 * Shows a dialog for a charger's ID, its per-channel IDs and, on channels with a discharge box,
 * the discharge load and end voltage. The fields are prefilled from the AdapterInfo passed to the
 * constructor and from the adapter setting looked up for it. TextChanged handlers reject two-byte
 * characters as they are typed, while btnSetup_Click runs the full checks: ValidateChgrSetting
 * first, then ValidateChannelSetting for channels 1 and 2 and, when more than two channels exist,
 * channels 3 and 4. Each check writes accepted values into the public ChargerSetting and raises
 * its change flags where they differ from the charger's current values. A failed check clears the
 * flags and keeps the dialog open; success closes it.
 */
using System;
using System.Windows.Forms;
using BMS.Properties;
using System.Text;

namespace BMS
{
    public partial class frmChgrSettings : Form
    {
        /// <summary>
        /// Charger data given to the constructor; supplies the current IDs and discharge values,
        /// the channel count, and the discharge ranges used for checking.
        /// </summary>
        AdapterInfo ChgrInfo;
        /// <summary>
        /// Found or, the first time, created for this charger.
        /// </summary>
        AdapterSetting AdpSetting;
        /// <summary>
        /// Result of the dialog, created in the constructor and filled only by the validation
        /// methods; its three change flags are reset on every Setup click.
        /// </summary>
        public ChgrSettingInfo ChargerSetting;

        /// <summary>
        /// Checks the charger ID and, if it passes, stores it and sets ChgrIDSettingChanged when it
        /// differs from the current ID. Throws ApplicationException with a resource message on the
        /// first rule that fails.
        /// </summary>
        private void ValidateChgrSetting(string id)
        {
            #region 充電器設定のValidate

            // Shift_JIS encodes full-width characters in two bytes, while ASCII.GetBytes yields
            // one byte per character, so a mismatch in counts reveals such characters. Example:
            // two ASCII letters give 2 and 2; one full-width letter gives 2 against 1 and is
            // rejected.
            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(id);
            const int IdMaxLen = 16;
            byte[] IdArray;
            IdArray = Encoding.ASCII.GetBytes(id);
            if (byteCount != IdArray.Length)
            {
                throw new ApplicationException(Resources.ErrChgrIDSettingError);
            }
            else
            {
                // Up to 16 characters pass; an empty ID passes every rule here.
                if (IdArray.Length > IdMaxLen)
                {
                    throw new ApplicationException(Resources.ErrIDExceedError);
                }
                // Only printable ASCII from '!' to '~' is allowed, which rules out spaces and
                // control characters.
                for (int i = 0; i < IdArray.Length; i++)
                {
                    if ((IdArray[i] < 0x21) || (IdArray[i] > 0x7e))
                    {
                        throw new ApplicationException(Resources.ErrChgrIDSettingError);
                    }
                }
                ChargerSetting.ChgrId = id;
                // The comparison base matches the value the constructor put in tBoxChgrId: the
                // charger's Name when the adapter setting type is 1, otherwise the stored adapter
                // setting ID. The flag is only ever set here, never cleared; btnSetup_Click resets
                // it beforehand.
                if (AdpSetting.type == 1)
                {
                    if (ChgrInfo.Name != ChargerSetting.ChgrId)
                    {
                        // 充電器IDの設定変更あり
                        ChargerSetting.ChgrIDSettingChanged = true;
                    }
                }
                else
                {
                    if (AdpSetting.Id != ChargerSetting.ChgrId)
                    {
                        // 充電器IDの設定変更あり
                        ChargerSetting.ChgrIDSettingChanged = true;
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Checks one channel, given its zero-based index ch and the texts for discharge load, end
        /// voltage and channel ID. Values are stored in ChargerSetting only after every rule
        /// passes, so a throw leaves this channel's entries untouched, though channels already
        /// checked keep what they stored.
        /// </summary>
        private void ValidateChannelSetting(int ch, string po, string vo, string id)
        {
            #region 充電チャンネル設定のValidate

            byte[] IdArray;

            const int IdMaxLen = 7;
            byte DisPow;
            byte DisEndVol;
            // Load and end voltage are checked only on a channel with a discharge box; otherwise
            // both are stored as 0 and their text is ignored.
            if (ChgrInfo.Channel[ch].Disbox == 1)
            {
                // 放電設定値の入力チェック
                double dMax = ChgrInfo.DisPowMax;
                double dMin = ChgrInfo.DisPowMin;
                double dVal;
                try
                {
                    dVal = Convert.ToDouble(po);
                }
                catch
                {
                    throw new ApplicationException(Resources.ErrDisLoadValueError);
                }
                // The range is checked before the whole-number check, so an out-of-range value
                // gets the range message even if it has a fraction.
                if ((dVal < dMin) || (dVal > dMax))
                {
                    throw new ApplicationException(Resources.ErrDisLoadOutOfRange);
                }
                // Casting drops the fraction, and a nonzero remainder means a non-integer load: 30
                // passes, while 30.5 gives 30 with 0.5 left over and is rejected.
                DisPow = (byte)dVal;
                if ((dVal - DisPow) != 0)
                {
                    throw new ApplicationException(Resources.ErrDisLoadSettingError);
                }
                // End voltage limits are held in tenths of a volt, so a limit of 150 becomes 15.0
                // here.
                dMax = ChgrInfo.DisEndVolMax / 10.0;
                dMin = ChgrInfo.DisEndVolMin / 10.0;
                try
                {
                    dVal = Convert.ToDouble(vo);
                }
                catch
                {
                    throw new ApplicationException(Resources.ErrDisTermVolValueError);
                }
                if ((dVal < dMin) || (dVal > dMax))
                {
                    throw new ApplicationException(Resources.ErrDisTermVolOutOfRange);
                }
                // The voltage is scaled to tenths and must then be whole, so at most one decimal
                // is accepted: 12.5 becomes 125 and is stored as 125; 12.55 becomes 125.5, leaves
                // 0.5 after the cast and is rejected.
                dVal *= 10;
                DisEndVol = (byte)dVal;
                if ((dVal - DisEndVol) != 0)
                {
                    throw new ApplicationException(Resources.ErrDisTermVolSettingError);
                }
            }
            else
            {
                DisPow = 0;
                DisEndVol = 0;
            }

            // Same two-byte test as for the charger ID, but channel IDs allow at most 7
            // characters.
            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(id);
            IdArray = Encoding.ASCII.GetBytes(id);
            if (byteCount != IdArray.Length)
            {
                throw new ApplicationException(Resources.ErrChannelIDSettingError);
            }
            else
            {
                if (IdArray.Length > IdMaxLen)
                {
                    throw new ApplicationException(Resources.ErrIDExceedError);
                }
                for (int i = 0; i < IdArray.Length; i++)
                {
                    if ((IdArray[i] < 0x21) || (IdArray[i] > 0x7e))
                    {
                        throw new ApplicationException(Resources.ErrChannelIDSettingError);
                    }
                }
                // 設定は正常
                ChargerSetting.DisPow[ch] = DisPow;
                ChargerSetting.DisEndVol[ch] = DisEndVol;
                ChargerSetting.ChannelId[ch] = id;
                // A discharge change is detected only on channels with a discharge box; either the
                // load or the end voltage differing from the charger's value sets
                // DischgSettingChanged.
                if (ChgrInfo.Channel[ch].Disbox == 1)
                {
                    if(ChgrInfo.Channel[ch].DisPow != ChargerSetting.DisPow[ch])
                    {
                        // 放電負荷の設定変更あり
                        ChargerSetting.DischgSettingChanged = true;
                    }
                    if (ChgrInfo.Channel[ch].DisEndVol != ChargerSetting.DisEndVol[ch])
                    {
                        // 放電終止電圧の設定変更あり
                        ChargerSetting.DischgSettingChanged = true;
                    }
                }
                // The channel ID comparison runs on every checked channel, with or without a
                // discharge box.
                if (ChgrInfo.Channel[ch].ChannelId != ChargerSetting.ChannelId[ch])
                {
                    // チャンネルIDの設定変更あり
                    ChargerSetting.ChannelIdSettingChanged = true;
                }
            }
            #endregion
        }

        /// <summary>
        /// Fills the read-only model, serial and version fields, picks the initial charger ID, and
        /// fills or disables the channel and discharge boxes according to MaxChannel and each
        /// channel's discharge box.
        /// </summary>
        public frmChgrSettings(AdapterInfo ai)
        {
            InitializeComponent();
            ChargerSetting = new ChgrSettingInfo();
            ChgrInfo = ai;

            // An empty ContextMenu takes the place of each editable box's built-in edit menu;
            // tBox_MouseDown handles the right click for the same boxes.
            tBoxChgrId.ContextMenu = new ContextMenu();
            tBoxDisPowCh1.ContextMenu = new ContextMenu();
            tBoxDisPowCh2.ContextMenu = new ContextMenu();
            tBoxDisPowCh3.ContextMenu = new ContextMenu();
            tBoxDisPowCh4.ContextMenu = new ContextMenu();
            tBoxDisEndVolCh1.ContextMenu = new ContextMenu();
            tBoxDisEndVolCh2.ContextMenu = new ContextMenu();
            tBoxDisEndVolCh3.ContextMenu = new ContextMenu();
            tBoxDisEndVolCh4.ContextMenu = new ContextMenu();
            tBoxChIdCh1.ContextMenu = new ContextMenu();
            tBoxChIdCh2.ContextMenu = new ContextMenu();
            tBoxChIdCh3.ContextMenu = new ContextMenu();
            tBoxChIdCh4.ContextMenu = new ContextMenu();
            tBoxModel.Text = ChgrInfo.ModelName;
            tBoxSerial.Text = ChgrInfo.SerialStr();
            tBoxVer.Text = ChgrInfo.VersionStr();
            // The version stays hidden unless SetOption(true) is called later.
            tBoxVer.Visible = false;
            lblVer.Visible = false;

            // A placeholder: both lookups below give an adapter setting, whose ID replaces it.
            string WrkId = "----";

            // A nonnegative uIndex takes the lookup by model and serial; otherwise the lookup also
            // uses the host name, Name and channel count.
            if (ai.uIndex >= 0)
            {                 /* infoオブジェクトが返ってきているときusb用*/
                AdpSetting = BmsConfig.AttachAdapterSetting(ai.ModelName, ai.SerialStr());
            }
            else
            {                           /* ネットワーク対応のときは、ホスト名から構成ファイルを作成する*/
                AdpSetting = BmsConfig.AttachAdapterSetting(ai.hostName, ai.ModelName, ai.SerialStr(), ai.Name, ai.MaxChannel);
            }
            // The shown ID follows the same type rule that ValidateChgrSetting later compares
            // against, so an untouched ID raises no change flag.
            if (AdpSetting != null)
            {
                if (AdpSetting.type == 1)
                {
                    WrkId = ChgrInfo.Name;
                }
                else
                {
                    WrkId = AdpSetting.Id;
                }
            }

            // Assigning Text already raises the TextChanged handlers wired in InitializeComponent,
            // so an ID with two-byte characters brings up their error message and is undone or
            // cleared before the form is shown.
            tBoxChgrId.Text = WrkId;

            tBoxChIdCh1.Text = ChgrInfo.Channel[0].ChannelId;
            tBoxChIdCh2.Text = ChgrInfo.Channel[1].ChannelId;
            // Exactly two channels disables the channel 3 and 4 boxes; any other count reads
            // Channel indices 2 and 3.
            if (ChgrInfo.MaxChannel == 2)
            {
                tBoxChIdCh3.Enabled = false;
                tBoxChIdCh4.Enabled = false;
                lblChID3.Enabled = false;
                lblChID4.Enabled = false;
            }
            else
            {
                tBoxChIdCh3.Text = ChgrInfo.Channel[2].ChannelId;
                tBoxChIdCh4.Text = ChgrInfo.Channel[3].ChannelId;
                lblChID3.Enabled = true;
                lblChID4.Enabled = true;
            }

            // disboxfunc records whether any enabled channel has a discharge box; only then are
            // the range labels filled and the discharge group left enabled.
            double v;
            byte disboxfunc = 0;

            if (ChgrInfo.Channel[0].Disbox == 1)
            {
                tBoxDisPowCh1.Text = string.Format("{0}", ChgrInfo.Channel[0].DisPow);
                // The stored end voltage is in tenths, so 125 is shown as 12.5.
                v = ChgrInfo.Channel[0].DisEndVol / 10.0;
                tBoxDisEndVolCh1.Text = string.Format("{0:0.0}", v);
                disboxfunc = 1;
            }

            if (ChgrInfo.Channel[1].Disbox == 1)
            {
                tBoxDisPowCh2.Text = string.Format("{0}", ChgrInfo.Channel[1].DisPow);
                v = ChgrInfo.Channel[1].DisEndVol / 10.0;
                tBoxDisEndVolCh2.Text = string.Format("{0:0.0}", v);
                disboxfunc = 1;
            }

            if (ChgrInfo.MaxChannel == 2)
            {
                tBoxDisPowCh3.Enabled = false;
                tBoxDisEndVolCh3.Enabled = false;
                lblDisSetting3.Enabled = false;
                tBoxDisPowCh4.Enabled = false;
                tBoxDisEndVolCh4.Enabled = false;
                lblDisSetting4.Enabled = false;
            }
            else
            {
                if (ChgrInfo.Channel[2].Disbox == 1)
                {
                    tBoxDisPowCh3.Text = string.Format("{0}", ChgrInfo.Channel[2].DisPow);
                    v = ChgrInfo.Channel[2].DisEndVol / 10.0;
                    tBoxDisEndVolCh3.Text = string.Format("{0:0.0}", v);
                    lblDisSetting3.Enabled = true;
                    disboxfunc = 1;
                }

                if (ChgrInfo.Channel[3].Disbox == 1)
                {
                    tBoxDisPowCh4.Text = string.Format("{0}", ChgrInfo.Channel[3].DisPow);
                    v = ChgrInfo.Channel[3].DisEndVol / 10.0;
                    tBoxDisEndVolCh4.Text = string.Format("{0:0.0}", v);
                    lblDisSetting4.Enabled = true;
                    disboxfunc = 1;
                }
            }
            if (disboxfunc != 0)
            {
                // Example: load limits 10 and 50 with end voltage limits 100 and 150 show 10-50W
                // and 10.0-15.0V.
                lblDisPowRange.Text = ChgrInfo.DisPowMin.ToString() + "-" + ChgrInfo.DisPowMax.ToString() + "W";
                double min = ChgrInfo.DisEndVolMin / 10.0;
                double max = ChgrInfo.DisEndVolMax / 10.0;
                lblDisEndVolRange.Text = string.Format("{0:0.0}-{1:0.0}V", min, max);
            }
            else
            {
                lblDisPowRange.Text = "------W";
                lblDisEndVolRange.Text = "------V";
                // With no discharge box on any channel, the whole group is disabled, including the
                // apply-to-all check box.
                gBoxDischgSetting.Enabled = false;
            }
        }

        /// <summary>
        /// Passing true reveals the version field and label; false leaves them as they are, hidden
        /// after construction.
        /// </summary>
        public void SetOption(bool opt)
        {
            if (opt)
            {
                tBoxVer.Visible = true;
                lblVer.Visible = true;
            }
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            #region SETUP button のClick

            // The flags start cleared so each click reports only the changes found in this round;
            // the all-chargers choice is copied before validation and is kept even if validation
            // fails.
            ChargerSetting.ChgrIDSettingChanged = false;
            ChargerSetting.DischgSettingChanged = false;
            ChargerSetting.ChannelIdSettingChanged = false;
            ChargerSetting.DischgSettingAll = cBoxAllCharger.Checked;

            // Validation stops at the first throw; channels 3 and 4 are checked only when
            // MaxChannel exceeds 2.
            try
            {
                ValidateChgrSetting(tBoxChgrId.Text);
                // チャンネル1の入力チェック
                ValidateChannelSetting(0, tBoxDisPowCh1.Text, tBoxDisEndVolCh1.Text, tBoxChIdCh1.Text);
                // チャンネル2の入力チェック
                ValidateChannelSetting(1, tBoxDisPowCh2.Text, tBoxDisEndVolCh2.Text, tBoxChIdCh2.Text);
                if (ChgrInfo.MaxChannel > 2)
                {
                    // チャンネル3の入力チェック
                    ValidateChannelSetting(2, tBoxDisPowCh3.Text, tBoxDisEndVolCh3.Text, tBoxChIdCh3.Text);
                    // チャンネル4の入力チェック
                    ValidateChannelSetting(3, tBoxDisPowCh4.Text, tBoxDisEndVolCh4.Text, tBoxChIdCh4.Text);
                }
            }
            catch (Exception err)
            {
                // On failure the flags are cleared so no change is reported, though values already
                // stored in ChargerSetting remain; the dialog stays open for correction.
                ChargerSetting.ChgrIDSettingChanged = false;
                ChargerSetting.DischgSettingChanged = false;
                ChargerSetting.ChannelIdSettingChanged = false;
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // On success the form closes with the flags and values set in ChargerSetting for the
            // caller to read.
            Close();
            #endregion
        }

        /// <summary>
        /// Shared by every editable text box; ignores senders that are not a TextBox and acts only
        /// on the right button.
        /// </summary>
        private void tBox_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox t = sender as TextBox;

            if (t == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                // contextMenu(コピー・貼り付け) の 表示キャンセル
                t.Capture = false;
            }
        }

        /// <summary>
        /// Checks each change to the charger ID for two-byte characters the same way
        /// ValidateChgrSetting does; length and character range are checked only on Setup.
        /// </summary>
        private void tBoxChgrId_TextChanged(object sender, EventArgs e)
        {
            #region ChgrId の TextChanged

            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(tBoxChgrId.Text);
            byte[] IdArray;
            IdArray = Encoding.ASCII.GetBytes(tBoxChgrId.Text);
            if (byteCount != IdArray.Length)
            {
                // 入力エラー
                MessageBox.Show(Resources.ErrChgrIDSettingError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Undo puts back the previous text, which raises TextChanged again with that text;
                // without undo history the box is emptied.
                if (tBoxChgrId.CanUndo)
                {
                    tBoxChgrId.Undo();
                }
                else
                {
                    tBoxChgrId.Text = string.Empty;
                }
            }
            #endregion
        }

        /// <summary>
        /// Same immediate two-byte check for any discharge load box, using the sender so one
        /// handler serves all four channels; number format and range are checked only on Setup.
        /// </summary>
        private void tBoxDisPow_TextChanged(object sender, EventArgs e)
        {
            #region DisPow の TextChanged

            TextBox t = sender as TextBox;

            if (t == null)
            {
                return;
            }

            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(t.Text);
            byte[] ValArray;
            ValArray = Encoding.ASCII.GetBytes(t.Text);
            if (byteCount != ValArray.Length)
            {
                // 入力エラー
                MessageBox.Show(Resources.ErrDisLoadValueError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (t.CanUndo)
                {
                    t.Undo();
                }
                else
                {
                    t.Text = string.Empty;
                }
            }
            #endregion
        }

        /// <summary>
        /// Same check for the end voltage boxes, shown with the end voltage message.
        /// </summary>
        private void tBoxDisEndVol_TextChanged(object sender, EventArgs e)
        {
            #region DisEndVol の TextChanged

            TextBox t = sender as TextBox;

            if (t == null)
            {
                return;
            }

            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(t.Text);
            byte[] ValArray;
            ValArray = Encoding.ASCII.GetBytes(t.Text);
            if (byteCount != ValArray.Length)
            {
                // 入力エラー
                MessageBox.Show(Resources.ErrDisTermVolValueError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (t.CanUndo)
                {
                    t.Undo();
                }
                else
                {
                    t.Text = string.Empty;
                }
            }
            #endregion
        }

        /// <summary>
        /// Same check for the channel ID boxes, shown with the channel ID message.
        /// </summary>
        private void tBoxChId_TextChanged(object sender, EventArgs e)
        {
            #region ChId の TextChanged

            TextBox t = sender as TextBox;

            if (t == null)
            {
                return;
            }

            int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(t.Text);
            byte[] ValArray;
            ValArray = Encoding.ASCII.GetBytes(t.Text);
            if (byteCount != ValArray.Length)
            {
                // 入力エラー
                MessageBox.Show(Resources.ErrChannelIDSettingError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (t.CanUndo)
                {
                    t.Undo();
                }
                else
                {
                    t.Text = string.Empty;
                }
            }
            #endregion
        }

        /// <summary>
        /// Closes without validating and without touching ChargerSetting, so its flags keep
        /// whatever construction or the last Setup attempt left.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            #region CLOSE button のClick

            Close();
            #endregion
        }
    }
}
