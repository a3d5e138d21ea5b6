/*
 * Hosts four page views switched by tab buttons, keeps a cache of network and USB charger adapters
 * up to date, and carries out the dialogs and device writes that the views ask for. The
 * constructor loads logging, config, database and graph cache before the controls exist, Load
 * registers the views and places the window, and Shown runs the first adapter poll and then starts
 * the auto-update timer. Each later poll, from the timer or a manual request, rebuilds the Adapter
 * cache and redraws the status view while UpdateRunning is set. Device writes wait for that flag
 * to clear, stop the timer, lock the adapter's ifLock, and set the timer up again in a finally
 * block. On closing, the window size, user settings and completed USB graphs are saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BMS {
	public partial class frmMain : Form {
		/// <summary>
		/// Assembly version; the build number appears in the title only when OptionKey is set.
		/// </summary>
		Version CurrentVersion;
		/// <summary>
		/// Most device calls on these two objects are made while holding their ifLock, so
		/// background polls, writes and the closing handler do not reach the same interface at
		/// once.
		/// </summary>
		UsbAdapters UsbAdapter;
		NetAdapters NetAdapter;
		/// <summary>
		/// Maps each tab button to the view it shows; filled once in InitializePageView and walked
		/// by SelectPageView.
		/// </summary>
		Dictionary<FlatButton, UserControl> dicPageView;

		/// <summary>
		/// Replaced as a whole by AdapterCacheUpdate rather than edited, so code that holds an
		/// earlier reference keeps working on that snapshot; entries are looked up and written back
		/// by hostName.
		/// </summary>
		public AdapterCache Adapter;
		public ToolTip Tooltip;
		/// <summary>
		/// Set for the whole of AdapterUpdate; writers poll it every 100 ms before touching a
		/// device, and AdapterManualUpdate does nothing while it is set.
		/// </summary>
		public bool UpdateRunning = false;
		/// <summary>
		/// Set by OptionKeyDetect; shows the build number in the title and is passed on to the
		/// charger settings dialog.
		/// </summary>
		public bool OptionKey = false;

		/// <summary>
		/// Sets OptionKey only when the file "optionkey" in the working directory passes every
		/// check below; any failed check leaves it false.
		/// </summary>
		private void OptionKeyDetect() {
			OptionKey = false;

			if (System.IO.File.Exists("optionkey") == false)
				return;
			byte[] data;
			using (System.IO.FileStream fs = new System.IO.FileStream("optionkey", System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
				data = new byte[fs.Length];
				fs.Read(data, 0, data.Length);
			}

			// Also keeps the next index in range: data[0] is at most 255 and the file is at least
			// 256 bytes long. For example, data[0] = 5 requires data[5] to be 0x02.
			if (data.Length < 256)
				return;
			int i = data[0];
			if (data[i] != 0x02)
				return;

			// A bitwise CRC-8 run over the whole file: each byte is XORed into the register, then
			// eight shifts follow, each XORing 0xd5 after the shift when the top bit was set. The
			// register must end at zero.
			byte CRCvalue = 0;
			int nullCnt = 0;
			for (i = 0; i < data.Length; ++i) {
				if (data[i] == 0x00)
					++nullCnt;
				CRCvalue ^= data[i];
				for (int k = 0; k < 8; k++) {
					if ((CRCvalue & 0x80) != 0) {
						CRCvalue <<= 1;
						CRCvalue ^= 0xd5;
					}
					else
						CRCvalue <<= 1;
				}
			}
			// A file of only zero bytes leaves the register at zero and would pass the CRC test,
			// so it is rejected first.
			if (data.Length == nullCnt)
				return;
			if (CRCvalue != 0)
				return;

			OptionKey = true;
		}

		/// <summary>
		/// The order matters: the log level can only be taken from BmsConfig once it is
		/// initialized. This runs before InitializeComponent, in the constructor.
		/// </summary>
		void InitializeBMS(string appName) {
			TraceLog.Initialize(appName);
			TraceLog.Start("");
			BmsConfig.Initialize(appName);
			TraceLog.Levels = BmsConfig.LogLevel;
			BmsDatabase.Initialize(appName);
			GraphCache.Initialize(appName);

		}

		/// <summary>
		/// Each view gets its back-reference to the form before InitializeView runs. Dictionary.Add
		/// throws on a duplicate key, so this must run only once, from Load.
		/// </summary>
		private void InitializePageView() {
			chgrStatusView.MainForm = this;
			chgrStatusView.InitializeView();
			dicPageView.Add(fbtnChgrStat, chgrStatusView);

			batteryDetailView.MainForm = this;
			batteryDetailView.InitializeView();
			dicPageView.Add(fbtnBatteryDetail, batteryDetailView);

			dischargeGraphView.MainForm = this;
			dischargeGraphView.InitializeView();
			dicPageView.Add(fbtnDischargeGraph, dischargeGraphView);

			dataBaseView.MainForm = this;
			dataBaseView.InitializeView();
			dicPageView.Add(fbtnDatabase, dataBaseView);
		}

		/// <summary>
		/// Called from FormClosing after the window size is stored and before SaveUserSetting.
		/// </summary>
		private void ClosingPageView() {
			chgrStatusView.ClosingView();
			batteryDetailView.ClosingView();
			dischargeGraphView.ClosignView();
			dataBaseView.ClosingView();
		}

		/// <summary>
		/// Shows only the view mapped to selectBtn, docked to fill and brought to front. All other
		/// views are hidden and taken out of the tab order; if selectBtn is not in the map, every
		/// view is hidden. tabEvent is true only for a tab click.
		/// </summary>
		private void SelectPageView(FlatButton selectBtn, bool tabEvent = false) {
			foreach (var item in dicPageView) {
				var btn = item.Key;
				var pnl = item.Value;

				if (btn.Equals(selectBtn)) {
					btn.Image = Properties.Resources.btn_tabOn;
					pnl.Visible = true;
					pnl.Dock = DockStyle.Fill;
					pnl.BringToFront();
					pnl.TabStop = true;
				}
				else {
					btn.Image = Properties.Resources.btn_tabOff;
					pnl.Visible = false;
					pnl.TabStop = false;
				}
				// Every button is reset to the same base colors, and its enter and leave colors
				// are copied from them, so hovering gives one consistent look whichever tab is
				// active.
				btn.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
				btn.ForeColor = System.Drawing.SystemColors.HighlightText;
				btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 61, 169);
				btn.BackColorEnter = btn.FlatAppearance.MouseOverBackColor;
				btn.ForeColorEnter = btn.ForeColor;
				btn.BackColorLeave = btn.BackColor;
				btn.ForeColorLeave = btn.ForeColor;

			}
			// The Open*View methods leave tabEvent false because they call UpdateGraph with their
			// own data right after selecting the page.
			if (dischargeGraphView.Visible) { //タブ更新
				if (tabEvent) {
					dischargeGraphView.UpdateGraph();
				}
			}
		}

		/// <summary>
		/// Builds a new cache, capped at BmsConfig.ViewMax, from both result arrays. Each new entry
		/// gets its condition carried over from the old entry with the same hostName, which can be
		/// null for a newly seen host, as the null checks on this indexer elsewhere show. The new
		/// cache then replaces the old one.
		/// </summary>
		void AdapterCacheUpdate(AdapterInfo[] net_ai, AdapterInfo[] usb_ai) {
			var cache = new AdapterCache(BmsConfig.ViewMax, usb_ai, net_ai);
			for (int i = 0; i < cache.Count; ++i) {
				var hostName = cache[i].hostName;
				var pre_ai = Adapter[hostName];
				cache[i].ConditionUpdate(BmsConfig.CellBalance, pre_ai);
			}
			Adapter = cache;
		}

		private bool usbAdapterBmsStart(AdapterInfo ai, int ch) {
			// The channel number is shown 1-based, so ch 0 reads "CH 1". Cancel returns false
			// before any device access.
			if (MessageBox.Show(ai.Channel[ch].ChannelId + " (CH " + (ch + 1).ToString() + ")\n" + Properties.Resources.BmsRecordingStart,
				 "BMS Recording", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return false;

			// Repaints the area the message box covered before the blocking write; this runs on
			// the UI thread while BmsRec holds UsbAdapter.ifLock.
			this.Update();
			UsbAdapter.BmsRecordingStart(ai, ch);
			// Waits the configured write-to-read delay, then reads back the system info so ai
			// shows the new recording state.
			System.Threading.Thread.Sleep(BmsConfig.usbAdapter.BmsWrAfterRd);
			UsbAdapter.SysInfoUpdate(ai);

			return true;
		}

		private bool usbAdapterBmsCancel(AdapterInfo ai, int ch) {
			if (MessageBox.Show(ai.Channel[ch].ChannelId + " (CH " + (ch + 1).ToString() + ")\n" + Properties.Resources.BmsRecordingCancel,
				 "BMS Recording", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return false;

			this.Update();
			UsbAdapter.BmsRecordingCancel(ai, ch);
			System.Threading.Thread.Sleep(BmsConfig.usbAdapter.BmsWrAfterRd);
			UsbAdapter.SysInfoUpdate(ai);

			return true;
		}

		private bool netAdapterBmsStart(AdapterInfo ai, int ch) {
			if (MessageBox.Show(ai.Channel[ch].ChannelId + " (CH " + (ch + 1).ToString() + ")\n" + Properties.Resources.BmsRecordingStart,
				 "BMS Recording", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return false;

			this.Update();
			// Takes the discharge power and end voltage from the saved per-channel settings for
			// this host; unlike the USB path, nothing is read back.
			var chg = BmsConfig.AttachAdapterSetting(ai.hostName).channels[ch];
			NetAdapter.BmsRecordingStart(ai, ch, chg.DisPow, chg.EndVol);

			return true;
		}

		/// <summary>
		/// Polls both interfaces at once, each under its own lock, then rebuilds the cache and
		/// redraws the status view. When called from the UI thread, the awaits resume there, so the
		/// cache swap and the view update stay on that thread.
		/// </summary>
		private async Task AdapterUpdate(Action onViewupdate = null) {
			UpdateRunning = true;
			try {
				// With an empty cache, the first USB read passes false so the first screen fills
				// sooner. A second USB pass, reading all, follows below.
				bool usbReadAll = true;
				if(Adapter.Count == 0)
					usbReadAll = false;

				// ネットワーク検索とUSB検索を同時実行
				var ntask = Task.Run(() => {
					// A failing side is logged and counts as no adapters, so the other side's
					// adapters still appear.
					lock(NetAdapter.ifLock) {
						try {
							return NetAdapter.SysInfoUpdate(false);
						}
						catch(Exception ex) {
							TraceLog.Error("frmMain", ex);
							return new List<AdapterInfo>().ToArray();
						}
					}
				});
				var utask = Task.Run(() => {
					lock(UsbAdapter.ifLock) {
						try {
							return UsbAdapter.SysInfoUpdate(usbReadAll);
						}
						catch(Exception ex) {
							TraceLog.Error("frmMain", ex);
							return new List<AdapterInfo>().ToArray();
						}
					}
				});

				// Both tasks are started before either is awaited, so the network and USB scans
				// overlap.
				var nai = await ntask;
				var uai = await utask;


				AdapterCacheUpdate(nai, uai);
				chgrStatusView.Update(Adapter);
				// Runs after the first pass only; Shown uses it to enable the status view while
				// the full USB read is still running.
				onViewupdate?.Invoke();

				// Only on the first fill, and only if some USB adapter answered, USB is read again
				// in full and the cache rebuilt.
				if(usbReadAll == false) {
					if(uai.Length != 0) {
						utask = Task.Run(() => {
							lock(UsbAdapter.ifLock) {
								try {
									return UsbAdapter.SysInfoUpdate(true);
								}
								catch(Exception ex) {
									TraceLog.Error("frmMain", ex);
									return new List<AdapterInfo>().ToArray();
								}
							}
						});
						uai = await utask;
						AdapterCacheUpdate(nai, uai);
					}
				}
			}
			finally {
				// Cleared even when an exception escapes; otherwise writers waiting on this flag
				// would loop forever.
				UpdateRunning = false;
			}
		}

		public frmMain() {
			var name = Assembly.GetExecutingAssembly().GetName();
			CurrentVersion = name.Version;
			string appName = name.Name;
			InitializeBMS(appName);

			// InitializeBMS has already run, so config values such as BmsConfig.ViewMax are loaded
			// before the cache below is created.
			InitializeComponent();

			OptionKeyDetect();
			Tooltip = new ToolTip();
			// Starts empty, so the first AdapterUpdate takes the quick USB path followed by a full
			// re-read.
			Adapter = new AdapterCache(BmsConfig.ViewMax);
			UsbAdapter = new UsbAdapters();
			NetAdapter = new NetAdapters();
			dicPageView = new Dictionary<FlatButton, UserControl>();
			if (OptionKey) {
				Text = String.Format("{0} v{1}.{2}.{3}", appName, CurrentVersion.Major, CurrentVersion.Minor, CurrentVersion.Build);
			}
			else {
				Text = String.Format("{0} v{1}.{2}", appName, CurrentVersion.Major, CurrentVersion.Minor);
			}
		}

		/// <summary>
		/// Intval is in minutes: 5 gives 300000 ms. When Ena is zero the timer stops and the status
		/// shows manual mode.
		/// </summary>
		public void UpdateTimerSetup() {
			if (BmsConfig.AutoUpdate.Ena != 0) {
				UpdateTimer.Interval = BmsConfig.AutoUpdate.Intval * 60 * 1000;
				UpdateTimer.Start();
				chgrStatusView.StatusString = Properties.Resources.StatusAuto;
			}
			else {
				UpdateTimer.Stop();
				chgrStatusView.StatusString = Properties.Resources.StatusManual;
			}
		}

		public void UpdateTimerStop() {
			if (UpdateTimer.Enabled)
				UpdateTimer.Stop();
		}

		/// <summary>
		/// Stop followed by Start makes the next tick a full interval from now.
		/// </summary>
		public void UpdateTimerReset() {
			UpdateTimer.Stop();
			UpdateTimer.Start();
		}

		/// <summary>
		/// Saves the settings and re-applies the timer only when the dialog reports a change; the
		/// return value tells the caller whether that happened.
		/// </summary>
		public bool AutoUpateSettings() {
			frmAutoUpdateSettings f = null;
			try {
				f = new frmAutoUpdateSettings(BmsConfig.AutoUpdate);
				f.ShowDialog();
				if (!f.SettingChenged)
					return false;
				BmsConfig.SaveUserSetting();
				UpdateTimerSetup();
				return true;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		public void BmsDatabaseUpdateForDetailView(string model, string serial) {
			batteryDetailView.DataBaseUpdate(model, serial);
		}

		public void BmsDatabaseUpdateForDbview(string model, string serial) {
			dataBaseView.DataBaseUpdate(model, serial);
		}

		public void BmsDatabaseUpdateForAll(string model, string serial) {
			batteryDetailView.DataBaseUpdate(model, serial);
			dataBaseView.DataBaseUpdate(model, serial);
		}

		/// <summary>
		/// Like the other dialog openers here: shows the dialog modally, returns its result, and
		/// disposes it in finally even if showing fails.
		/// </summary>
		public bool OpenNewBattery() {
			frmRecordBattery f = null;
			try {
				f = new frmRecordBattery();
				f.ShowDialog();
				if (f.IsOK)
					return true;
				else
					return false;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		/// <summary>
		/// model and serial are overwritten only on OK, so the caller keeps its values after a
		/// cancel.
		/// </summary>
		public bool OpenSelectBattery(ref string model, ref string serial) {
			frmRecordBattery f = null;
			try {
				f = new frmRecordBattery(model, serial);
				f.ShowDialog();
				if (f.IsOK) {
					model = f.Model;
					serial = f.Serial;
					return true;
				}
				else
					return false;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		public bool OpenEditBattery(string model, string serial, string userid) {
			frmRecordBattery f = null;
			try {
				f = new frmRecordBattery(model, serial, userid);
				f.ShowDialog();
				if (f.IsOK)
					return true;
				else
					return false;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		public bool OpenRecordBatteryDetail(ref string model, ref string serial,
				string userid, AdapterInfo ai, int ch, GraphInfo gi) {
			frmRecordBattery f = null;
			try {
				f = new frmRecordBattery(model, serial, userid, ai, ch, gi);
				f.ShowDialog();
				if (f.IsOK) {
					model = f.Model;
					serial = f.Serial;
					return true;
				}
				else
					return false;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		/// <summary>
		/// Returns null when nothing changed, which lets a caller tell that apart from a user ID
		/// set to an empty string.
		/// </summary>
		public string OpenBatteryUserIdSetting(string model, string serial, string userId) {
			frmBatteryUserIdSetting f = null;
			try {
				f = new frmBatteryUserIdSetting(model, serial, userId);
				f.ShowDialog();
				if (!f.SettingChenged)
					return null;
				return f.UserID;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		/// <summary>
		/// Stops the timer and waits for a running poll before the write. The wait polls on a pool
		/// thread, so the UI keeps pumping, and the write, read-back delay and battery re-read then
		/// run under the USB lock. Any exception returns false; the cursor and timer are restored
		/// in finally.
		/// </summary>
		public async Task<bool> BatteryUserIdSetting(AdapterInfo ai, int ch, string userid) {
			try {
				chgrStatusView.StatusString = Properties.Resources.StatusUpdating;
				Cursor = Cursors.WaitCursor;
				UpdateTimerStop();

				this.Update();
				if(UpdateRunning)
					await Task.Run(() => {
						while(UpdateRunning)
							Task.Delay(100).Wait();
						return;
					});
				lock(UsbAdapter.ifLock) {
					UsbAdapter.IsCurrentBattery(ai, ch);
					UsbAdapter.UserIdSetting(ai, ch, userid);
					System.Threading.Thread.Sleep(BmsConfig.usbAdapter.BatteryWrAfterRd);
					UsbAdapter.BatteryInfoUpdate(ai, ch);
				}
				return true;
			}
			catch {
				return false;
			}
			finally {
				Cursor = Cursors.Default;
				UpdateTimerSetup();
			}
		}

		/// <summary>
		/// Returns null unless at least one of the three settings changed.
		/// </summary>
		public ChgrSettingInfo OpenChargerSetting(AdapterInfo ai) {
			frmChgrSettings f = null;
			try {
				f = new frmChgrSettings(ai);
				f.SetOption(OptionKey);
				f.ShowDialog();
				var csi = f.ChargerSetting;
				if (!csi.ChgrIDSettingChanged && !csi.DischgSettingChanged && !csi.ChannelIdSettingChanged)
					return null;
				return csi;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		void usbAdapterIdSetting(AdapterInfo ai, ChgrSettingInfo ci) {
			// A USB adapter's ID is kept in the config, keyed by model and serial, not written to
			// the device; only the displayed ID on ai changes. Network IDs go through
			// NetAdapter.AdapterIdSetting instead.
			var adapter = BmsConfig.AttachAdapterSetting(ai.ModelName, ai.SerialStr());
			adapter.Id = ci.ChgrId;
			BmsConfig.SaveAdapterSetting(adapter);
			ai.SetViewID(adapter.Id, ai.ModelName, ai.SerialStr());
		}
		void usbAdapterChannelSetting(AdapterInfo ai, ChgrSettingInfo ci) {
			if(ci.ChannelIdSettingChanged)
				UsbAdapter.VmChannelIdSetting(ai, ci.ChannelId);
			if(ci.DischgSettingChanged)
				UsbAdapter.VmDischgSetting(ai, ai.MaxChannel, ci.DisPow, ci.DisEndVol);
		}
		void usbAdapterDiscahargeSettingAll(AdapterCache ac, ChgrSettingInfo ci) {
			for(int j = 0; j < ac.Count; j++) {
				var a = ac[j];
				// Only USB entries (uIndex >= 0) whose first channel has a nonzero Disbox are
				// written; each one is read back after the ChgrWrAfterRd delay.
				if((a.uIndex >= 0)&&(a.Channel[0].Disbox!=0)) {
					UsbAdapter.VmDischgSetting(a, a.MaxChannel, ci.DisPow, ci.DisEndVol);
					System.Threading.Thread.Sleep(BmsConfig.usbAdapter.ChgrWrAfterRd);
					UsbAdapter.SysInfoUpdate(a);
				}
			}
		}


		/// <summary>
		/// Charger設定
		/// </summary>
		/// <returns>1:ai更新 / 2:他のadapter更新</returns>
		public async Task<int> ChargerSettings(AdapterInfo ai, ChgrSettingInfo csi) {
			// Writes are collected as tasks and awaited together. The network channel settings run
			// directly on the UI thread.
			var tasks = new List<Task>();
			bool isUpdateAll = false;

			try {
				chgrStatusView.StatusString = Properties.Resources.StatusUpdating;
				Cursor = Cursors.WaitCursor;
				UpdateTimerStop();

				this.Update();

				if(UpdateRunning)
					await Task.Run(() => {
						while(UpdateRunning)
							Task.Delay(100).Wait();
						return;
					});

				// uIndex >= 0 marks a USB adapter and a negative value a network one, here and in
				// the methods below.
				if(ai.uIndex >= 0) {
					if(csi.ChgrIDSettingChanged) {
						usbAdapterIdSetting(ai, csi);
					}
					// With DischgSettingAll set, discharge values are left to the all-adapters
					// branch below, so no adapter is written twice.
					if(csi.ChannelIdSettingChanged || ((csi.DischgSettingChanged) && (!csi.DischgSettingAll))) {
						tasks.Add(Task.Run(() => {
							lock(UsbAdapter.ifLock) {
								usbAdapterChannelSetting(ai, csi);
								System.Threading.Thread.Sleep(BmsConfig.usbAdapter.ChgrWrAfterRd);
								UsbAdapter.SysInfoUpdate(ai);
							}
							return;
						}));
					}
				}
				else {
					if(csi.ChgrIDSettingChanged) {
						tasks.Add(Task.Run(() => {
							lock(NetAdapter.ifLock) {
								NetAdapter.AdapterIdSetting(ai, csi.ChgrId);
							}
							return;
						}));
					}
					if(csi.ChannelIdSettingChanged || ((csi.DischgSettingChanged) && (!csi.DischgSettingAll)))
						NetAdapter.ChannelSetting(ai, csi.ChannelId, csi.DisPow, csi.DisEndVol);
				}
				if(csi.DischgSettingChanged && csi.DischgSettingAll) {
					// Captures the cache instance now, so the background task and the loop below
					// walk the same set of adapters.
					var adapter = Adapter;
					tasks.Add(Task.Run(() => {
						lock(UsbAdapter.ifLock) {
							usbAdapterDiscahargeSettingAll(adapter, csi);
						}
						return;
					}));
					for(int i = 0; i < adapter.Count; i++){
						if(adapter[i].uIndex < 0)
							NetAdapter.ChannelSetting(adapter[i], Array.ConvertAll(adapter[i].Channel, c => c.ChannelId), csi.DisPow, csi.DisEndVol);
					}
					isUpdateAll = true;
				}
				if(tasks.Count > 0)
					await Task.WhenAll(tasks.ToArray());

				if(!isUpdateAll) {
					// Only a single-adapter change writes ai back into the cache and re-sorts it;
					// after an all-adapters change, the return of 2 tells the caller that others
					// changed too.
					Adapter[ai.hostName] = ai;
					Adapter.Sort();
					return 1;
				}
				else
					return 2;
			}
			finally {
				Cursor = Cursors.Default;
				UpdateTimerSetup();
			}
		}

		/// <summary>
		/// For USB it toggles: it cancels when recording is running on the channel and starts it
		/// otherwise; network adapters only start. The confirmation dialog is shown while the lock
		/// is held, and the cache is updated only when the user confirmed.
		/// </summary>
		public async Task<bool> BmsRec(AdapterInfo ai, int ch) {
			bool retval = false;
			try {
				Cursor = Cursors.WaitCursor;

				if(UpdateRunning)
					await Task.Run(() => {
						while(UpdateRunning)
							Task.Delay(100).Wait();
						return;
					});

				if(ai.uIndex >= 0) {
					lock(UsbAdapter.ifLock) {
						if(UsbAdapter.IsBmsRecordingNow(ai, ch))
							retval = usbAdapterBmsCancel(ai, ch);
						else
							retval = usbAdapterBmsStart(ai, ch);
					}
				}
				else {
					lock(NetAdapter.ifLock) {
						retval = netAdapterBmsStart(ai, ch);
					}
				}
				if(retval) {
					Adapter[ai.hostName] = ai;
					Adapter.Sort();
				}
				return retval;
			}
			finally {
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Manual更新
		/// </summary>
		public async Task AdapterManualUpdate() {
			// A manual request made while any poll runs is dropped, not queued.
			if (UpdateRunning)
				return;
			try {
				// Stopped so that no timer update starts while this one runs.
				UpdateTimerStop();
				chgrStatusView.StatusString = Properties.Resources.StatusUpdating;
				await AdapterUpdate();
			}
			finally {
				UpdateTimerSetup();    // タイマ 復帰
			}
		}

		/// <summary>
		/// Reads a channel's graph on a worker behind a modal progress dialog. A missing graph is
		/// first seeded from GraphCache. A digital battery whose info is incomplete is read first,
		/// and the comparison delegate checks the read graph against that battery.
		/// </summary>
		public async Task BatteryDetailUpdate(AdapterInfo ai, int ch) {
			frmProgress progressDlg = null;
			try {
				progressDlg = new frmProgress();
				progressDlg.Title = Properties.Resources.InProcessing;
				progressDlg.Message = Properties.Resources.DataReading;

				if (ai.Channel[ch].Graph == null)
					ai.Channel[ch].Graph = GraphCache.GetGraph(ai.hostName, ch);
				Task<GraphInfo> task;

				if (ai.uIndex >= 0) {
					task = Task.Run(() => {
						// The worker spins until the dialog reports IsReady, so no progress value
						// is sent before the dialog exists.
						while (!progressDlg.IsReady)
							System.Threading.Thread.Sleep(10);
						try {
							lock (UsbAdapter.ifLock) {
								if (ai.Channel[ch].BatteryIsDigital() && !ai.Channel[ch].Battery.readComplete) {
									UsbAdapter.BatteryInfoUpdate(ai, ch);
								}
								UsbAdapter.GraphInfoUpdate(ai, ch, 
									delegate (int val) {
										progressDlg.ValueUpdate(val);
									},
									delegate (GraphInfo gi) {
										return ai.Channel[ch].CompareBatteryAndGraph(gi);
									}
								);
							}
						}
						catch (Exception ex) {
							TraceLog.Error("frmMain", ex);
							// On failure the channel graph is cleared, so the caller gets null,
							// not a partly read graph.
							ai.Channel[ch].Graph = null;
						}
						finally {
							// -1 is sent in every case, including after an exception, as the
							// dialog's end value.
							progressDlg.ValueUpdate(-1);
						}
						return ai.Channel[ch].Graph;	
					});
				}
				else {
					task = Task.Run(() => {
						while (!progressDlg.IsReady)
							System.Threading.Thread.Sleep(10);
						try {
							lock (NetAdapter.ifLock) {
								NetAdapter.GraphInfoUpdate(ai, ch, 
									delegate (int val) {
										progressDlg.ValueUpdate(val);
									},
									delegate (GraphInfo gi) {
										return ai.Channel[ch].CompareBatteryAndGraph(gi);
									}
								);
							}
						}
						catch(Exception ex) {
							TraceLog.Error("frmMain", ex);
							ai.Channel[ch].Graph = null;
						}
						finally {
							progressDlg.ValueUpdate(-1);
						}
						return ai.Channel[ch].Graph;
					});
				}
				// ShowDialog blocks here while the worker runs; the task is awaited only
				// afterwards.
				progressDlg.ShowDialog();
				var graph = await task;
				progressDlg.Close();

				// The result goes into the current cache entry for this host, because the cache
				// may have been replaced while the dialog was open; a host no longer cached is
				// skipped.
				var current = Adapter[ai.hostName];
				if (current != null) {
					current.Channel[ch].Graph = graph;
				}
			}
			finally {
				if (progressDlg != null)
					progressDlg.Dispose();
			}
		}

		/// <summary>
		/// Same flow as BatteryDetailUpdate, but with no battery read and no comparison delegate.
		/// On error the existing graph is kept, not cleared.
		/// </summary>
		public async Task GraphInfoUpdate(AdapterInfo ai, int ch) {
			frmProgress progressDlg = null;
			try {
				progressDlg = new frmProgress();
				progressDlg.Title = Properties.Resources.InProcessing;
				progressDlg.Message = Properties.Resources.DataReading;

				if (ai.Channel[ch].Graph == null)
					ai.Channel[ch].Graph = GraphCache.GetGraph(ai.hostName, ch);
				GraphInfo g;
				Task<GraphInfo> task;
				if (ai.uIndex >= 0) {
					task = Task.Run(() => {
						while(!progressDlg.IsReady)
							System.Threading.Thread.Sleep(10);
						try {
							lock(UsbAdapter.ifLock) {
								UsbAdapter.GraphInfoUpdate(ai, ch, 
									delegate (int val) {
										progressDlg.ValueUpdate(val);
									}, null);
							}
						}
						catch(Exception ex) {
							TraceLog.Error("frmMain", ex);
						}
						finally {
							progressDlg.ValueUpdate(-1);
						}
						return ai.Channel[ch].Graph;
					});
				}
				else {
					task = Task.Run(() => {
						while(!progressDlg.IsReady)
							System.Threading.Thread.Sleep(10);
						try {
							lock(NetAdapter.ifLock) {
								NetAdapter.GraphInfoUpdate(ai, ch, 
									delegate (int val) {
										progressDlg.ValueUpdate(val);
									}, null);
							}
						}
						catch(Exception ex) {
							TraceLog.Error("frmMain", ex);
						}
						finally {
							progressDlg.ValueUpdate(-1);
						}
						return ai.Channel[ch].Graph;
					});
				}
				progressDlg.ShowDialog();
				g = await task;
				progressDlg.Close();

				// Re-fetched by hostName because the cache may have been rebuilt during the read.
				ai = Adapter[ai.hostName];
				if(ai != null) {
					ai.Channel[ch].Graph = g;
				}
			}
			finally {
				if(progressDlg != null)
					progressDlg.Dispose();
			}
		}

		/// <summary>
		/// AdapterList Form
		/// </summary>
		/// <returns>変更の有無 true:Changed false:UnChanged</returns>
		public bool OpenDeviceList() {
			// Hands the form, the current cache and the network interface to the dialog and
			// returns whether it reports a change.
			frmAdapterList f = null;
			try {
				f = new frmAdapterList(this, Adapter, NetAdapter);
				f.ShowDialog();
				return f.IsChanged;
			}
			finally {
				if (f != null)
					f.Dispose();
			}
		}

		public void OpenChargerStatusView() {
			// The base back color is set on all four buttons again after the page switch; the same
			// applies in every Open*View method below.
			SelectPageView(fbtnChgrStat);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		public void OpenBatteryDetailView(string model, string serial, int rid) {
			SelectPageView(fbtnBatteryDetail);
			batteryDetailView.Update(model, serial, rid);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		public void OpenBatteryDetailView(AdapterInfo ai, int ch) {
			SelectPageView(fbtnBatteryDetail);
			batteryDetailView.Update(ai, ch);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		public void OpenDischargeGraphView(GraphInfo mainGraph, GraphInfo subGraph, 
			AdapterInfo ai = null, int ch = 0) {
				// A null ai selects the graph-only overload with ch left at 0.
				SelectPageView(fbtnDischargeGraph);
			dischargeGraphView.UpdateGraph(mainGraph, subGraph, ai, ch);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		public void OpenDischargeGraphView(AdapterInfo ai, int ch) {		
			SelectPageView(fbtnDischargeGraph);
			dischargeGraphView.UpdateGraph(ai, ch);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		//データベース選択時表示写
		public void OpenDataBaseView() {
			SelectPageView(fbtnDatabase);
			fbtnChgrStat.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnBatteryDetail.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDischargeGraph.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
			fbtnDatabase.BackColor = System.Drawing.Color.FromArgb(0, 51, 141);
		}

		private void frmMain_Load(object sender, EventArgs e) {
			try {
				//Page Initialize
				InitializePageView();

				//WindowSizeの調整
				if(BmsConfig.WinSize.Width > 0 && BmsConfig.WinSize.Height > 0) {
					this.Width = BmsConfig.WinSize.Width;
					this.Height = BmsConfig.WinSize.Height;
				}

				//フォームを中央に表示
				if(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > this.Width &&
				   System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > this.Height) {
					// For example, a 1920x1080 screen and a 1200x800 window give Left 360 and Top
					// 140.
					this.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
					this.Top = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
				}
				else {	//小さいディスプレイの場合は左上に表示
					this.Left = 50;
					this.Top = 50;
				}
			}
			catch (Exception ex) {
				// Errors are only logged, so the form still opens with default placement.
				TraceLog.Error("frmMain", ex);
			}
		}

		private async void frmMain_Shown(object sender, EventArgs e) {
			try {
				OpenChargerStatusView();

				chgrStatusView.StatusString = Properties.Resources.StatusInitialize;
				// The view stays disabled until the callback runs after the first pass; the
				// finally block enables it again if the update throws.
				chgrStatusView.Enabled = false;   // 初回ステイタス更新
				await AdapterUpdate(() => {
					Cursor = Cursors.Default;
					chgrStatusView.StatusString = Properties.Resources.StatusUpdating;
					chgrStatusView.Enabled = true;
				});
				return;
			}
			catch(Exception ex) {
				TraceLog.Error("frmMain", ex);
				return;
			}
			finally {
				// The timer is first set up here, after the initial poll, so no tick can overlap
				// it.
				UpdateTimerSetup();
				chgrStatusView.Enabled = true;
			}
		}

		private async void UpdateTimer_Tick(object sender, EventArgs e) {
			try {
				// Stopped for the duration so a slow poll is not overlapped by the next tick; the
				// finally block restarts it.
				UpdateTimerStop();
				chgrStatusView.StatusString = Properties.Resources.StatusUpdating;
				this.Update();
				await AdapterUpdate();
				return;
			}
			catch(Exception ex) {
				TraceLog.Error("frmMain", ex);
				return;
			}
			finally {
				UpdateTimerSetup();
			}
		}

		private void fbtnPage_Click(object sender, EventArgs e) {
			try {
				// Wired only to the four tab buttons, so the cast holds.
				SelectPageView((FlatButton)sender, true);
			}
			catch (Exception ex) {
				TraceLog.Error("frmMain", ex);
			}
		}

		private void llabelHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try {
				// Opens the label's own text as the target through the shell.
				Process.Start(llabelHomePage.Text);
				llabelHomePage.LinkVisited = true;
			}
			catch (Exception ex) {
				TraceLog.Error("frmMain", ex);
			}
		}

		private void frmMain_Resize(object sender, EventArgs e) {
			// Skipped while minimized, and otherwise only when the graph page is showing.
			if (WindowState == FormWindowState.Minimized)
				return;
			try {
				if (!(dischargeGraphView.Visible))
					return;
				dischargeGraphView.UpdateGraph();
			}
			catch (Exception ex) {
				TraceLog.Error("frmMain", ex);
			}
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				chgrStatusView.Enabled = false;
				batteryDetailView.Enabled = false;
				dischargeGraphView.Enabled = false;
				dataBaseView.Enabled = false;
				// Taking both locks, USB first, waits until any background device access holding
				// them has finished before settings are saved.
				lock(UsbAdapter.ifLock) {
					lock(NetAdapter.ifLock) {
						// Only the normal window size is stored, so a maximized size is not
						// written to the config.
						if(WindowState == FormWindowState.Normal) {
							BmsConfig.WinSize.Width = this.Width;
							BmsConfig.WinSize.Height = this.Height;
						}
					}
				}
				ClosingPageView();
				BmsConfig.SaveUserSetting();   // User設定 保存

				if(BmsConfig.CacheEna != 0) {
					for(int i = 0; i < Adapter.Count; ++i) {
						// Only USB adapters' fully read graphs are written to the graph cache, and
						// only when CacheEna is nonzero.
						if(Adapter[i].uIndex >= 0) {
							foreach(ChannelInfo c in Adapter[i].Channel) {
								if(c.Graph != null && c.Graph.readComplete) {
									GraphCache.Save(c.Graph);
								}
							}
						}
					}
				}
				return;
			}
			catch(Exception ex) {
				TraceLog.Error("frmMain", ex);
				return;
			}
			finally {
				// Logging stops last, even after a failure above, so errors raised while closing
				// are still recorded.
				TraceLog.Stop("");
			}
		}
	}
}
