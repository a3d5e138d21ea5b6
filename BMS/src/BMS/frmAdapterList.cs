/*
 * Lists network chargers in one list view keyed by host name. It shows those saved in BmsConfig
 * and, after a search, those found on the network. Only found rows carry their devTarget in Tag,
 * and only those rows can be registered. Every network call goes through NetWork, which disables
 * the controls, waits for the main form's update to end, and runs the work on a pool thread under
 * netAdapter.ifLock. Read stores the fetched NetworkSetting and host in readSetting and
 * readHostName. Write compares the edited fields with them, so only the changed groups are flagged
 * and sent.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using BMS.Properties;
using VALNORIX.EnduraDevice;

namespace BMS
{
    /// <summary>
    /// The network device list: the registered network chargers and, after a search, the ones
    /// found on the network. Chargers are registered and removed here, and a charger's name,
    /// addresses and Wi-Fi settings are read and written here.
    /// </summary>
    public partial class frmAdapterList : Form
    {
        private frmMain fmain;
        private AdapterCache adapterCache;
        private NetAdapters netAdapter;

        // The network settings as last read, so that only the changed groups are written.
        private NetworkSetting readSetting;
        private string readHostName;
        /// <summary>
        /// The group box caption from the designer, kept so the " - host" suffix added after a read
        /// can be removed again.
        /// </summary>
        private string gboxNetworkText;
        /// <summary>
        /// True once a charger was registered, removed or renamed, so the status page reloads.
        /// </summary>
        public bool IsChanged;

        public frmAdapterList(frmMain fmain, AdapterCache ac, NetAdapters na)
        {
            InitializeComponent();

            this.fmain = fmain;
            adapterCache = ac;
            netAdapter = na;
            IsChanged = false;
            Text = Resources.NetworkDevices;
            // Captured once, before any read can append a host name to the caption.
            gboxNetworkText = gboxNetwork.Text;
        }

        private void frmAdapterList_Load(object sender, EventArgs e)
        {
            foreach (AdapterSetting s in BmsConfig.NetAdapterSettings())
            {
                // A host missing from the cache gives null here, and its name column is left
                // empty.
                AdapterInfo ai = adapterCache[s.HostName];
                SetRow(s.HostName, s.ModelName, s.Serial, (ai != null) ? ai.Name : "", null);
            }
            // Also resets readSetting, so Write starts disabled.
            SettingClear();
        }

        /// <summary>
        /// Adds or refreshes the row of a host name; a found charger keeps its devTarget as Tag.
        /// </summary>
        private void SetRow(string hname, string model, string serial, string name, devTarget t)
        {
            // Items[hname] looks a row up by its Name key, which is the host name. A search result
            // for an already listed host therefore refreshes that row instead of adding a second
            // one.
            ListViewItem item = lvAdapters.Items[hname];
            if (item == null)
            {
                item = new ListViewItem(new string[] { hname, "", "", "", "" });
                item.Name = hname;
                lvAdapters.Items.Add(item);
            }
            item.SubItems[1].Text = model;
            item.SubItems[2].Text = serial;
            item.SubItems[3].Text = name;
            // Registration is recomputed from BmsConfig on every refresh. A non-null result from
            // the one-argument AttachAdapterSetting marks the host as registered.
            item.SubItems[4].Text = (BmsConfig.AttachAdapterSetting(hname) != null) ? "Yes" : "";
            // A null t keeps any existing Tag, so refreshing a row from saved settings does not
            // drop a found charger's devTarget.
            if (t != null)
                item.Tag = t;
        }

        private void SetRow(devTarget t)
        {
            // Stays "----" when no configured AdapterModel has the target's productId; the first
            // match wins.
            string model = "----";
            foreach (AdapterModel m in BmsConfig.AdapterConfigs)
            {
                if (m.ProductID == t.productId)
                {
                    model = m.ModelName;
                    break;
                }
            }
            SetRow(t.hostName, model, t.serial, t.chargerName, t);
        }

        /// <summary>
        /// A failed operation is logged and its message shown.
        /// </summary>
        private void ShowError(Exception ex)
        {
            TraceLog.Error("frmAdapterList", ex);
            MessageBox.Show(ex.Message, Resources.NetworkDevices, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private ListViewItem SelectedRow
        {
            get { return (lvAdapters.SelectedItems.Count > 0) ? lvAdapters.SelectedItems[0] : null; }
        }

        private void ControlsEnable(bool ena)
        {
            lvAdapters.Enabled = ena;
            btnSearch.Enabled = ena;
            btnClose.Enabled = ena;
            // Recomputes the button states from the current selection. When disabling, the four
            // buttons are forced off afterwards, because the handler could turn them back on.
            lvAdapters_SelectedIndexChanged(null, null);
            if (!ena)
            {
                btnAdd.Enabled = false;
                btnRemove.Enabled = false;
                btnRead.Enabled = false;
                btnWrite.Enabled = false;
            }
            Cursor = ena ? Cursors.Default : Cursors.WaitCursor;
        }

        /// <summary>
        /// Network work runs off the UI thread, under the interface lock, after any update of the
        /// main form has ended.
        /// </summary>
        private async Task NetWork(Action work)
        {
            ControlsEnable(false);
            try
            {
                await Task.Run(() =>
                {
                    // Polls every 100 ms on the pool thread, so the UI stays responsive while the
                    // main form's update finishes.
                    while (fmain.UpdateRunning)
                        Task.Delay(100).Wait();
                    // Holding netAdapter.ifLock serializes this work with any other code that
                    // takes the same lock.
                    lock (netAdapter.ifLock)
                    {
                        work();
                    }
                });
            }
            finally
            {
                // Runs even when the work throws, so the form is never left disabled; the
                // exception still reaches the caller's catch.
                ControlsEnable(true);
            }
        }

        private async void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                await NetWork(() =>
                {
                    netAdapter.SeachAll((devTarget t) =>
                    {
                        // The search callback runs on the worker thread, so each found charger is
                        // queued onto the UI thread with BeginInvoke before it touches the list
                        // view.
                        BeginInvoke(new Action(() => SetRow(t)));
                    });
                });
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item = SelectedRow;
                // A row known only from the saved settings has no devTarget and cannot be
                // registered.
                devTarget t = (item != null) ? item.Tag as devTarget : null;
                if (t == null)
                    return;
                // The model name comes from column 1, which SetRow(devTarget) filled and which can
                // be "----".
                BmsConfig.AttachAdapterSetting(t.hostName, item.SubItems[1].Text, t.serial, t.chargerName, t.maxCh);
                IsChanged = true;
                SetRow(t);
                // After registering, Add turns off and Remove turns on for this row.
                lvAdapters_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item = SelectedRow;
                if (item == null)
                    return;
                // The setting is removed by host name, the row's Name key.
                BmsConfig.RemoveAdapterSetting(item.Name);
                IsChanged = true;
                // A charger that was not found on the network leaves the list with its setting.
                if (item.Tag == null)
                    lvAdapters.Items.Remove(item);
                else
                    SetRow((devTarget)item.Tag);
                // Refreshes the buttons, since the row is now unregistered or gone.
                lvAdapters_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void SettingClear()
        {
            readSetting = null;
            readHostName = null;
            foreach (TextBox t in new TextBox[] { tboxName, tboxIpAddress, tboxNetmask, tboxGateway, tboxDns, tboxSsid, tboxPassword })
                t.Text = "";
            cboxDhcp.Checked = false;
            gboxNetwork.Text = gboxNetworkText;
        }

        private async void btnRead_Click(object sender, EventArgs e)
        {
            ListViewItem item = SelectedRow;
            if (item == null)
                return;
            string hname = item.Name;
            // Seeded with the current name column; NetworkInofUpdate fills in the rest.
            NetworkSetting ns = new NetworkSetting(item.SubItems[3].Text);
            try
            {
                // Clearing first means a failed read leaves no old setting that Write could
                // compare against or send to.
                SettingClear();
                await NetWork(() => netAdapter.NetworkInofUpdate(hname, ns));

                // Reached only when the read did not throw, so readSetting always holds a
                // completed read.
                readSetting = ns;
                readHostName = hname;
                gboxNetwork.Text = gboxNetworkText + " - " + hname;
                tboxName.Text = ns.cname;
                tboxIpAddress.Text = new IPAddress(ns.ipaddr).ToString();
                tboxNetmask.Text = new IPAddress(ns.netmask).ToString();
                tboxGateway.Text = new IPAddress(ns.geteway).ToString();
                tboxDns.Text = new IPAddress(ns.dns).ToString();
                cboxDhcp.Checked = (ns.dhcp != 0);
                tboxSsid.Text = ns.ssid;
                tboxPassword.Text = ns.password;
                lvAdapters_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// The four bytes of an IPv4 address written as four dot-separated numbers 0-255, or null
        /// when the text is not one.
        /// </summary>
        private static byte[] Address(string text)
        {
            string[] part = text.Trim().Split('.');
            byte[] addr = new byte[4];
            if (part.Length != 4)
                return null;
            for (int i = 0; i < 4; i++)
            {
                if (!byte.TryParse(part[i], NumberStyles.None, CultureInfo.InvariantCulture, out addr[i]))
                    return null;
            }
            return addr;
        }

        private static bool SameBytes(byte[] a, byte[] b)
        {
            // Loops over a's length and reads b at the same indexes; here both are address arrays.
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        private async void btnWrite_Click(object sender, EventArgs e)
        {
            // A prior successful read is needed as the baseline for the comparison.
            if (readSetting == null)
                return;
            NetworkSetting ns = new NetworkSetting(tboxName.Text);
            ns.ipaddr = Address(tboxIpAddress.Text);
            ns.netmask = Address(tboxNetmask.Text);
            ns.geteway = Address(tboxGateway.Text);
            ns.dns = Address(tboxDns.Text);
            // Any unparsable address stops the write with nothing sent, even when only the Wi-Fi
            // fields were edited.
            if (ns.ipaddr == null || ns.netmask == null || ns.geteway == null || ns.dns == null)
            {
                MessageBox.Show(Resources.ErrAddressInputError, Resources.NetworkDevices, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ns.dhcp = (byte)(cboxDhcp.Checked ? 1 : 0);
            ns.ssid = tboxSsid.Text;
            ns.password = tboxPassword.Text;

            // Each group is flagged separately; for example, changing only the password sets
            // IsWifiChanged alone.
            ns.IsCnamechanged = (ns.cname != readSetting.cname);
            ns.IsIpChanged = !SameBytes(ns.ipaddr, readSetting.ipaddr) || !SameBytes(ns.netmask, readSetting.netmask)
                || !SameBytes(ns.geteway, readSetting.geteway) || !SameBytes(ns.dns, readSetting.dns) || ns.dhcp != readSetting.dhcp;
            ns.IsWifiChanged = (ns.ssid != readSetting.ssid) || (ns.password != readSetting.password);
            // With no group changed, no network call is made.
            if (!ns.IsCnamechanged && !ns.IsIpChanged && !ns.IsWifiChanged)
                return;

            // The target is the charger that was read, not the current selection; Write is enabled
            // only while the two match.
            string hname = readHostName;
            try
            {
                await NetWork(() => netAdapter.AdapterSetting(hname, ns));
                // The written values become the new baseline, so a second Write without edits
                // sends nothing.
                readSetting = ns;
                if (ns.IsCnamechanged)
                {
                    // Looked up by host name, because the row may have been removed meanwhile.
                    ListViewItem item = lvAdapters.Items[hname];
                    if (item != null)
                        item.SubItems[3].Text = ns.cname;
                    IsChanged = true;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void lvAdapters_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem item = SelectedRow;
            // Registered means BmsConfig holds a setting for the selected host name.
            bool registered = (item != null) && (BmsConfig.AttachAdapterSetting(item.Name) != null);
            btnAdd.Enabled = (item != null) && !registered && (item.Tag != null);
            btnRemove.Enabled = registered;
            btnRead.Enabled = (item != null);
            // Write needs a completed read of the very row that is selected.
            btnWrite.Enabled = (readSetting != null) && (item != null) && (item.Name == readHostName);
        }
    }
}
