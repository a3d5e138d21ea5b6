/*
 * Finds chargers on the local network by mDNS, then talks to each one over a TCP session on a
 * fixed port to read status and logs or to write settings. Every public operation follows one
 * pattern: it clears the shared queue, address cache and flags, and starts a timer that sends
 * browse queries at a set interval and finally raises a stop flag. Received packets go through a
 * queue to a loop that an AutoResetEvent wakes. One of three GetMdnsTarget overloads filters
 * packets into device targets, and each target is then used in a retried session. Because all
 * operations share these fields, they have to be called one at a time.
 */
using System;
using System.Threading;
using System.Timers;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data.SQLite;
using VALNORIX.Tools;
using VALNORIX.EnduraDevice;

namespace BMS
{
    /// <summary>
    /// Keeps no device data between calls apart from the discovery object; results go into the
    /// AdapterInfo, NetworkSetting or devTarget objects that are passed in, passed to onRecv or
    /// returned.
    /// </summary>
    public class NetAdapters
    {
        /// <summary>
        /// Owns the browse; packets it receives are handed to the callback given to StartBrowse and
        /// parsed by mDnsParse, and each public method closes the browse in its finally block.
        /// </summary>
        private EnduraNetDiscovery MdnsProc;
        /// <summary>
        /// Packets from the browse callback wait here until the discovery loop takes them; it is
        /// created with capacity 128 and cleared at the start of each operation, so packets left
        /// from an earlier operation are not handled.
        /// </summary>
        private SyncQueue<byte[]> MdnsQue;
        /// <summary>
        /// Both the browse callback and the timer set it; it keeps no count of sets, so the loops
        /// check the queue count before waiting instead of waiting once per packet.
        /// </summary>
        private System.Threading.AutoResetEvent MdnsEvent;
        private System.Threading.AutoResetEvent completeEvent;
        /// <summary>
        /// Maps address to target for devices already accepted in the current operation, so
        /// repeated answers from the same address are ignored; only GetMdnsTarget adds to it, and
        /// only when it accepts a packet.
        /// </summary>
        private Dictionary<IPAddress, devTarget> MdnsCash;
        /// <summary>
        /// Set by the timer on its last tick; the loops test it right after waking and leave, even
        /// if packets are still queued.
        /// </summary>
        private bool MdnsStop;
        /// <summary>
        /// Set by each timer tick before the last; the loop sends one browse query and clears it,
        /// so several ticks that arrive before the loop gets to it merge into one query.
        /// </summary>
        private bool MdnsReq;
        public object ifLock;

        /// <summary>
        /// TCP port on which every EnduraNetSession is opened; discovery supplies only the address.
        /// </summary>
        private int bmsPort = 57423;

        /// <summary>
        /// Returns the first configured model whose ProductID equals id, found by a linear scan, or
        /// null when none matches; SysInfoUpdate skips adapters for which this is null.
        /// </summary>
        AdapterModel FindAdapterModel(ushort id)
        {
            AdapterModel ret = null;

            foreach (AdapterModel mdl in BmsConfig.AdapterConfigs)
            {
                if (mdl.ProductID == id)
                {
                    ret = mdl;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Selects the channel and reads its status into ci; SysInfoRead calls it first for each
        /// channel, and the graph header and battery reads that follow do not select a channel
        /// themselves.
        /// </summary>
        void ChannelInfoRead(EnduraNetSession ens, int ch, ChannelInfo ci)
        {
            ens.SelectChannel((byte)ch);
            ens.ChannelStatusRead(ci);
        }

        /// <summary>
        /// Reads battery data with a battRdWait wait, and reads once more when the channel status
        /// is Complite or Wait while Vmt is still 0. readComplete is set afterwards whether or not
        /// the second read changed anything, and an exception from either read leaves it unset.
        /// </summary>
        void BatteryInfoRead(EnduraNetSession ens, int ch, ChannelInfo ci)
        {
            ens.BatteryDataRead(ci, BmsConfig.netAdapter.battRdWait);

            if (ci.VmcStat == _VmcStat.Complite || ci.VmcStat == _VmcStat.Wait)
            {
                if (ci.Vmt == 0)
                { //start直ではバッテリー情報がava600/2200にはない

                    ens.BatteryDataRead(ci, BmsConfig.netAdapter.battRdWait);
                }
            }
            ci.Battery.readComplete = true;
        }

        /// <summary>
        /// Reads only the log header for ci; the full record set is read only by GraphInfoRead,
        /// through GraphInfoUpdate.
        /// </summary>
        void GraphHeadRead(EnduraNetSession ens, int ch, ChannelInfo ci)
        {
            ens.LogHeaderForChannelRead(ci);
        }

        /// <summary>
        /// Reads the channel's log into ai.Channel[ch].Graph: first the header, then the records
        /// with progress reports. A null header makes Graph null. When readContinue returns nonzero
        /// for the header, the method returns before the records and leaves Graph as it was.
        /// GraphInfoUpdate treats a null Graph afterwards as a failure.
        /// </summary>
        void GraphInfoRead(EnduraNetSession ens, AdapterInfo ai, int ch, Action<int> progress, Func<GraphInfo, int> readContinue)
        {
            ens.SelectChannel((byte)ch, (byte)0);

            GraphInfo gi = ens.LogHeaderRead(ai, ch);
            if (gi == null)
            {
                ai.Channel[ch].Graph = null;
                return;
            }

            // readContinue is optional; with null the records are always read after a non-null
            // header.
            if (readContinue != null)
            {
                if (readContinue(gi) != 0)
                {
                    return;
                }
            }

            // LogRecRead returns the GraphInfo that is stored; readComplete is set only here,
            // after the record read has returned.
            gi = ens.LogRecRead(gi, ai.Channel[ch], progress);
            gi.readComplete = true;
            ai.Channel[ch].Graph = gi;
        }

        /// <summary>
        /// Opens the session itself; ChargerInfoRead fills target with product id, serial, version,
        /// name and channel count, which are copied into ai before each channel is read. The caller
        /// closes the session.
        /// </summary>
        void SysInfoRead(EnduraNetSession ens, devTarget target, AdapterInfo ai)
        {

            ens.Open(target.address, bmsPort);
            ens.ChargerInfoRead(target);

            ai.Pid = target.productId;
            ai.SerialString = target.serial;
            ai.VersionH = target.ver_h;
            ai.VersionL = target.ver_l;
            ai.uIndex = -1;
            ai.Name = target.chargerName;
            ai.MaxChannel = target.maxCh;
            // No more than four channels are read: a target that reports maxCh 6 gets MaxChannel
            // 4, and smaller counts are kept.
            if (ai.MaxChannel > 4)
            {
                ai.MaxChannel = 4;
            }

            for (int ch = 0; ch < ai.MaxChannel; ch++)
            {
                // 65535 is preset as a marker; the reads below may replace it, and the product-58
                // adjustment further down acts only when the value differs from the marker.
                ai.Channel[ch].TimeLeft = 65535;
                ChannelInfoRead(ens, ch, ai.Channel[ch]);
                GraphHeadRead(ens, ch, ai.Channel[ch]);
                BatteryInfoRead(ens, ch, ai.Channel[ch]);

                if (ai.Pid == 58)
                {
                    // For product id 58, a time read from the device is lowered by five and
                    // floored at zero, so 12 becomes 7 and 4 becomes 0; the 65535 marker is left
                    // as it is.
                    if (ai.Channel[ch].TimeLeft != 65535)
                    {
                        //非photoチャージ、背面切り替えスイッチ付のため、充電完了時にも残時間が出る事への単調減少
                        //(残時間+充電完了後の時間)/3を単純に適用　
                        if (ai.Channel[ch].TimeLeft > 5)
                        {
                            ai.Channel[ch].TimeLeft -= 5;
                        }
                        else
                        {
                            ai.Channel[ch].TimeLeft = 0;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes chgname as the charger name and waits WriteWait before reading the charger info
        /// back into target. It then copies the refreshed version and name into ai. It always
        /// returns true: failure comes only as an exception, which the public AdapterIdSetting
        /// retries.
        /// </summary>
        private bool AdapterIdSetting(EnduraNetSession ens, AdapterInfo ai, devTarget target, string chgname)
        {

            ens.Open(target.address, bmsPort);
            ens.ChargerNameWrite(chgname);
            System.Threading.Thread.Sleep(BmsConfig.netAdapter.WriteWait);
            // The read-back refreshes target, so ai.Name below holds the name as the device now
            // reports it, not chgname as passed.
            ens.ChargerInfoRead(target); 

            ai.VersionH = target.ver_h;
            ai.VersionL = target.ver_l;
            ai.uIndex = -1;
            ai.Name = target.chargerName;
            return true;
        }

        /// <summary>
        /// Accepts a packet when it parses as an answer for the service, its address is not cached
        /// yet, and its host name starts with one of hnames; the cache is checked before the names,
        /// and only accepted targets are cached. For example, with hnames {"abc"} a host "abc-12"
        /// is accepted once, and later answers from that address return null.
        /// </summary>
        devTarget GetMdnsTarget(byte[] buff, Dictionary<IPAddress, devTarget>cash, List<string> hnames)
        {
            //mDnsの全パケットを受け付ける
            devTarget target = MdnsProc.mDnsParse(buff, buff.Length, "_valnorix_bms._tcp.local.");
            if (target == null)
            {
                return null;
            }
            //登録cashに登録されている場合は重複処理防止のため除外する。
            if (cash.ContainsKey(target.address))
            {
                return null;
            }
            foreach (string h in hnames)
            {
                if (target.hostName.StartsWith(h))
                {
                    cash.Add(target.address, target);
                    return target;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts only hosts for which AttachAdapterSetting returns a setting, so only adapters
        /// configured in BmsConfig pass; SysInfoUpdate uses this overload, and its post-processing
        /// reads that setting for each accepted host.
        /// </summary>
        devTarget GetMdnsTarget(byte[] buff, Dictionary<IPAddress, devTarget>cash)
        {
            //mDnsの全パケットを受け付ける
            devTarget target = MdnsProc.mDnsParse(buff, buff.Length, "_valnorix_bms._tcp.local.");
            if (target == null)
            {
                return null;
            }
            //BMCチャージャー以外の場合は扱わない
            if (BmsConfig.AttachAdapterSetting(target.hostName) == null)
            {
                return null;
            }
            //登録cashに登録されている場合は重複処理防止のため除外する。
            if (cash.ContainsKey(target.address))
            {
                return null;
            }
            cash.Add(target.address, target);
            return target;
        }

        /// <summary>
        /// Accepts only an exact host name match; the single-device operations use this overload
        /// and leave their loop on the first target it returns.
        /// </summary>
        devTarget GetMdnsTarget(byte[] buff, Dictionary<IPAddress, devTarget>cash, string hname)
        {
            //mDnsの全パケットを受け付ける
            devTarget target = MdnsProc.mDnsParse(buff, buff.Length, "_valnorix_bms._tcp.local.");
            if (target == null)
            {
                return null;
            }
            if (target.hostName != hname)
            {
                return null;
            }
            //登録cashに登録されている場合は重複処理防止のため除外する。
            if (cash.ContainsKey(target.address))
            {
                return null;
            }
            cash.Add(target.address, target);
            return target;
        }
        /// <summary>
        /// Creates the discovery object, queue, events and cache once; each public operation then
        /// resets and reuses them instead of making new ones.
        /// </summary>
        public NetAdapters()
        {
            MdnsProc = new EnduraNetDiscovery();
            MdnsQue = new SyncQueue<byte[]>(128);
            MdnsEvent = new System.Threading.AutoResetEvent(false);
            completeEvent = new System.Threading.AutoResetEvent(false);
            MdnsCash = new Dictionary<IPAddress, devTarget>();
            ifLock = new object();
        }
        //メインスレッドからの呼び出し
        public void SeachAll(Action<devTarget> onRecv)
        {
            // SeachAll runs a whole discovery window on the calling thread. For each newly seen
            // host matching a configured name prefix, it reads the charger info into the target
            // and passes the target to onRecv on this same thread. The timer is never stopped
            // early, so the call returns no sooner than mdnsRetry query ticks plus one more tick.
            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            // Clears a signal left set by an earlier operation, which would otherwise let the
            // first wait return with nothing to do.
            MdnsEvent.Reset();

            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                // With mdnsRetry 3, the ticks with cyc 0, 1 and 2 each request a query, and the
                // tick with cyc 3 stops the timer and raises MdnsStop. With mdnsCyc 1000 the
                // window therefore closes about 4 s after Start.
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();

                try
                {
                    // The browse starts after the timer; its callback only queues the packet and
                    // signals, so parsing and device sessions run on the loop's thread.
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {
                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));


                    while (true)
                    {
                        // One signal can stand for several events, because an AutoResetEvent does
                        // not count sets; so it waits only when no packet is queued.
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        // Stop is checked before the query request and before dequeuing, so
                        // packets still queued when the window closes are discarded.
                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        byte[] buff;
                        // Dequeue returns false when the wake-up came from the timer with an empty
                        // queue; the loop then goes back to waiting.
                        if (MdnsQue.Dequeue(out buff))
                        {
                            // Packets are handled one at a time, and the device session below runs
                            // inside this loop, so a slow device delays later packets while the
                            // timer keeps ticking.
                            devTarget target = GetMdnsTarget(buff, MdnsCash, BmsConfig.NetAdaptersHostnames);
                            if (target != null)
                            {

                                Exception senssionErr = null;

                                // Each attempt uses a new session; success breaks out, and each
                                // failure records its exception and waits RetryWait. For example,
                                // Retry 3 and RetryWait 500 give up to three attempts and 1.5 s of
                                // waiting before the error is logged. With Retry 0 nothing is
                                // tried or logged.
                                for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                                {
                                    try
                                    {
                                        using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                        {
                                            try
                                            {
                                                //ハードウェア情報の取得
                                                ens.Open(target.address, bmsPort);
                                                ens.ChargerInfoRead(target);
                                            }
                                            finally
                                            {
                                                ens.Close();
                                            }

                                            // onRecv runs after the session has closed but still
                                            // inside the try, so an exception from it counts as a
                                            // failed attempt: the device is read again and onRecv
                                            // may be called again.
                                            onRecv(target);

                                        }   //using (EnduraNetSession ens =
                                        senssionErr = null;
                                        break;

                                    }
                                    catch (Exception e)
                                    {
                                        senssionErr = e;
                                    }
                                    System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);
                                }
                                // Only the last attempt's exception is logged, and the loop goes
                                // on with the next packet, so one unreachable device does not end
                                // the search.
                                if (senssionErr != null)
                                {
                                    var msg = string.Format("SeachAll fiail. {0}", target.hostName);
                                    TraceLog.Error("NetAdapters", msg, senssionErr);
                                }

                            }   //if (target != null)
                        }   //if (MdnsQue.Dequeue(out buff))
                    }

                }
                catch (Exception ex)
                {
                    TraceLog.Error("NetAdapters", ex);
                }
                finally
                {
                    // closeBrowse runs only when IsOpend reports an open browse, both on the
                    // normal exit and after an exception.
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }
        }

        //メインスレッドからの呼び出し
        //bmsの場合はバックグラウンド処理にて通信遅延をさける
        public AdapterInfo[] SysInfoUpdate(bool daytimeSetting = false)
        {

            // SysInfoUpdate finds the configured adapters, reads system and channel info from each
            // in parallel, and can also write the clock. It returns the adapters whose product id
            // has a configured model, filled with model limits and the stored channel settings. An
            // adapter whose info read fails on every attempt is left out, and one that fails only
            // at the clock writes stays in.
            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();
            completeEvent.Reset();

            //srlist,adplist===============================================================
            SyncList<AdapterInfo> alist = new SyncList<AdapterInfo>();

            // tnum is the number of configured adapters; when it is zero, no search is made and an
            // empty array comes back after a 100 ms pause.
            int tnum = BmsConfig.NetAdapterSettingsCount();
            if(tnum == 0)
            {
                System.Threading.Thread.Sleep(100);
                return alist.ToArray();
            }

            // The consumer loop runs as task t, so this thread can set up the timer and browse and
            // then block on t. t finishes only after MdnsStop is raised and every child read task
            // has ended.
            Task t = Task.Factory.StartNew(() =>
            {
                // Holds one task per accepted adapter; its count is compared with tnum to stop
                // querying and to close the window early.
                List<Task> tp = new List<Task>();

                //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
                while (true)
                {
                    if (MdnsQue.Count == 0) MdnsEvent.WaitOne();
                    // On stop, the loop first waits for all child reads. If any child threw,
                    // WaitAll throws an AggregateException after all have ended, which faults t
                    // and reaches the catch around the outer wait.
                    if (MdnsStop == true)
                    {
                        //規定のキャッシュシュ終了
                        Task.WaitAll(tp.ToArray());
                        return;
                    }

                    if (MdnsReq == true)
                    {
                        // Queries are sent only while fewer adapters have been accepted than are
                        // configured.
                        if (tnum > tp.Count)
                        {
                            MdnsProc.BrowseQuery();
                        }
                        MdnsReq = false;
                    }

                    byte[] buff;
                    if (MdnsQue.Dequeue(out buff))
                    {
                        devTarget target = GetMdnsTarget(buff, MdnsCash);
                        if (target != null)
                        {
                            // target and ai are declared inside the loop body, so each child
                            // task's closure gets its own pair.
                            AdapterInfo ai = new AdapterInfo(target.hostName);
                            // AttachedToParent makes t wait for this child as well and carries the
                            // child's exception into t.
                            tp.Add(Task.Factory.StartNew(() =>
                            {

                                Exception senssionErr = null;

                                for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                                {
                                    try
                                    {
                                        using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                        {
                                            try
                                            {
                                                //ハードウェア情報の取得
                                                SysInfoRead(ens, target, ai);
                                                // The adapter is added before the clock writes, so a
                                                // later failure in TimezoneWrite or DaytimeWrite
                                                // leads to a retry that finds it added already; it
                                                // is taken out first, so it is listed once.
                                                alist.Remove(ai);
                                                alist.Add(ai);
                                                if (daytimeSetting)
                                                {
                                                    // With daytimeSetting, the time zone and then the
                                                    // time are written in the same session, after the
                                                    // info read.
                                                    ens.TimezoneWrite();
                                                    ens.DaytimeWrite();
                                                }
                                            }
                                            finally
                                            {
                                                ens.Close();
                                            }
                                        }   //using (EnduraNetSession ens =
                                        return;

                                    }
                                    catch (Exception e)
                                    {
                                        senssionErr = e;
                                    }
                                    System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);
                                }
                                if (senssionErr != null)
                                {
                                    var msg = string.Format("SysInfoUpdateAsync fail. {0}", target.hostName);
                                    TraceLog.Error("NetAdapters", msg, senssionErr);
                                }
                                // Throwing after the last attempt faults this child; the adapter
                                // is in alist only if SysInfoRead succeeded in some attempt.
                                throw new EnduraNetException("read fail. (try over)");

                            }, TaskCreationOptions.AttachedToParent));   //tp.Add(Task.Factory.StartNew(() =>
                            // Once as many hosts are accepted as are configured, the loop is
                            // stopped at once. For example, with three adapters configured, the
                            // third accepted host sets MdnsStop, and the loop waits for the three
                            // reads instead of for the timer.
                            if (tnum <= tp.Count)
                            {
                                MdnsStop = true;
                                MdnsEvent.Set();
                            }
                        }   //if (target != null)
                    }   //if (MdnsQue.Dequeue(out buff))
                }   //while (true)
            });

            try
            {
                int cyc = 0;
                // Same timer scheme as in SeachAll: queries for mdnsRetry ticks, then stop. Here
                // the adapter count can raise the stop first.
                using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
                {
                    tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                    {
                        if (cyc < BmsConfig.netAdapter.mdnsRetry)
                        {
                            MdnsReq = true;
                            MdnsEvent.Set();
                        }
                        else
                        {
                            //規定のキャッシュシュ終了
                            tm.Stop();
                            MdnsStop = true;
                            MdnsEvent.Set();
                        }
                        cyc++;
                    };
                    tm.Start();

                    // The consumer task is already running, so the first packet is handled as soon
                    // as StartBrowse delivers it.
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {
                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));

                    //MdnsProc.Parse内でDevTargetのAddを防ぐようにしたので、タイムアウト処理は除外
                    Task.WaitAll(t);
                    tm.Stop();

                }
            }
            catch (AggregateException aex)
            {
                // Flatten unwraps the exceptions nested through the parent task, so each failed
                // adapter read is logged separately; the method then goes on and returns what was
                // collected.
                foreach (var e in aex.Flatten().InnerExceptions)
                {
                    TraceLog.Error("NetAdapters", e);
                }
            }
            catch (Exception ex)
            {
                TraceLog.Error("NetAdapters", ex);
            }
            finally
            {
                if (MdnsProc.IsOpend() > 0)
                {
                    MdnsProc.closeBrowse();
                }
            }

            List<AdapterInfo> adplist = new List<AdapterInfo>();
            // An adapter whose Pid has no configured model is skipped by the early return in the
            // lambda and does not reach adplist.
            alist.forEach((ai1) =>
            {
                var mdl = FindAdapterModel(ai1.Pid);

                if (mdl == null) return;

                ai1.ModelName = mdl.ModelName;
                ai1.DisPowMax = mdl.DisPowMax;
                ai1.DisPowMin = mdl.DisPowMin;
                ai1.DisEndVolMax = mdl.DisEndVolMax;
                ai1.DisEndVolMin = mdl.DisEndVolMin;

                // A model minimum of 100 is raised to 110, while 120 is kept.
                if(ai1.DisEndVolMin < 110) //200102 640バッテリー対応 110(11.0v)
                {
                    ai1.DisEndVolMin = 110;
                }

                ai1.SetViewID(ai1.Name, ai1.ModelName, ai1.SerialStr());
                // Looked up with the same host name that the discovery filter accepted through
                // this call, so a setting is expected to be present.
                AdapterSetting ad = BmsConfig.AttachAdapterSetting(ai1.hostName);

                // The loop runs over Channel.Length, not MaxChannel, so the stored setting must
                // have at least as many channel entries as the AdapterInfo has.
                for (int i = 0; i < ai1.Channel.Length; i++)
                {
                    ai1.Channel[i].ChannelId = ad.channels[i].Id;
                    ai1.Channel[i].DisPow = ad.channels[i].DisPow;
                    ai1.Channel[i].DisEndVol = ad.channels[i].EndVol;
                }
                adplist.Add(ai1);
            });
            //srlist,adplist===============================================================

            return adplist.ToArray();

        }

        //メインスレッドからの呼び出し
        public void GraphInfoUpdate(AdapterInfo ai, int ch,
            Action<int> progress = null, Func<GraphInfo, int> readContinue = null)
        {
            // GraphInfoUpdate finds the one adapter named ai.hostName, then reads channel ch's log
            // into ai.Channel[ch].Graph with retries, reporting through progress and letting
            // readContinue stop after the header. It throws EnduraNetException when the host is
            // not found within the window, every attempt fails, or the read leaves Graph null.
            bool isInfo = false;

            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();

            Exception exep = null;

            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();

                try
                {
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {
                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));

                    // The loop ends either on the stop flag, leaving ttgt null, or on the first
                    // packet from the named host.
                    devTarget ttgt = null;
                    byte[] bdat;
                    while (true)
                    {
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        if (MdnsQue.Dequeue(out bdat))
                        {
                            ttgt = GetMdnsTarget(bdat, MdnsCash, ai.hostName);
                            if (ttgt != null)
                            {
                                break;
                            }
                        }
                    }

                    if (ttgt != null)
                    {
                        // Stopping the timer keeps further ticks from raising flags while the
                        // session runs; the browse itself stays open until the finally block.
                        tm.Stop();

                        for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                        {
                            try
                            {
                                using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                {
                                    try
                                    {
                                        //ハードウェア情報の取得
                                        ens.Open(ttgt.address, bmsPort);
                                        GraphInfoRead(ens, ai, ch, progress, readContinue);
                                    }
                                    finally
                                    {
                                        ens.Close();
                                    }
                                }
                                // isInfo is set only after the session has closed without an
                                // exception.
                                isInfo = true;
                                exep = null;
                                break;
                            }
                            catch (Exception e)
                            {
                                // Each failed attempt sets Graph to null, so when every attempt
                                // fails no earlier graph remains on this channel.
                                ai.Channel[ch].Graph = null;
                                isInfo = false;
                                exep = e;
                            }
                            System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);

                        }   //for(int i = 0; i < retry; i++)
                    }

                }
                catch (Exception ex)
                {
                    // This catch handles errors outside the per-attempt catch, such as from
                    // StartBrowse; exep holds the last attempt's error only if attempts ran before
                    // this exception.
                    if (exep != null)
                    {
                        var msg = string.Format("GraphInfoUpdate fail. {0}", ai.hostName);
                        TraceLog.Error("NetAdapters", msg, exep);
                    }
                    TraceLog.Error("NetAdapters", ex);
                    throw new EnduraNetException(Properties.Resources.ErrNetCommRead);
                }
                finally
                {
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }

            // isInfo can be true while Graph is null when the header read gave null, or when
            // readContinue stopped on a channel whose Graph was already null; that case throws
            // without another attempt.
            if (isInfo == false || ai.Channel[ch].Graph == null)
            {
                if (exep != null)
                {
                    var msg = string.Format("GraphInfoUpdate fail. {0}", ai.hostName);
                    TraceLog.Error("NetAdapters", msg, exep);
                }
                throw new EnduraNetException(Properties.Resources.ErrNetCommRead);
            }
        }

        //メインスレッドからの呼び出し
        public void NetworkInofUpdate(string hname, NetworkSetting ns)
        {
            // NetworkInofUpdate finds host hname, then in one session reads its network and Wi-Fi
            // settings into ns and writes the time zone and current time. It throws when the host
            // is not found in the window or every attempt fails.
            bool isInfo = false;

            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();

            Exception exep = null;
            //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();
                try
                {

                    //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {

                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));


                    devTarget ttgt = null;
                    byte[] bdat;
                    while (true)
                    {
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        if (MdnsQue.Dequeue(out bdat))
                        {
                            ttgt = GetMdnsTarget(bdat, MdnsCash, hname);
                            if (ttgt != null)
                            {
                                break;
                            }
                        }
                    }

                    if (ttgt != null)
                    {
                        // From here on, the timer's stop flag plays no part; only the attempt
                        // count bounds the time spent.
                        tm.Stop();

                        for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                        {
                            try
                            {
                                using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                {
                                    try
                                    {
                                        ens.Open(ttgt.address, bmsPort);
                                        ens.NetworkInfoRead(ns);
                                        ens.WifiInfoRead(ns);
                                        // The clock writes follow the reads in the same session,
                                        // so a failed write makes the next attempt read again and
                                        // refill ns.
                                        ens.TimezoneWrite();
                                        ens.DaytimeWrite();
                                    }
                                    finally
                                    {
                                        ens.Close();
                                    }
                                }

                                // isInfo is set only after all four steps and the close have gone
                                // through without an exception.
                                isInfo = true;
                                exep = null;
                                break;

                            }
                            catch (Exception e)
                            {
                                exep = e;
                                isInfo = false;
                            }
                            System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);

                        }   //for(int i = 0; i < retry; i++)
                    }


                }
                catch (Exception ex)
                {
                    if (exep != null)
                    {
                        var msg = string.Format("NetworkInofUpdate fail {0}", hname);
                        TraceLog.Error("NetAdapters", msg, exep);
                    }
                    TraceLog.Error("NetAdapters", ex);
                    throw new EnduraNetException(Properties.Resources.ErrNetCommRead);
                }
                finally
                {
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }
            if (isInfo == false)
            {
                if (exep != null)
                {
                    var msg = string.Format("NetworkInofUpdate fail {0}", hname);
                    TraceLog.Error("NetAdapters", msg, exep);
                }
                throw new EnduraNetException(Properties.Resources.ErrNetCommRead); 
            }
        }

        /// <summary>
        /// Finds ai's host, selects channel ch and writes a start with pow and evol. The channel's
        /// local status changes to Wait with IsBmsRec only after BmsStartWrite returns without an
        /// exception. The method throws when the host is not found or every attempt fails.
        /// </summary>
        public void BmsRecordingStart(AdapterInfo ai, int ch, byte pow, byte evol)
        {
            bool isStart = false;

            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();

            Exception exep = null;
            //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();
                try
                {

                    //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {
                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));


                    devTarget ttgt = null;
                    byte[] bdat;
                    while (true)
                    {
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        if (MdnsQue.Dequeue(out bdat))
                        {
                            ttgt = GetMdnsTarget(bdat, MdnsCash, ai.hostName);
                            if (ttgt != null)
                            {
                                break;
                            }
                        }
                    }

                    if (ttgt != null)
                    {
                        // The timer stops once the host is found; retries are then bounded only by
                        // Retry.
                        tm.Stop();

                        for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                        {
                            try
                            {
                                using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                {
                                    try
                                    {
                                        ens.Open(ttgt.address, bmsPort);
                                        // SelectChannel runs in the same session just before the
                                        // start write, as in the other per-channel reads.
                                        ens.SelectChannel((byte)ch);
                                        ens.BmsStartWrite(pow, evol);
                                        ai.Channel[ch].VmcStat = _VmcStat.Wait;
                                        ai.Channel[ch].IsBmsRec = true;
                                    }
                                    finally
                                    {
                                        ens.Close();
                                    }
                                }

                                exep = null;
                                isStart = true;
                                break;
                            }
                            catch (Exception e)
                            {
                                exep = e;
                                isStart = false;
                            }
                            System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);

                        }   //for(int i = 0; i < retry; i++)
                    }


                }
                catch (Exception ex)
                {
                    if (exep != null)
                    {
                        var msg = string.Format("BmsRecordingStart fail. {0}", ai.hostName);
                        TraceLog.Error("NetAdapters", msg, exep);
                    }
                    TraceLog.Error("NetAdapters", ex);
                    throw new EnduraNetException(Properties.Resources.ErrNetCommWrite); 
                }
                finally
                {
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }
            if (isStart == false)
            {
                if (exep != null)
                {
                    var msg = string.Format("BmsRecordingStart fail. {0}", ai.hostName);
                    TraceLog.Error("NetAdapters", msg, exep);
                }
                throw new EnduraNetException(Properties.Resources.ErrNetCommWrite); 
            }
        }

        /// <summary>
        /// AdapterSetting finds hname and writes the time zone and clock, then only the parts of ns
        /// whose change flags are set, in this order: name, IP settings, Wi-Fi settings. A retry
        /// repeats every write of the attempt, including the ones that already went through.
        /// </summary>
        public void AdapterSetting(string hname, NetworkSetting ns)
        {
            bool isInfo = false;

            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();

            Exception exep = null;
            //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();
                try
                {
                    //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {
                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));


                    devTarget ttgt = null;
                    byte[] bdat;
                    while (true)
                    {
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        if (MdnsQue.Dequeue(out bdat))
                        {
                            ttgt = GetMdnsTarget(bdat, MdnsCash, hname);
                            if (ttgt != null)
                            {
                                break;
                            }
                        }
                    }

                    if (ttgt != null)
                    {
                        tm.Stop();

                        for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                        {
                            try
                            {
                                using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                {
                                    try
                                    {
                                        ens.Open(ttgt.address, bmsPort);
                                        ens.TimezoneWrite();
                                        ens.DaytimeWrite();
                                        // Each flag is tested on its own; with only IsWifiChanged
                                        // set, the session writes the time zone, the time and the
                                        // Wi-Fi settings.
                                        if (ns.IsCnamechanged == true)
                                        {
                                            ens.ChargerNameWrite(ns.cname);
                                        }
                                        if (ns.IsIpChanged == true)
                                        {
                                            ens.NetworkInfoWrite(ns);
                                        }
                                        if (ns.IsWifiChanged == true)
                                        {
                                            ens.WifiInfoWrite(ns);
                                        }
                                    }
                                    finally
                                    {
                                        ens.Close();
                                    }
                                }
                                exep = null;
                                isInfo = true;
                                break;

                            }
                            catch (Exception e)
                            {
                                exep = e;
                                isInfo = false;
                            }
                            System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);

                        }   //for(int i = 0; i < retry; i++)
                    }


                }
                catch (Exception ex)
                {
                    if (exep != null)
                    {
                        var msg = string.Format("AdapterSetting fail. {0}", hname);
                        TraceLog.Error("NetAdapters", msg, exep);
                    }
                    TraceLog.Error("NetAdapters", ex);
                    throw new EnduraNetException(Properties.Resources.ErrNetCommRead); 
                }
                finally
                {
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }
            if (isInfo == false)
            {
                if (exep != null)
                {
                    var msg = string.Format("AdapterSetting fail. {0}", hname);
                    TraceLog.Error("NetAdapters", msg, exep);
                }
                throw new EnduraNetException(Properties.Resources.ErrNetCommWrite);
            }
        }

        /// <summary>
        /// Finds ai's host and writes id as its charger name through the private overload, with
        /// retries. On success it rebuilds ai's view id from the refreshed name, model name and
        /// serial. It throws ErrNetCommWrite when the host is not found or every attempt fails, and
        /// ai keeps its old view id then.
        /// </summary>
        public void AdapterIdSetting(AdapterInfo ai, string id)
        {

            bool isRes = false;

            MdnsStop = false;
            MdnsReq = false;

            MdnsQue.Clear();
            MdnsCash.Clear();

            MdnsEvent.Reset();

            Exception exep = null;
            //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
            int cyc = 0;
            using (System.Timers.Timer tm = new System.Timers.Timer(BmsConfig.netAdapter.mdnsCyc))
            {
                tm.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    if (cyc < BmsConfig.netAdapter.mdnsRetry)
                    {
                        MdnsReq = true;
                        MdnsEvent.Set();
                    }
                    else
                    {
                        //規定のキャッシュシュ終了
                        tm.Stop();
                        MdnsStop = true;
                        MdnsEvent.Set();
                    }
                    cyc++;
                };
                tm.Start();
                try
                {

                    //ここはキャッシュが終了を通知されるまで情報を取得して終了する。
                    MdnsProc.StartBrowse(new Action<byte[]>((byte[] buff) =>
                    {

                        MdnsQue.Enqueue(buff);
                        MdnsEvent.Set();
                    }));


                    devTarget ttgt = null;
                    byte[] bdat;
                    while (true)
                    {
                        if (MdnsQue.Count == 0) MdnsEvent.WaitOne();

                        if (MdnsStop == true)
                        {
                            break;
                        }
                        if (MdnsReq == true)
                        {
                            MdnsProc.BrowseQuery();
                            MdnsReq = false;
                        }

                        if (MdnsQue.Dequeue(out bdat))
                        {
                            ttgt = GetMdnsTarget(bdat, MdnsCash, ai.hostName);
                            if (ttgt != null)
                            {
                                break;
                            }
                        }
                    }

                    if (ttgt != null)
                    {
                        // Stopping the timer here keeps the stop flag from being raised while the
                        // name write and read-back run.
                        tm.Stop();



                        for (int i = 0; i < BmsConfig.netAdapter.Retry; i++)
                        {
                            try
                            {
                                using (EnduraNetSession ens = new EnduraNetSession(BmsConfig.netAdapter.SocTimeout))
                                {
                                    try
                                    {
                                        // The private overload opens the session itself, so this
                                        // block only closes it.
                                        AdapterIdSetting(ens, ai, ttgt, id);
                                    }
                                    finally
                                    {
                                        ens.Close();
                                    }
                                }

                                exep = null;
                                isRes = true;
                                break;

                            }
                            catch (Exception e)
                            {
                                exep = e;
                                isRes = false;
                            }
                            System.Threading.Thread.Sleep(BmsConfig.netAdapter.RetryWait);

                        }   //for(int i = 0; i < retry; i++)
                    }



                }
                catch (Exception ex)
                {

                    if (exep != null)
                    {
                        var msg = string.Format("AdapterIdSettingAsync fail. {0}", ai.hostName);
                        TraceLog.Error("NetAdapters", msg, exep);
                    }

                    TraceLog.Error("NetAdapters", ex);
                    throw new EnduraNetException(Properties.Resources.ErrNetCommWrite); 
                }
                finally
                {
                    if (MdnsProc.IsOpend() > 0)
                    {
                        MdnsProc.closeBrowse();
                    }
                }
            }
            if (isRes == false)
            {
                if (exep != null)
                {
                    var msg = string.Format("AdapterIdSettingAsync fail. {0}", ai.hostName);
                    TraceLog.Error("NetAdapters", msg, exep);
                }
                TraceLog.Error("NetAdapters", exep);
                throw new EnduraNetException(Properties.Resources.ErrNetCommWrite); 
            }
            // Runs only after success and uses ai.Name as read back from the device, not id as
            // passed.
            ai.SetViewID(ai.Name, ai.ModelName, ai.SerialStr());
        }

        /// <summary>
        /// Clamps each channel's discharge power to DisPowMin..DisPowMax and its end voltage to
        /// DisEndVolMin..DisEndVolMax. It stores the results, with the channel id, in both the
        /// adapter setting and ai, then saves once. No device is contacted. chid, dispow and endvol
        /// must each have at least MaxChannel entries.
        /// </summary>
        public void ChannelSetting(AdapterInfo ai, string[] chid, byte[] dispow, byte[] endvol)
        {

            AdapterSetting ad = BmsConfig.AttachAdapterSetting(ai.hostName);

            for (int i = 0; i < ai.MaxChannel; i++)
            {
                byte chenvol = endvol[i];
                byte chdispo = dispow[i];

                // With DisPowMin 10 and DisPowMax 50, an input of 5 is stored as 10, 60 as 50, and
                // 30 unchanged; the end voltage is clamped the same way, so 100 with DisEndVolMin
                // 110 is stored as 110.
                if (chdispo < ai.DisPowMin)
                {
                    chdispo = (byte)ai.DisPowMin;
                }
                else if (chdispo > ai.DisPowMax)
                {
                    chdispo = (byte)ai.DisPowMax;
                }
                if (chenvol < ai.DisEndVolMin)
                {
                    chenvol = (byte)ai.DisEndVolMin;
                }
                else if (chenvol > ai.DisEndVolMax)
                {
                    chenvol = (byte)ai.DisEndVolMax;
                }
                ad.channels[i].Id = chid[i];
                ad.channels[i].DisPow = chdispo;
                ad.channels[i].EndVol = chenvol;

                ai.Channel[i].ChannelId = chid[i];
                ai.Channel[i].DisPow = chdispo;
                ai.Channel[i].DisEndVol = chenvol;
            }
            // The setting is saved once, after every channel has been set, so an exception part
            // way through the loop saves nothing, although ad and ai may already hold some new
            // values.
            BmsConfig.SaveAdapterSetting(ad);
        }

    }   //public class NetAdapters
}
