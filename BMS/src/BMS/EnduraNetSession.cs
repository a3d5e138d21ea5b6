/*
 * Talks to a networked charger over one TCP connection, using a framing where every message starts
 * with a six-byte header whose word at offset 4 is the payload length. Every reply's first word is
 * a result code, and nonzero means failure. Open connects with a timeout. Each public command then
 * builds its request bytes and passes them to Request, which writes them and reads until the whole
 * reply frame has arrived. The command checks the reply size and result code, then copies fields
 * into the caller's network-setting, charger, channel, battery or graph objects. Before any throw,
 * the failure is recorded in LastError, and in SockError for socket errors, so callers can read
 * the codes after catching.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.IO;
using System.Net;
using VALNORIX.Tools;

namespace BMS
{
    /// <summary>
    /// One instance owns one TcpClient and the state of the last operation. Commands run one
    /// request/reply pair at a time, and each reply is read fully before the command returns.
    /// </summary>
    public class EnduraNetSession : IDisposable
    {
        /// <summary>
        /// Created in the constructor and closed by Close, Cancel, Dispose and the finalizer.
        /// </summary>
        private TcpClient tClient;
        /// <summary>
        /// Receive chunk of 2048 bytes reused by every read; replies longer than this are gathered
        /// over several reads in streamRead.
        /// </summary>
        private byte[] rBuff;
        /// <summary>
        /// Timeout in milliseconds, applied separately to the connect and to every single write and
        /// read wait.
        /// </summary>
        private int time_out;
        /// <summary>
        /// Kept as text even when Open receives an IPAddress or IPEndPoint, because Connect
        /// reparses it and the timeout messages print it.
        /// </summary>
        private string destIP;
        private int destPort;
        /// <summary>
        /// Holds either a code set here (70002 connect, 70003 write, 70004 read, 70005 short reply,
        /// 80002 null reply) or the device's result word from offset 0 of the last reply.
        /// </summary>
        private int lastError;
        /// <summary>
        /// Socket error code from the last SocketException, or 0 when the failure was not a socket
        /// error.
        /// </summary>
        private int sockError;
        /// <summary>
        /// Set only by Cancel and exposed through IsCancel; nothing here reads it to stop an
        /// operation.
        /// </summary>
        private bool isCancel;

        /// <summary>
        /// Starts an asynchronous connect and waits at most time_out milliseconds for it. A parse
        /// failure, timeout or socket error all record 70002 and are rethrown. Only a
        /// SocketException also stores its error code.
        /// </summary>
        private void Connect()
        {
            IPAddress ipa;
            try
            {
                ipa = IPAddress.Parse(destIP);
            }
            catch (Exception e)
            {
                this.lastError = 70002;
                this.sockError = 0;
                throw e;
            }

            // BeginConnect with a blocking WaitOne gives the connect a timeout, which a plain
            // Connect call does not offer.
            IAsyncResult ar = tClient.BeginConnect(ipa, destPort, null, null);
            System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
            try
            {
                if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(time_out), false))
                {
                    throw new TimeoutException(string.Format("time out {0}:{1}", destIP, destPort));
                }

                // EndConnect completes the operation and raises any SocketException from the
                // attempt, so the catch below can record its code.
                tClient.EndConnect(ar);
            }
            catch (SocketException e)
            {
                this.lastError = 70002;
                this.sockError = e.ErrorCode;
                throw e;
            }
            catch (Exception e)
            {
                this.lastError = 70002;
                this.sockError = 0;
                throw e;
            }
            finally
            {
                // The wait handle is closed on every path, including timeout, so no handle is left
                // open per attempt.
                wh.Close();
            }
        }

        /// <summary>
        /// Blocking connect with no timeout, using the same error recording as Connect. Open calls
        /// Connect, not this method.
        /// </summary>
        private void Connect_()
        {
            try
            {
                IPAddress ipa = IPAddress.Parse(destIP);
                tClient.Connect(ipa, destPort);
            }
            catch (SocketException e)
            {
                this.lastError = 70002;
                this.sockError = e.ErrorCode;
                throw e;
            }
            catch (Exception e)
            {
                this.lastError = 70002;
                this.sockError = 0;
                throw e;
            }
        }

        private void Disconect()
        {
            tClient.Close();
        }

        /// <summary>
        /// Writes the whole request with the same begin/wait/end pattern as Connect. A timeout
        /// raises EnduraNetException, and any failure records 70003 before it is rethrown.
        /// </summary>
        private void streamWrite(NetworkStream ns, byte[] req)
        {

            IAsyncResult ar = ns.BeginWrite(req, 0, req.Length, null, null);
            System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
            try
            {
                if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(time_out), false))
                {
                    throw new EnduraNetException(string.Format("time out {0}:{1}", destIP, destPort));
                }
                ns.EndWrite(ar);
            }
            catch (SocketException e)
            {
                lastError = 70003;
                sockError = e.ErrorCode;
                throw e;
            }
            catch (Exception e)
            {
                this.lastError = 70003;
                this.sockError = 0;
                throw e;
            }
            finally
            {
                wh.Close();
            }
        }

        /// <summary>
        /// Reads until the frame is complete. The six-byte header's word at offset 4 gives the
        /// payload size, so the total expected is that word plus 6. For example, a header
        /// announcing 96 bytes makes the loop run until at least 102 bytes are gathered. A
        /// zero-byte read ends the loop early and returns what was gathered, and callers then
        /// reject the reply by its size. Timeouts and errors record 70004.
        /// </summary>
        private void streamRead(NetworkStream ns, out byte[] res)
        {
            try
            {
                int bytesRead;
                MemoryStream ms = new MemoryStream();
                try
                {
                    Int64 length = 0;
                    do
                    {
                        // Each read fills rBuff from its start, and the chunk is copied into the
                        // MemoryStream before the next read overwrites it.
                        IAsyncResult ar = ns.BeginRead(rBuff, 0, rBuff.Length, null, null);
                        System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
                        try
                        {
                            if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(time_out), false))
                            {
                                throw new EnduraNetException(string.Format("time out {0}:{1}", destIP, destPort));
                            }

                            bytesRead = ns.EndRead(ar);
                        }
                        finally
                        {
                            wh.Close();
                        }

                        // A read of zero bytes means the peer closed the connection, so waiting
                        // would never finish.
                        if (bytesRead == 0)
                            break;

                        ms.Write(this.rBuff, 0, bytesRead);

                        // The header may come over more than one read, so the expected size is
                        // taken from the bytes gathered once all six are there, and is not
                        // updated afterwards.
                        if (length == 0)
                        {
                            if (ms.Length >= 6)
                            {
                                // GetBuffer is used rather than ToArray to peek at the header
                                // without copying. Offset 4 is inside the first six bytes, which
                                // the check above guarantees are present.
                                length = cbuf.GetWord(ms.GetBuffer(), 4);
                                length += 6;
                            }
                        }
                    } while ((length == 0) || (length > ms.Length));

                    // Bytes that arrive beyond the expected length in the same chunk are kept in
                    // the result.
                    res = ms.ToArray();
                }
                finally
                {
                    if (ms != null)
                        ms.Dispose();
                }
            }
            catch (SocketException e)
            {
                this.lastError = 70004;
                this.sockError = e.ErrorCode;
                throw e;
            }
            catch (Exception e)
            {
                this.lastError = 70004;
                this.sockError = 0;
                throw e;
            }
        }

        /// <summary>
        /// Every command goes through this one write-then-read pair on the client's stream, so a
        /// reply is always matched to the request just sent.
        /// </summary>
        private void Request(byte[] req, out byte[] res)
        {
            NetworkStream ns = tClient.GetStream();

            streamWrite(ns, req);
            streamRead(ns, out res);
        }

        /// <summary>
        /// Both the explicit and the finalizer path just close the client.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            tClient.Close();
        }

        /// <summary>
        /// The argument is the timeout in milliseconds used for every connect, write and read wait.
        /// </summary>
        public EnduraNetSession(int to)
        {
            rBuffReset();
            this.tClient = new TcpClient();
            this.rBuff = new byte[2048];
            this.sockError = 0;
            this.lastError = 0;
            this.time_out = to;
            this.isCancel = false;
        }

        /// <summary>
        /// Closes the client if the object is dropped without Dispose.
        /// </summary>
        ~EnduraNetSession()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        public int LastError
        {
            get
            {
                return this.lastError;
            }
        }
        public int SockError
        {
            get
            {
                return this.sockError;
            }
        }

        public bool IsCancel
        {
            get
            {
                return this.isCancel;
            }
        }

        /// <summary>
        /// Replaces the receive buffer with a new 2048-byte array. Nothing outside a read uses its
        /// contents.
        /// </summary>
        public void rBuffReset()
        {
            this.rBuff = new byte[2048];
        }

        public int TimeOut
        {
            get
            {
                return this.time_out;
            }
            set
            {
                this.time_out = value;
            }
        }

        /// <summary>
        /// Each Open overload stores the target and then calls Connect, which turns the stored text
        /// back into an address.
        /// </summary>
        public void Open(string ipaddr, int port)
        {
            this.destIP = ipaddr;
            this.destPort = port;
            Connect();
        }
        public void Open(IPAddress ipaddr, int port)
        {
            this.destIP = ipaddr.ToString();
            this.destPort = port;
            Connect();
        }
        public void Open(IPEndPoint ipendp)
        {
            this.destIP = ipendp.Address.ToString();
            this.destPort = ipendp.Port;
            Connect();
        }

        /// <summary>
        /// Records the cancel and closes the connection, so later requests on this session cannot
        /// use it.
        /// </summary>
        public void Cancel()
        {
            this.isCancel = true;
            Disconect();
        }

        public void Close()
        {
            Disconect();
        }

        /// <summary>
        /// Reads the Wi-Fi settings. The 96-byte payload requested in bytes 4-5 gives a 102-byte
        /// reply, holding a 32-byte SSID field at 6 and a 64-byte password field at 38 (38 + 64 =
        /// 102). WifiInfoWrite uses the same layout.
        /// </summary>
        public void WifiInfoRead(VALNORIX.EnduraDevice.NetworkSetting ns)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x0b; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x60; req[5] = 0x00;

            Request(req, out res);

            // The same checks follow every request in this class: a null reply, then a reply
            // shorter than header plus requested payload (70005), then a nonzero result word,
            // which is kept in lastError as the device's code.
            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read wifiinfo fail.");
            }

            if (res.Length < 102)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read wifiinfo packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read wifiinfo fail. result:{0}", this.lastError));
            }

            ns.ssid = cbuf.GetString(res, 6, 32);
            ns.password = cbuf.GetString(res, 38, 64);

            return;
        }

        /// <summary>
        /// Reads the wired network settings from a 50-byte payload. The address, netmask, gateway
        /// and DNS fields are four bytes each from offset 18, followed by the DHCP byte at 34.
        /// NetworkInfoWrite sends the same offsets.
        /// </summary>
        public void NetworkInfoRead(VALNORIX.EnduraDevice.NetworkSetting ns)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x0E; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x32; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read netinfo fail.");
            }

            if (res.Length < 56)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read netinfo packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read netinfo fail. result:{0}", this.lastError));
            }

            if (true)
            {
                ns.ipaddr[0] = res[18];
                ns.ipaddr[1] = res[19];
                ns.ipaddr[2] = res[20];
                ns.ipaddr[3] = res[21];

                ns.netmask[0] = res[22];
                ns.netmask[1] = res[23];
                ns.netmask[2] = res[24];
                ns.netmask[3] = res[25];

                ns.geteway[0] = res[26];
                ns.geteway[1] = res[27];
                ns.geteway[2] = res[28];
                ns.geteway[3] = res[29];

                ns.dns[0] = res[30];
                ns.dns[1] = res[31];
                ns.dns[2] = res[32];
                ns.dns[3] = res[33];

                ns.dhcp = res[34];
            }

            return;
        }

        /// <summary>
        /// Reads charger identity from a 48-byte payload (54-byte reply). The serial and the name
        /// each have a length byte just before their text, and the lengths are clamped to 13 and 16
        /// so the reads stay inside the checked 54 bytes (37 + 16 = 53).
        /// </summary>
        public void ChargerInfoRead(VALNORIX.EnduraDevice.devTarget target)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x14; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x30; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {

                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read chinfo fail.");
            }

            if (res.Length < 54)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read chinfo packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read chinfo fail. result:{0}", this.lastError));
            }

            int len;

            len = (int)cbuf.GetByte(res, 6);

            if (len > 13)
                len = 13;

            target.serial = cbuf.GetSerialStr(res, 7, len);

            target.productId = cbuf.GetWord(res, 20);

            target.maxCh = cbuf.GetWord(res, 22);

            // The version high byte sits after the low byte in the reply, at 25 and 24.
            target.ver_h = cbuf.GetByte(res, 25);
            target.ver_l = cbuf.GetByte(res, 24);
            target.manudate = cbuf.GetWord(res, 30);

            len = (int)cbuf.GetByte(res, 36);

            if (len > 16)
                len = 16;

            target.chargerName = cbuf.GetString(res, 37, len);

            return;
        }

        /// <summary>
        /// Sends the channel number in header byte 2 with no payload. The reply only carries the
        /// result word.
        /// </summary>
        public void SelectChannel(Byte ch)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x56; req[1] = 0x00; req[2] = ch; req[3] = 0x00; req[4] = 0x00; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("chselect fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("chselect packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("chselect fail. result:{0}", this.lastError));
            }

            return;
        }

        /// <summary>
        /// Same as the one-argument overload but with a one-byte payload. Any logtype above 1 is
        /// sent as 1, so only 0 or 1 reaches the device.
        /// </summary>
        public void SelectChannel(Byte ch, byte logtype)
        {
            if (logtype > 1)
                logtype = 1;

            byte[] res;
            byte[] req = new Byte[7];

            req[0] = 0x56; req[1] = 0x00; req[2] = ch; req[3] = 0x00; req[4] = 0x01; req[5] = 0x00; req[6] = logtype;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("chselect fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("chselect packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("chselect fail. result:{0}", this.lastError));
            }

            return;
        }

        /// <summary>
        /// Decodes channel state from a 28-byte payload. Byte 23 sets Disbox: exactly 221 gives 0,
        /// and any other value gives 1. Byte 28 maps to a VmcStat and to whether BMS recording is
        /// on. When that first mapping gives Wait, byte 29 may raise it to Charge or Complite. For
        /// example, byte 28 = 1 and byte 29 = 4 end as Charge with IsBmsRec false.
        /// </summary>
        public void ChannelStatusRead(ChannelInfo ci)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x1b; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x1c; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read chstat fail.");
            }

            if (res.Length < 34)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read chstat packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read chstat fail. result:{0}", this.lastError));
            }

            if ((int)cbuf.GetByte(res, 23) == 221) // discharge box
                ci.Disbox = 0;
            else
                ci.Disbox = 1;

            Byte ch_mode;

            ch_mode = cbuf.GetByte(res, 28);
            switch (ch_mode)
            {
                // Modes 2 and 7 both map to Charge without recording, while mode 3 is Charge with
                // recording. Unknown values fall to None.
                case 0x0001:
                    ci.VmcStat = _VmcStat.Wait;
                    ci.IsBmsRec = false;
                    break;
                case 0x002:
                    ci.VmcStat = _VmcStat.Charge;
                    ci.IsBmsRec = false;
                    break;
                case 0x003:
                    ci.VmcStat = _VmcStat.Charge;
                    ci.IsBmsRec = true;
                    break;
                case 0x0004:
                    ci.VmcStat = _VmcStat.Discharge;
                    ci.IsBmsRec = true;
                    break;
                case 0x0005:
                    ci.VmcStat = _VmcStat.ChargeLast;
                    ci.IsBmsRec = true;
                    break;
                case 0x0006:
                    ci.VmcStat = _VmcStat.Complite;
                    ci.IsBmsRec = false;
                    break;
                case 0x0007:
                    ci.VmcStat = _VmcStat.Charge;
                    ci.IsBmsRec = false;
                    break;
                default:
                    ci.VmcStat = _VmcStat.None;
                    ci.IsBmsRec = false;
                    break;
            }

            // IsBmsRec keeps the false set for mode 1, even when the second byte upgrades the
            // status.
            if (ci.VmcStat == _VmcStat.Wait)
            {
                ch_mode = cbuf.GetByte(res, 29);
                switch (ch_mode)
                {
                    case 0x0003:
                    case 0x0004:
                    case 0x0005:
                    case 0x0006:
                        ci.VmcStat = _VmcStat.Charge;
                        break;
                    case 0x0009:
                        ci.VmcStat = _VmcStat.Complite;
                        break;
                    default:
                        ci.VmcStat = _VmcStat.Wait;
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the same request as LogHeaderRead but only updates BmsStat from the record count
        /// at offset 10. The value is 0x40 when records exist while discharging with BMS recording,
        /// 0x80 for records in any other state, and 0 with no records. ChannelStatusRead must run
        /// first for VmcStat and IsBmsRec to reflect this channel.
        /// </summary>
        public void LogHeaderForChannelRead(ChannelInfo ci)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x28; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0xde; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read loghead fail.");
            }

            if (res.Length < 228)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read loghead packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read loghead fail. result:{0}", this.lastError));
            }

            UInt16 count_;

            count_ = cbuf.GetWord(res, 10);

            if (count_ > 0)
            {
                if (ci.VmcStat == _VmcStat.Discharge && ci.IsBmsRec)
                    ci.BmsStat = 0x40;
                else
                    ci.BmsStat = 0x80;
            }
            else
            {
                ci.BmsStat = 0;
            }
            return;
        }

        public void BatteryStatusRead(ChannelInfo ci)
        {

        }

        /// <summary>
        /// Copies the type-1 battery fields from the battery-data reply, with the date and count
        /// words read big-endian. Three discharge records of 5 bytes start at 67 (67, 72, 77), and
        /// three charge records of 5 bytes start at 82. The Battery arrays must already hold at
        /// least three elements.
        /// </summary>
        private void BatteryIbDataRead(byte[] res, ValnorixDigitalInfo Battery)
        {
            Battery.Cyc = cbuf.GetWord(res, 44, cbuf.Endian.Big);
            Battery.Rcap = res[31];
            Battery.Ffcdate.date = cbuf.GetWord(res, 120, cbuf.Endian.Big);
            // One byte carries the version as two nibbles, so 0x23 gives VersionH 2 and VersionL
            // 3.
            Battery.VersionH = (Byte)((res[56] >> 4) & 0x0F);
            Battery.VersionL = (Byte)(res[56] & 0x0F);
            Battery.Lot[0] = res[47];
            Battery.Lot[1] = res[48];
            Battery.Lot[2] = res[49];
            Battery.Lot[3] = res[50];
            Battery.UserID[0] = res[122];
            Battery.UserID[1] = res[123];
            Battery.UserID[2] = res[124];
            Battery.UserID[3] = res[125];
            Battery.UserID[4] = res[126];
            Battery.NominalCap = res[46];
            Battery.InitialCap = res[57];

            int pos = 67;
            for (int i = 0; i < 3; i++)
            {
                Battery.DisRec[i].idate.date = cbuf.GetWord(res, pos, cbuf.Endian.Big);
                Battery.DisRec[i].load = res[pos + 2];
                Battery.DisRec[i].time = res[pos + 3];
                Battery.DisRec[i].itemp.temp = res[pos + 4];

                pos += 5;
            }
            pos = 82;
            for (int i = 0; i < 3; i++)
            {
                Battery.ChgRec[i].idate.date = cbuf.GetWord(res, pos, cbuf.Endian.Big);
                Battery.ChgRec[i].cur = res[pos + 2];
                Battery.ChgRec[i].time = res[pos + 3];
                Battery.ChgRec[i].itemp.temp = res[pos + 4];
                pos += 5;
            }
            Battery.MinVolCnt.idate.date = cbuf.GetWord(res, 97, cbuf.Endian.Big);
            Battery.MinVolCnt.count = res[99];
            Battery.MinVol.idate.date = cbuf.GetWord(res, 100, cbuf.Endian.Big);
            Battery.MinVol.vol = res[102];
            Battery.HiLoadCnt = cbuf.GetWord(res, 65, cbuf.Endian.Big);
            Battery.HiLoadRec.idate.date = cbuf.GetWord(res, 103, cbuf.Endian.Big);
            Battery.HiLoadRec.vol = res[105];
            Battery.HiLoadRec.cur = res[106];
            Battery.HiLoadRec.itemp.temp = res[107];
            Battery.LoTemp.idate.date = cbuf.GetWord(res, 108, cbuf.Endian.Big);
            Battery.LoTemp.itemp.temp = res[110];
            Battery.HiTemp.idate.date = cbuf.GetWord(res, 111, cbuf.Endian.Big);
            Battery.HiTemp.itemp.temp = res[113];
            Battery.MaxPower = res[37];

            Battery.CellTemp.temp = res[30];
        }

        /// <summary>
        /// Converts a capacity word by mode bit 15. When it is set, the capacity is scap / 100, so
        /// 4500 gives 45. When it is clear, the capacity is scap * dvol / 1000000, so 4500 and
        /// 12000 give 54. Both inputs are 16-bit words, so their product fits in 32 bits.
        /// </summary>
        uint sbd_to_valnorix_capacity(UInt16 bmode, UInt32 dvol, UInt32 scap)
        {
            uint cap;
            if ((bmode & 0x8000) != 0)
            {
                cap = (UInt16)(scap / 100);
            }
            else
            {
                cap = ((scap * dvol) / 1000000);
            }
            return cap;
        }

        /// <summary>
        /// Fills the type-2 battery fields. The mode word at 30 and the voltage word at 74 control
        /// how the capacity words at 54 and 56 are converted, and the results are clamped to 0xFF
        /// for byte fields. CellTemp is cleared and the raw temperature word goes into sbTemp_k
        /// instead.
        /// </summary>
        private void BatterySbDataRead(byte[] res, ValnorixDigitalInfo Battery)
        {
            UInt16 bmode;
            UInt32 dvol;
            UInt32 scap;
            UInt32 cap;
            UInt32 temp;

            bmode = cbuf.GetWord(res, 30);
            dvol = cbuf.GetWord(res, 74);
            scap = cbuf.GetWord(res, 54);

            cap = sbd_to_valnorix_capacity(bmode, dvol, scap);

            if (cap < 255)
                Battery.Rcap = (byte)cap;
            else
                Battery.Rcap = 0xFF;

            // The word at 72 fills InitialCap when mode bit 15 is set and NominalCap otherwise,
            // rounded to hundreds. For example, 4550 gives (4550 + 50) / 100 = 46. Values under
            // 100 zero both fields.
            scap = cbuf.GetWord(res, 72);

            if (scap >= 100)
            {
                if ((bmode & 0x8000) != 0)
                {
                    Battery.InitialCap = (byte)((scap + 50) / 100);
                    Battery.NominalCap = 0;
                }
                else
                {
                    Battery.InitialCap = 0;
                    Battery.NominalCap = (byte)((scap + 50) / 100);
                }
            }
            else
            {
                Battery.InitialCap = 0;
                Battery.NominalCap = 0;
            }


            scap = cbuf.GetWord(res, 56);

            cap = sbd_to_valnorix_capacity(bmode, dvol, scap);

            if (cap < 255)
                Battery.MaxPower = (byte)cap;
            else
                Battery.MaxPower = 0xFF;

            temp = cbuf.GetWord(res, 40);

            Battery.sbTemp_k = (ushort)temp;

            Battery.CellTemp = null;
            return;
        }

        /// <summary>
        /// Creates a one-entry CellVoltages the first time, then refreshes its four cell words at
        /// 146 to 153 and recomputes the extremes with MaxMin. The last word ends at byte 153,
        /// which is why BatteryDataRead requires 154 bytes.
        /// </summary>
        private void BatteryCellDataRead(byte[] res, ValnorixDigitalInfo Battery)
        {
            if (Battery.vcells == null)
                Battery.vcells = new CellVoltages(1);

            Battery.vcells[0].v1 = cbuf.GetWord(res, 146);
            Battery.vcells[0].v2 = cbuf.GetWord(res, 148);
            Battery.vcells[0].v3 = cbuf.GetWord(res, 150);
            Battery.vcells[0].v4 = cbuf.GetWord(res, 152);

            Battery.vcells[0].MaxMin();
        }

        /// <summary>
        /// Runs two exchanges: a request with no payload that only checks the result, then a pause
        /// of wait milliseconds, then a read of a 148-byte battery payload. The reply decides the
        /// battery type (0, 1 or 2), serial, product id and model name. If any of these differ from
        /// what ci holds, ci.Battery is replaced by a new object, and then the type-specific fields
        /// are copied into it.
        /// </summary>
        public void BatteryDataRead(ChannelInfo ci, int wait)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x4e; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x00; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read batdata req fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read batdata req packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read batdata req fail. result:{0}", this.lastError));
            }

            // The pause between the two requests lasts whatever the caller passes as wait.
            System.Threading.Thread.Sleep(wait);

            req[0] = 0x18; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x94; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read batdata fail.");
            }

            if (res.Length < 154)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read batdata packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read batdata fail. result:{0}", this.lastError));
            }

            // vendor info
            Byte vmt;

            vmt = cbuf.GetByte(res, 6);
            // Only types 1 and 2 are recognised; any other value is treated as 0, which reads no
            // battery fields.
            if (vmt != 0x01 && vmt != 0x02)
                vmt = 0x00;

            cbuf.GetByte(res, 7);

            string serial = "";

            Byte len;

            // The serial is length-prefixed at 8 with its text at 9, and the length is clamped to
            // 15. A serial that starts with "UN_", is all digits, or equals "Unknown" counts as no
            // serial.
            len = cbuf.GetByte(res, 8);

            if (len > 15)
                len = 15;

            if (len > 0)
            {
                serial = cbuf.GetSerialStr(res, 9, len);
                if (serial.StartsWith("UN_"))
                    serial = "";
                else if (serial.All(char.IsDigit))
                    serial = "";
                else if (serial == "Unknown")
                    serial = "";
            }

            // A type-1 battery without a serial gets one built from bytes 51 to 54. When byte 51
            // is not printable ASCII it is dropped and "00" is appended, so 0x05 0x12 0x34 0x56
            // gives "12345600".
            if (serial == "" && vmt == 0x01)
            {
                if (res[51] >= 0x20 && res[51] <= 0x7e)
                {
                    serial = String.Format("{0:x2}{1:x2}{2:x2}{3:x2}", Convert.ToChar(res[51]), res[52], res[53], res[54]);
                }
                else
                {
                    serial = String.Format("{0:x2}{1:x2}{2:x2}00", res[52], res[53], res[54]);
                }
            }

            Byte pid = 0;

            // A type-1 battery whose product id byte is 0 is demoted to type 0, so none of its
            // data is read.
            if (vmt == 0x01)
            {
                pid = cbuf.GetByte(res, 55);
                if (pid == 0)
                    vmt = 0x00;
            }

            string name = "";

            // For type 2 the model name is length-prefixed at 98. The names DUO-95 and DUO-150
            // force invalidSerial even when a serial was read.
            if (vmt == 0x02)
            {
                len = cbuf.GetByte(res, 98);
                if (len > 15)
                    len = 15;

                name = cbuf.GetSerialStr(res, 99, len);

                if (name == "DUO-95" || name == "DUO-150")
                {
                    serial = ProductInfo.invalidSerial;
                }

                // Without a serial, a maker string "VALNORIX" at 83 together with a name other than
                // "Unknown" still gets invalidSerial. Anything else clears both name and serial,
                // and no type-2 data is read below.
                if(serial == "")
                {
                    len = cbuf.GetByte(res, 82);
                    if (len > 15)
                        len = 15;
                    if (cbuf.GetSerialStr(res, 83, len) == "VALNORIX" && name != "Unknown")
                        serial = ProductInfo.invalidSerial;
                    else
                    {
                        name = "";
                        serial = "";
                    }
                }

                if(name != "")
                    name = name.TrimEnd('_');
            }


            // The cached battery is kept only when type, serial, product id and name all match the
            // reply. Otherwise it is dropped, so stale history is not merged into another
            // battery's object.
            if(ci.Vmt != vmt)
            {
                ci.Battery = null;
            }
            else if(ci.Battery.SerialString != serial)
            {
                ci.Battery = null;
            }
            else if(ci.Battery.Pid != pid)
            {
                ci.Battery = null;
            }
            else if(ci.Battery.ModelName != name)
            {
                ci.Battery = null;
            }

            if (ci.Battery == null)
            {
                ci.Vmt = vmt;
                ci.Battery = new ValnorixDigitalInfo();
                ci.Battery.SerialString = serial;
                ci.Battery.Pid = pid;
                ci.Battery.ModelName = name;
            }

            // Type 2 is read only with a serial, which includes invalidSerial. Afterwards ci.Vmt
            // is set to 1.
            if (ci.Vmt == 2)
            {
                if (serial != "")
                {
                    ci.TimeLeft = cbuf.GetWord(res, 62);
                    BatterySbDataRead(res, ci.Battery);
                    BatteryCellDataRead(res, ci.Battery);

                    ci.Vmt = 1;
                }
            }
            else if(ci.Vmt == 1)
            {
                BatteryIbDataRead(res, ci.Battery);
                BatteryCellDataRead(res, ci.Battery);
            }
        }

        /// <summary>
        /// Reads the type-1 header fields from the log header. These sit 64 bytes further on than
        /// the same fields in the battery-data reply: Pid at 119 against 55, the version nibbles at
        /// 120 against 56, and the ffc date, big-endian, at 184 against 120.
        /// </summary>
        private void LogHeaderIbRead(byte[] res, GraphInfo gi)
        {
            gi.Pid = cbuf.GetByte(res, 119);
            Byte ver = cbuf.GetByte(res, 120);
            gi.VersionH = (Byte)((ver >> 4) & 0x0F);
            gi.VersionL = (Byte)(ver & 0x0F);
            gi.initialCap = cbuf.GetByte(res, 121);
            gi.ffcdate.date = cbuf.GetWord(res, 184, cbuf.Endian.Big);
        }

        /// <summary>
        /// Type-2 counterpart of the capacity conversion in BatterySbDataRead, using the mode,
        /// voltage and capacity words at 94, 138 and 136. These are again 64 bytes on from 30, 74
        /// and 72. The type-2 header has no ffc date or product id, so both are zeroed.
        /// </summary>
        private void LogHeaderSbRead(byte[] res, GraphInfo gi)
        {
            UInt16 bmode;
            UInt32 dvol;
            UInt32 scap;
            UInt32 cap;

            bmode = cbuf.GetWord(res, 94);
            dvol = cbuf.GetWord(res, 138);
            scap = cbuf.GetWord(res, 136);

            cap = sbd_to_valnorix_capacity(bmode, dvol, scap);

            if (cap < 255)
                gi.initialCap = (byte)cap;
            else
                gi.initialCap = 0xFF;

            gi.ffcdate.date = 0;
            gi.Pid = 0;
            return;
        }

        /// <summary>
        /// Reads the 222-byte log header for channel ch of the adapter and sets that channel's
        /// BmsStat the way LogHeaderForChannelRead does. With no records it returns null. Otherwise
        /// it returns a GraphInfo sized for the record count, with interval, serial, product data
        /// and capacity filled, ready for LogRecRead.
        /// </summary>
        public GraphInfo LogHeaderRead(AdapterInfo ai, Int32 ch)
        {
            byte[] res;
            byte[] req = new Byte[6];

            req[0] = 0x28; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0xde; req[5] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read loghead fail.");
            }

            if (res.Length < 228)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read loghead packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read loghead fail. result:{0}", this.lastError));
            }

            ChannelInfo ci = ai.Channel[ch];

            UInt16 count_;

            count_ = cbuf.GetWord(res, 10);

            if (count_ > 0)
            {
                if (ci.VmcStat == _VmcStat.Discharge && ci.IsBmsRec)
                    ci.BmsStat = 0x40;
                else
                    ci.BmsStat = 0x80;
            }
            else
            {
                ci.BmsStat = 0;
            }

            if (count_ == 0)
            {
                return null;
            }

            GraphInfo gi = new GraphInfo(count_, ai.hostName, ch);

            // The sampling interval byte is later used by LogRecRead to turn summed power into
            // capacity.
            gi.interval = cbuf.GetByte(res, 24);
            Byte bts;
            int len;

            UInt16 vmt = cbuf.GetByte(res, 70);
            bts = cbuf.GetByte(res, 71);

            // Serial handling matches BatteryDataRead, shifted by 64 bytes (72, 73, 115 to 118).
            // Here, though, a missing serial becomes noDigiSerial instead of an empty string.
            string serial = "";
            len = (int)cbuf.GetByte(res, 72);
            if (len > 15)
                len = 15;
            if (len > 0)
            {
                serial = cbuf.GetSerialStr(res, 73, len);
                if (serial.StartsWith("UN_"))
                    serial = "";
                else if (serial.All(char.IsDigit))
                    serial = "";
                else if (serial == "Unknown")
                    serial = "";
            }
            if (vmt == 0x01 && serial == "")
            {
                if (res[115] >= 0x20 && res[115] <= 0x7e)
                {
                    serial = String.Format("{0:x2}{1:x2}{2:x2}{3:x2}", Convert.ToChar(res[115]), res[116], res[117], res[118]);
                }
                else
                {
                    serial = String.Format("{0:x2}{1:x2}{2:x2}00", res[116], res[117], res[118]);
                }
            }
            if (serial == "")
            {
                gi.SerialString = ProductInfo.noDigiSerial;
            }
            else
            {
                gi.SerialString = serial;
            }
            // A type-2 header with either the DUO names or the maker string "VALNORIX" at 146
            // upgrades a missing serial to invalidSerial. Any type-2 header that ends with a
            // serial is finished by LogHeaderSbRead and returned here.
            if (vmt == 0x02)
            {
                string name = "";
                len = (int)cbuf.GetByte(res, 162);
                if (len > 15)
                    len = 15;

                name = cbuf.GetSerialStr(res, 163, len);
                if (name == "DUO-95" || name == "DUO-150")
                {
                    if (gi.SerialString == ProductInfo.noDigiSerial)
                        gi.SerialString = ProductInfo.invalidSerial;
                }

                len = (int)cbuf.GetByte(res, 146);
                if (len > 15)
                    len = 15;
                serial = cbuf.GetSerialStr(res, 147, len);
                if (serial == "VALNORIX" && gi.SerialString == ProductInfo.noDigiSerial)
                    gi.SerialString = ProductInfo.invalidSerial;

                if (name != "")
                    name = name.TrimEnd('_');

                if (gi.SerialString != ProductInfo.noDigiSerial)
                {
                    LogHeaderSbRead(res, gi);
                    gi.ModelName = name;
                    return gi;
                }
            }
            // Type 0, and type 2 still without a serial, return a GraphInfo marked as having no
            // digital data.
            if (vmt != 0x01)
            {
                gi.ffcdate.date = 0;
                gi.Pid = 0;
                gi.SerialString = ProductInfo.noDigiSerial;
                return gi;
            }

            LogHeaderIbRead(res, gi);
            // A type-1 header with product id 0 is also marked as having no digital data, which
            // matches the demotion in BatteryDataRead.
            if (gi.Pid == 0)
            {
                gi.ffcdate.date = 0;
                gi.Pid = 0;
                gi.SerialString = ProductInfo.noDigiSerial;
            }

            return gi;
        }

        /// <summary>
        /// Fetches the gi.rec_count records in pages of at most 14 records of 18 bytes (252 bytes,
        /// which fits the one-byte length). The start index goes in header bytes 2-3, low byte
        /// first. Voltage and the absolute value of the signed current are stored per record. Power
        /// is summed, and capacity is accumulated per sample using the interval. progress receives
        /// the percentage after each page and finally 100.
        /// </summary>
        public GraphInfo LogRecRead(GraphInfo gi, ChannelInfo ci, Action<int> progress = null)
        {
            int pos = 0;

            double cap = 0;
            double pow = 0;

            while (gi.rec_count > pos)
            {
                int num;

                num = gi.rec_count - pos;
                if (num > 14)
                    num = 14;

                byte[] res;
                Byte len = (Byte)(num * 18);

                byte[] req = new Byte[6];

                req[0] = 0x29; req[1] = 0x00;
                // For example, pos = 300 is sent as 0x2C then 0x01.
                req[2] = (Byte)(pos); req[3] = (Byte)(pos >> 8);
                req[4] = len; req[5] = 0x00;

                Request(req, out res);

                if (res == null)
                {
                    if (this.lastError == 0)
                        this.lastError = 80002;

                    throw new EnduraNetException("read logrec fail.");
                }

                if (res.Length < 6 + len)
                {
                    this.lastError = 70005;
                    throw new EnduraNetException("read logrec packe size fail.");
                }

                this.lastError = (int)cbuf.GetWord(res, 0);
                if (this.lastError != 0)
                {
                    throw new EnduraNetException(string.Format("read logrec fail. result:{0}", this.lastError));
                }

                for (int i = 0; i < num; i++)
                {
                    int vol;
                    Int16 cur_;
                    int cur;

                    vol = cbuf.GetWord(res, (i * 18) + 6);

                    // Current is read as a signed word and stored as its magnitude, so charge and
                    // discharge samples add up the same way.
                    cur_ = (Int16)cbuf.GetWord(res, (i * 18) + 6 + 2);
                    if (cur_ < 0)
                        cur = cur_ * -1;
                    else
                        cur = cur_;

                    gi.gRec.vol[pos + i] = vol;
                    gi.gRec.cur[pos + i] = cur;
                    gi.gRec.ana[pos + i] = 0;

                    double c = cur / 1000.0;
                    double v = vol / 1000.0;
                    double p = c * v;

                    pow += p;

                    // Each sample adds power divided by the samples per hour, 3600 / interval.
                    // With an interval of 10 seconds and p = 12.0, that adds 12.0 / 360 = 0.0333.
                    cap += (p) / (3600 / gi.interval);

                }
                pos += num;
                if (progress != null)
                {
                    int per;

                    // For example, after two pages of a 40-record log, pos is 28 and the
                    // percentage is 28 * 100 / 40 = 70.
                    per = (pos * 100) / gi.rec_count;
                    progress(per);
                }
            }

            if (progress != null)
                progress(100);

            // Load and capacity are written only when gi is not the channel's current Graph
            // object. Load is the mean of the per-sample power, and capacity is the sum scaled by
            // 10 and truncated to an int.
            if (gi != ci.Graph)
            {
                gi.load = pow / gi.rec_count;
                cap = cap * 10.0;
                gi.capacity = (int)cap;
            }
            return gi;
        }
        /// <summary>
        /// Sends the local UTC offset in minutes with its sign flipped, as two bytes, low byte
        /// first. UTC+9 gives 540, which becomes -540 = 0xFDE4 and is sent as 0xE4 then 0xFD.
        /// </summary>
        public void TimezoneWrite()
        {
            TimeSpan ts = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            Int16 tzone;

            tzone = (Int16)ts.TotalMinutes;
            tzone = (Int16)(tzone * -1);
            byte[] res;
            byte[] req = new Byte[8];

            req[0] = 0x35; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x02; req[5] = 0x00;
            req[6] = (Byte)(tzone & 0xFF);
            req[7] = (Byte)(tzone >> 8);

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("tzone write fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("tzone write size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("tzone write fail. result:{0}", this.lastError));
            }

            return;
        }

        /// <summary>
        /// Sends the local time as six bytes, in the order second, minute, hour, day, month, then
        /// the year minus 1980 in one byte.
        /// </summary>
        public void DaytimeWrite()
        {
            DateTime dt = DateTime.Now;
            byte[] res;
            byte[] req = new Byte[12];

            req[0] = 0x44; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x06; req[5] = 0x00;

            req[6] = (Byte)(dt.Second);
            req[7] = (Byte)(dt.Minute);
            req[8] = (Byte)(dt.Hour);
            req[9] = (Byte)(dt.Day);
            req[10] = (Byte)(dt.Month);
            req[11] = (Byte)(dt.Year - 1980);

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("daytime write fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("daytime write size fail.");
            }


            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("daytime write fail. result:{0}", this.lastError));
            }

            return;
        }

        /// <summary>
        /// Sends the name as ASCII, cut to 16 bytes, behind its own length byte, so the payload
        /// length is the name length plus one. For example, "CH-A" gives len 4, an 11-byte request
        /// and a payload length of 5.
        /// </summary>
        public void ChargerNameWrite(string name)
        {
            Byte[] n = System.Text.Encoding.ASCII.GetBytes(name);
            Int32 len = n.Length;

            if (len > 16)
                len = 16;

            byte[] res;
            byte[] req = new Byte[7 + len];

            req[0] = 0x54; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00;
            req[4] = (Byte)(len + 1); req[5] = 0x00;

            req[6] = (Byte)len;

            for (int i = 0; i < len; i++)
            {
                req[7 + i] = n[i];
            }

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("read chgname fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("read chgname packe size fail.");
            }


            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("read chgname fail. result:{0}", this.lastError));
            }

            return;
        }

        /// <summary>
        /// Sends the network settings at the same offsets NetworkInfoRead decodes (18 to 34) in a
        /// 50-byte payload. Every byte that is not set stays zero.
        /// </summary>
        public void NetworkInfoWrite(VALNORIX.EnduraDevice.NetworkSetting ns)
        {
            byte[] res;
            byte[] req = new Byte[56];

            // Bytes 2 and 3 carry fixed values in this request only.
            req[0] = 0x3D; req[1] = 0x00; req[2] = 0xAA; req[3] = 0x55; req[4] = 0x32; req[5] = 0x00;

            req[18] = ns.ipaddr[0];
            req[19] = ns.ipaddr[1];
            req[20] = ns.ipaddr[2];
            req[21] = ns.ipaddr[3];

            req[22] = ns.netmask[0];
            req[23] = ns.netmask[1];
            req[24] = ns.netmask[2];
            req[25] = ns.netmask[3];

            req[26] = ns.geteway[0];
            req[27] = ns.geteway[1];
            req[28] = ns.geteway[2];
            req[29] = ns.geteway[3];

            req[30] = ns.dns[0];
            req[31] = ns.dns[1];
            req[32] = ns.dns[2];
            req[33] = ns.dns[3];

            req[34] = ns.dhcp;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("net write fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("net write packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("net write fail. result:{0}", this.lastError));
            }
        }

        /// <summary>
        /// Builds the 96-byte Wi-Fi payload in the layout WifiInfoRead uses. The SSID is cut to 31
        /// bytes so its zero terminator still fits in the 32-byte field ending at 37. The password
        /// is cut to 63 bytes so its terminator lands at most at 101, the last byte of the request.
        /// </summary>
        public void WifiInfoWrite(VALNORIX.EnduraDevice.NetworkSetting ns)
        {
            byte[] res;
            byte[] req = new Byte[6 + 96];

            req[0] = 0x39; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x60; req[5] = 0x00;

            Byte[] s;
            Int32 slen;

            s = null;
            slen = 0;
            if (ns.ssid != "")
            {
                s = System.Text.Encoding.ASCII.GetBytes(ns.ssid);
                slen = s.Length;

                if (slen > 31)
                    slen = 31;
            }
            if (slen > 0)
            {
                for (int i = 0; i < slen; i++)
                {
                    req[6 + i] = s[i];
                }
            }
            // For an empty SSID this writes the terminator at byte 6.
            req[6 + slen] = 0x00;

            Byte[] p;
            Int32 plen;

            p = null;
            plen = 0;
            if (ns.password != "")
            {
                p = System.Text.Encoding.ASCII.GetBytes(ns.password);
                plen = p.Length;
                if (plen > 63)
                    plen = 63;
            }
            if (plen > 0)
            {
                for (int i = 0; i < plen; i++)
                {
                    req[38 + i] = p[i];
                }
            }
            req[38 + plen] = 0x00;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("wifi write fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("wifi write packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("wifi write fail. result:{0}", this.lastError));
            }
            return;
        }

        /// <summary>
        /// Sends a three-byte payload: a fixed first byte followed by the pow and evol values as
        /// given.
        /// </summary>
        public void BmsStartWrite(byte pow, byte evol)
        {
            byte[] res;
            byte[] req = new Byte[6 + 3];

            req[0] = 0x37; req[1] = 0x00; req[2] = 0x00; req[3] = 0x00; req[4] = 0x03; req[5] = 0x00;
            req[6] = 0x55;

            req[7] = pow;
            req[8] = evol;

            Request(req, out res);

            if (res == null)
            {
                if (this.lastError == 0)
                    this.lastError = 80002;

                throw new EnduraNetException("bms start fail.");
            }

            if (res.Length < 6)
            {
                this.lastError = 70005;
                throw new EnduraNetException("bms start packe size fail.");
            }

            this.lastError = (int)cbuf.GetWord(res, 0);
            if (this.lastError != 0)
            {
                throw new EnduraNetException(string.Format("bms start fail. result:{0}", this.lastError));
            }
            return;
        }

    }
}
