/*
 * Shows one panel per charger, each with its channel sub-panels, and sends panel button clicks to
 * the main form. Panels come from a fixed pool built by InitializeView, and the main form must be
 * set through MainForm before that call because the pool setup uses its tooltip.
 * Update(AdapterCache) gives the adapters to pool panels by index, rebuilds the hostname-to-panel
 * dictionary and writes a key string into each button's Tag. Click handlers read that Tag back to
 * find the hostname and channel, look up the adapter in fmain.Adapter and call the main form; the
 * longer ones disable the controls and re-enable them in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;
using BMS.BmsMessage;
using BMS.BmsView;
using BMS.BmsMessage.PeriodicMessage;
using BMS.Properties;

namespace BMS
{
    public partial class ChgrStatusView : UserControl
    {
        /// <summary>
        /// Assigned through the MainForm setter; every handler and InitializeChgrPanel use it, so
        /// it must be set before InitializeView runs.
        /// </summary>
        private frmMain fmain;										//前側画面インスタンス（イベントハンドラのパラメータsenderから求めるのも精神衛生上よくないのでフィールドで定義する）

        private ContextMenuStrip contextMenu;
        /// <summary>
        /// Pool of panels created once with BmsConfig.ViewMax entries; it is reused on every
        /// refresh and null until InitializeView has run.
        /// </summary>
        private List<ChgrPanel> chgrPanels;
        /// <summary>
        /// Maps a hostname to the pool panel now showing it; it is rebuilt on each
        /// Update(AdapterCache) and used when a single adapter is redrawn, so hostnames that are
        /// not shown are skipped.
        /// </summary>
        private Dictionary<string, ChgrPanel> dicChgrPanels;

        #region 右クリックメニュー
        /// <summary>
        /// Builds the menu that fbtnMenu_Click opens, with one item for the auto-update settings
        /// and one for the network device list.
        /// </summary>
        private void InitializeContextMenu()
        {
            contextMenu = new ContextMenuStrip();

            //メニュー[自動更新設定]
            ToolStripMenuItem tsmi = new ToolStripMenuItem();
            tsmi.Name = "UpdateSettings";
            tsmi.Text = Resources.UpdateSettings;
            tsmi.Tag = null;
            tsmi.Click += new System.EventHandler(this.menuUpdateSetting_Click);
            this.contextMenu.Items.Add(tsmi);

            //メニュー[ネットワーク機器リスト]
            tsmi = new ToolStripMenuItem();
            tsmi.Name = "NetworkDevices";
            tsmi.Text = Resources.NetworkDevices;
            tsmi.Tag = null;
            tsmi.Click += new System.EventHandler(this.menuNetworkDevices_Click);
            this.contextMenu.Items.Add(tsmi);
        }
        #endregion

        #region 表示パネルのイベントハンドラ設定
        /// <summary>
        /// Creates max hidden panels and wires every button to one shared set of handlers; a
        /// handler tells panels apart only through the sender's Tag, which Update fills in later.
        /// Layout is suspended so adding all panels causes a single layout pass.
        /// </summary>
        private void InitializeChgrPanel(int max)
        {
            flpnlChargerView.SuspendLayout();

            chgrPanels = new List<ChgrPanel>();
            for (int chgr = 0; chgr < max; chgr++)
            {
                ChgrPanel chgrpnl = new ChgrPanel();

                chgrpnl.fbtnChgr.Click += new System.EventHandler(this.fbtnChgr_Click);

                //連番は無視して独自ロジックでチャンネル数分回すこと
                foreach (ChannelPanel cp in chgrpnl.Channel)
                {
                    cp.fbtnBatteryModel.Click += new System.EventHandler(this.fbtnBatteryModel_Click);
                    cp.fbtnAlarm.Click += new System.EventHandler(this.fbtnAlarm_Click);
                    cp.fbtnBms.Click += new System.EventHandler(this.fbtnBms_Click);
                    cp.fbtnGraph.Click += new System.EventHandler(this.fbtnGraph_Click);

                    fmain.Tooltip.SetToolTip(cp.fbtnBatteryModel, Resources.Battery);
                    fmain.Tooltip.SetToolTip(cp.fbtnRcap, Resources.RemainCapacity);
                    fmain.Tooltip.SetToolTip(cp.fbtnTime, Resources.TimeToFull);
                }

                // Stays hidden until Update(AdapterCache) assigns an adapter to this slot.
                chgrpnl.Visible = false;
                chgrPanels.Add(chgrpnl);
                flpnlChargerView.Controls.Add(chgrpnl);
            }

            flpnlChargerView.ResumeLayout();
        }
        #endregion

        #region フィールド操作
        /// <summary>
        /// The Tag must already hold the key string written by Update; the hostname part is taken
        /// from it.
        /// </summary>
        private string btn2hostname(Button btn)
        {
            return AdapterInfo.keyString2hostName(btn.Tag.ToString());
        }
        /// <summary>
        /// Same key string as btn2hostname; the channel part is taken from it.
        /// </summary>
        private int btn2channel(Button btn)
        {
            return AdapterInfo.keyString2Channel(btn.Tag.ToString());
        }
        #endregion

        #region 画面設定
        /// <summary>
        /// 画面表示の更新
        /// </summary>
        private void Update(ChannelPanel cp, AdapterInfo ai, int ch)
        {
            // ch is the index of the channel panel, so ai.Channel needs at least as many entries
            // as the charger panel has channel panels.
            ChannelInfo chinfo = ai.Channel[ch];

            // ステータスのIDと文字列
            _VmcStat stat = chinfo.VmcStatus();

            // ボタンにIPとチャンネル情報
            string key = ai.keyString(ch);
            // All four buttons share one key, so each handler can recover both the hostname and
            // the channel.
            cp.fbtnBatteryModel.Tag = key;
            cp.fbtnAlarm.Tag = key;
            cp.fbtnBms.Tag = key;
            cp.fbtnGraph.Tag = key;

            // 充電器・チャンネル情報
            cp.gboxBase.Text = chinfo.ChannelId;
            cp.fbtnStat.Text = chinfo.StatusStr();

            // Picks the colour set from the status; ChargeLast reuses the charge colours, and any
            // status other than the five tested here gets the wait colours.
            if (stat == _VmcStat.None)
            {
                cp.SetAttrEmpty();
            }
            else if (stat == _VmcStat.Charge)
            {
                cp.SetAttrCharge();
            }
            else if (stat == _VmcStat.Discharge)
            {
                cp.SetAttrDischarge();
            }
            else if (stat == _VmcStat.ChargeLast)
            {
                cp.SetAttrCharge();
            }
            else if (stat == _VmcStat.Complite)
            {
                cp.SetAttrComplete();
            }
            else
            {
                cp.SetAttrWait();
            }

            // ---------------
            // 表示更新
            // ---------------
            if (stat == _VmcStat.None)
            {
                // With no status, all three value buttons are blanked.
                cp.fbtnBatteryModel.Text = "";
                cp.fbtnRcap.Text = "";
                cp.fbtnTime.Text = "";
            }
            else
            {
                // For a digital battery the model and the capacity are shown, for example Rcap
                // 1200 gives "1200Wh"; for other batteries both show "----".
                if (chinfo.BatteryIsDigital() == true)
                {
                    // デジタルバッテリの場合
                    cp.SetAttrValnorixBattery();
                    cp.fbtnBatteryModel.Text = chinfo.Battery.BatteryModelStr(BmsConfig.BatteryConfigs, "E-");
                    cp.fbtnRcap.Text = string.Format("{0}Wh", chinfo.Battery.Rcap);
                }
                else
                {
                    // デジタルバッテリ以外の場合
                    cp.SetAttrUnknownBattery();
                    cp.fbtnBatteryModel.Text = "----";
                    cp.fbtnRcap.Text = "----";
                }
                // The time stays "----" unless one of the charge branches below overwrites it.
                cp.fbtnTime.Text = "----";

                // When uIndex is 0 or more, only Charge shows a time and TimeLeft is not
                // range-checked; otherwise Charge and ChargeLast show it, but only below 65535.
                if (ai.uIndex >= 0)
                {
                    // 充電モードの場合
                    if (stat == _VmcStat.Charge)
                    {
                        // TimeLeft is split into hours and minutes, for example 135 gives 2 and
                        // 15, shown as "02:15".
                        int hour = chinfo.TimeLeft / 60;    //時
                        int min = chinfo.TimeLeft % 60;     //分

                        cp.fbtnTime.Text = string.Format("{0:00}:{1:00}", hour, min);
                    }
                }
                else
                {
                    // 充電モードの場合
                    if ((stat == _VmcStat.Charge) || (stat == _VmcStat.ChargeLast))
                    {
                        // A TimeLeft of 65535 or more leaves the text as "----".
                        if (chinfo.TimeLeft < 65535)
                        {
                            int hour = chinfo.TimeLeft / 60;    //時
                            int min = chinfo.TimeLeft % 60;     //分

                            cp.fbtnTime.Text = string.Format("{0:00}:{1:00}", hour, min);
                        }
                    }
                }
            }

            // ボタンアラーム
            cp.fbtnAlarm.Enabled = false;
            // The alarm button is enabled only for a digital battery whose vcells is present and
            // whose ConditionError() returns 0 or more.
            if (chinfo.BatteryIsDigital() == true)
            {
                if (chinfo.Battery.vcells != null)
                {
                    if (chinfo.Battery.vcells.ConditionError() >= 0)
                    {
                        cp.fbtnAlarm.Enabled = true;
                    }
                }
            }
            //ボタンBMS
            cp.fbtnBms.Enabled = false;
            // The BMS button needs Disbox 1 and a status other than None.
            if (chinfo.Disbox == 1)
            {
                if (stat != _VmcStat.None)
                {
                    cp.fbtnBms.Enabled = true;
                }
            }
            // This check must come after the enable above, because it turns the button off again
            // when uIndex is negative and IsBmsRec is true.
            if (ai.uIndex < 0)
            {
                // 本体充電中の場合BMSはボタン隠す 従来どおり
                if (chinfo.IsBmsRec == true)
                {
                    cp.fbtnBms.Enabled = false;
                }
            }
            //ボタングラフ
            cp.fbtnGraph.Enabled = false;
            // The graph button needs Disbox 1 and an existing graph.
            if (chinfo.Disbox == 1)
            {
                if (chinfo.IsGraphExist() == true)
                {
                    cp.fbtnGraph.Enabled = true;
                }
            }
        }
        /// <summary>
        /// With no panel given, the panel is found by hostname; an adapter that is not shown
        /// returns without any change.
        /// </summary>
        private void Update(AdapterInfo ai, ChgrPanel chgr = null)
        {
            if (chgr == null)
            {
                if (dicChgrPanels.ContainsKey(ai.hostName) == false)
                {
                    return;
                }

                chgr = dicChgrPanels[ai.hostName];
            }

            chgr.fbtnChgr.Text = ai.ViewID;
            // The charger button gets the adapter key without a channel, which is what
            // fbtnChgr_Click decodes.
            chgr.fbtnChgr.Tag = ai.keyString();         // ボタンにキー情報

            // Loops over the panel's own channel panels, not over ai.MaxChannel.
            for (int ch = 0; ch < chgr.Channel.Count; ch++)
            {
                Update(chgr.Channel[ch], ai, ch);
            }

            // 2ch以下は充電器の表示幅を変更する
            if (ai.MaxChannel <= 2)
            {
                // 1-2ch用のサイズ
                if (chgr.Width > 432)
                {
                    // サイズが変わった場合だけ設定する
                    chgr.Width = 432;
                    // Only reached when the width shrinks from above 432, for example a panel that
                    // last held four channels and now holds two; a panel already at 432 keeps its
                    // settings.
                    chgr.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
                    chgr.fbtnChgr.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
            }
            else
            {
                // 3ch以上のサイズ
                if (chgr.Width < 854)
                {
                    // サイズが変わった場合だけ設定する
                    chgr.Width = 854;
                    // Only reached when the width grows from below 854, for example a two-channel
                    // panel reused for a three-channel charger.
                    chgr.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
                    chgr.fbtnChgr.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
            }
        }
        #endregion

        #region 構築・破棄処理
        /// <summary>
        /// Only the designer controls and the dictionary are built here; chgrPanels stays null, so
        /// Update(AdapterCache) must wait until InitializeView.
        /// </summary>
        public ChgrStatusView()
        {
            InitializeComponent();

            dicChgrPanels = new Dictionary<string, ChgrPanel>();
        }
        /// <summary>
        /// Building the pool uses fmain, so MainForm has to be set first. Setting Checked fires
        /// CheckedChanged if the value changes, which writes the config back and calls
        /// fmain.UpdateTimerSetup.
        /// </summary>
        public void InitializeView()
        {
            this.InitializeChgrPanel(BmsConfig.ViewMax);
            this.InitializeContextMenu();

            // 設定による初期化
            this.cboxAutoUpdate.Checked = (BmsConfig.AutoUpdate.Ena == 1) ? true : false;
        }
        /// <summary>
        /// Saves the checkbox state into the auto-update setting.
        /// </summary>
        public void ClosingView()
        {
            // 画面の自動更新
            BmsConfig.AutoUpdate.Ena = (this.cboxAutoUpdate.Checked != false) ? 1 : 0;
        }

        /// <summary>
        /// Write-only; the form is never read back through this property.
        /// </summary>
        public frmMain MainForm { set { fmain = value; } }
        #endregion

        #region プロパティ
        /// <summary>
        /// Write-only; it only sets the label text.
        /// </summary>
        public string StatusString { set { lblStatus.Text = value; } }
        #endregion

        #region publicメソッド
        /// <summary>
        /// Adapter i goes to panel i, and adapters beyond the pool size are not shown. For example,
        /// with ViewMax 8 and 3 adapters, panels 0 to 2 become visible and 3 to 7 are hidden. The
        /// dictionary is cleared first so hostnames from the previous call disappear; if a hostname
        /// appears twice, the later index wins.
        /// </summary>
        public void Update(AdapterCache ac)
        {
            // 画面の更新
            dicChgrPanels.Clear();
            flpnlChargerView.SuspendLayout();
            for (int chgr = 0; chgr < chgrPanels.Count; chgr++)
            {
                if (ac.Count > chgr)
                {
                    Update(ac[chgr], chgrPanels[chgr]);
                    chgrPanels[chgr].Visible = true;
                    dicChgrPanels[ac[chgr].hostName] = chgrPanels[chgr];
                }
                else
                {
                    chgrPanels[chgr].Visible = false;
                }
            }
            flpnlChargerView.ResumeLayout();
        }
        #endregion

        #region 共通コントロールイベント
        /// <summary>
        /// 右クリックメニュー表示（共通）
        /// </summary>
        private void fbtnMenu_Click(object sender, EventArgs e)
        {
            // Opens the menu at the mouse position, dropping down to the lower left.
            this.contextMenu.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
        }

        /// <summary>
        /// 自動更新設定（共通）
        /// </summary>
        private void menuUpdateSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A false result means the settings dialog was not confirmed, so the checkbox is
                // left unchanged.
                if (fmain.AutoUpateSettings() == false)
                {
                    return;
                }

                // Changing Checked here runs cboxAutoUpdate_CheckedChanged, which writes the
                // config again and resets the timer.
                if (BmsConfig.AutoUpdate.Ena != 0)
                {
                    cboxAutoUpdate.Checked = true;
                }
                else
                {
                    cboxAutoUpdate.Checked = false;
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }

        /// <summary>
        /// ネットワーク機器リスト（共通）
        /// </summary>
        private async void menuNetworkDevices_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing else happens unless the device list returns true.
                if (fmain.OpenDeviceList() == false)
                {
                    return;
                }

                // If an update is running, a thread-pool task polls every 100 ms until it ends, so
                // the UI thread stays responsive while it waits.
                if (fmain.UpdateRunning == true)
                {
                    // 100ms毎に終了判定チェック
                    await Task.Run(() =>
                    {
                        while (fmain.UpdateRunning) { 
                            Thread.Sleep(100);
                        } 
                    });
                }
                // Runs fbtnUpdateData_Click, which starts a manual update that picks up the device
                // list changes.
                fbtnUpdateData.PerformClick();
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }
        #endregion //共通コントロールイベント

        #region 各パネルコントロールイベント
        /// <summary>
        /// 子画面・基本設定（各パネル通知イベント）
        /// </summary>
        private async void fbtnChgr_Click(object sender, System.EventArgs e)
        {
            try
            {
                // 充電器を取得
                string hostname = this.btn2hostname((Button)sender);
                // The hostname is decoded from the charger button's Tag, which Update set to the
                // adapter key.
                AdapterInfo ai = fmain.Adapter[hostname];

                // 充電器設定画面を開く
                ChgrSettingInfo si = fmain.OpenChargerSetting(ai);
                // A null result from the settings dialog means it was cancelled; the finally block
                // still runs, but it only re-enables controls that were never disabled.
                if (si == null)
                {
                    // キャンセル
                    return;
                }

                // コントロールを無効化する
                flpnlChargerView.Enabled = false;
                fbtnMenu.Enabled = false;
                fbtnUpdateData.Enabled = false;

                // 充電器に対して設定情報を送信して、登録するデータを取得する
                int rtn = await fmain.ChargerSettings(ai, si);
                // A result of 0 skips the redraw; any other value redraws every panel from
                // fmain.Adapter.
                if (rtn == 0)
                {
                    return;
                }
                this.Update(fmain.Adapter);
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
            finally
            {
                // コントロールを有効化する
                flpnlChargerView.Enabled = true;
                fbtnMenu.Enabled = true;
                fbtnUpdateData.Enabled = true;
            }
        }


        /// <summary>
        /// 子画面・電池デジタルライブラリ（各パネル通知イベント）
        /// </summary>
        private async void fbtnBatteryModel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // チャンネル別データを取得
                string hostname = this.btn2hostname((Button)sender);
                int ch = this.btn2channel((Button)sender);
                AdapterInfo ai = fmain.Adapter[hostname];

                // The battery details are fetched and awaited before the view opens, so the view
                // shows current data.
                await fmain.BatteryDetailUpdate(ai, ch);
                fmain.OpenBatteryDetailView(ai, ch);
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }

        /// <summary>
        /// 子画面・アラーム（各パネル通知イベント）
        /// </summary>
        private void fbtnAlarm_Click(object sender, System.EventArgs e)
        {
            // Only shows a fixed warning built from three resource lines; no device data is read.
            try
            {
                // 警告メッセージを出す
                MessageBox.Show(Resources.InfoMsgCellBalance1 + Environment.NewLine +
                    Resources.InfoMsgCellBalance2 + Environment.NewLine +
                    Resources.InfoMsgCellBalance3, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }

        /// <summary>
        /// 子画面・BMSレコード標示（各パネル通知イベント）
        /// </summary>
        private async void fbtnBms_Click(object sender, System.EventArgs e)
        {
            // Controls are disabled before the key is decoded, so a failure anywhere still reaches
            // the re-enable in finally.
            try
            {
                // コントロールを無効化する
                flpnlChargerView.Enabled = false;
                fbtnMenu.Enabled = false;
                fbtnUpdateData.Enabled = false;

                // ボタンにセットされたキー情報をもとに通信情報を取得する
                string hostname = this.btn2hostname((Button)sender);
                int ch = this.btn2channel((Button)sender);
                AdapterInfo ai = fmain.Adapter[hostname];

                // On success, only this adapter's panel is redrawn; it is found through
                // dicChgrPanels.
                if (await fmain.BmsRec(ai, ch) == true)
                {
                    this.Update(ai);
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
            finally
            {
                // コントロールを有効化する
                flpnlChargerView.Enabled = true;
                fbtnMenu.Enabled = true;
                fbtnUpdateData.Enabled = true;
            }
        }

        /// <summary>
        /// 子画面・放電グラフ（各パネル通知イベント）
        /// </summary>
        private async void fbtnGraph_Click(object sender, System.EventArgs e)
        {
            try
            {
                // ボタンにセットされたキー情報をもとに通信情報を取得する
                string hostname = this.btn2hostname((Button)sender);
                int ch = this.btn2channel((Button)sender);
                AdapterInfo ai = fmain.Adapter[hostname];

                // The battery history is fetched and awaited before the graph view opens.
                await fmain.GraphInfoUpdate(ai, ch);            //電池履歴の取得
                fmain.OpenDischargeGraphView(ai, ch);
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }
        #endregion

        /// <summary>
        /// 手動メイン画面更新
        /// </summary>
        private async void fbtnUpdateData_Click(object sender, EventArgs e)
        {
            try
            {
                // Also triggered through PerformClick by menuNetworkDevices_Click; exceptions are
                // only logged.
                await fmain.AdapterManualUpdate();
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }
        /// <summary>
        /// メイン画面自動更新
        /// </summary>
        private void cboxAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The setting is written at once, so the timer setup that follows reads the new
                // value.
                BmsConfig.AutoUpdate.Ena = (this.cboxAutoUpdate.Checked != false) ? 1 : 0;
                // タイマ時間を再設定する
                fmain.UpdateTimerSetup();
            }
            catch (Exception ex)
            {
                TraceLog.Error("ChgrStatusView", ex);
            }
        }

        /// <summary>
        /// Empty; the re-layout is done in the SizeChanged handler.
        /// </summary>
        private void ChgrStatusView_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 再表示 WMK-127対
        /// </summary>
        private void ChgrStatusView_SizeChanged(object sender, EventArgs e)
        {
            // フレームサイズ変更後パネル数が中途半端で終了した場合、
            // フレームサイズ変更が完了したタイミングで
            // 再演算して適切なパネル数表示する
            this.flpnlChargerView.ResumeLayout();
            // Once the size has settled, layout is resumed and forced so the flow panel works out
            // again how many panels fit in a row.
            this.flpnlChargerView.PerformLayout();
        }
    }
}
