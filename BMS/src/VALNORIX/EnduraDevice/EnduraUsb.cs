/*
 * Wraps one USB device handle from WinUsb.VALNORIXProf and runs a request-response protocol over
 * it. Open connects, by default to device 0, and Close releases the handle. Read and Write move
 * single 64-byte packets with their own retry counts. ReadCmd and WriteCmd build a command header,
 * write it, read the reply and treat a zero first byte as success, retrying at that level too.
 * Failures surface as EnduaUsbException, and CommandResut keeps the last status byte, or -1 after
 * a transport failure. NetworkSetting separately holds network fields with change flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace VALNORIX.EnduraDevice
{
    public class EnduraUsb
    {
        /// <summary>
        /// -1 means no device selected and hUsb -1 means no open handle. Disconnect and Open rely
        /// on these markers.
        /// </summary>
        int index;		// index number
        int hUsb;		// USB handle
        /// <summary>
        /// Each retry count gives extra attempts, so 0 means a single try.
        /// </summary>
        int rRetry;
        int wRetry;
        int CrRetry;
        int CwRetry;


        public EnduraUsb()
        {
            index = -1;
            hUsb = -1;
            rRetry = 0;
            wRetry = 0;
            CrRetry = 0;
            CwRetry = 0;
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        int CmdResut;

        public int CommandResut
        {
            get{
                return CmdResut;
            }
        }
        public int RdRetry
        {
            get
            {
                return rRetry;
            }
            set
            {
                rRetry = value;
            }
        }
        public int WrRetry
        {
            get
            {
                return wRetry;
            }
            set
            {
                wRetry = value;
            }
        }
        public int CmdRdRetry
        {
            get
            {
                return CrRetry;
            }
            set
            {
                CrRetry = value;
            }
        }
        public int CmdWrRetry
        {
            get
            {
                return CwRetry;
            }
            set
            {
                CwRetry = value;
            }
        }

        /// <summary>
        /// USB Connect
        /// </summary>
        void Connect(int index)
        {
            hUsb = WinUsb.VALNORIXProf.OpenMask(index);

            if (hUsb == -1)
            {
                throw new EnduaUsbException(BMS.Properties.Resources.ErrConnectError);
            }
        }

        void Disconnect()
        {
            if (hUsb != -1)
            {
                WinUsb.VALNORIXProf.Close(hUsb);
                hUsb = -1;
            }
        }

        /// <summary>
        /// A negative index falls back to device 0. Any handle already open is released first, so
        /// reopening does not keep two handles. If connecting fails, the handle is cleared before
        /// the exception propagates.
        /// </summary>
        public void Open()
        {
            try
            {
                if (Index < 0)	// Index set 
                {
                    index = 0;
                }

                Disconnect();
                Connect(index);

            }
            catch (Exception e)
            {
                Disconnect();
                throw e;
            }
        }
        public void Open(int index)
        {
            this.index = index;
            Open();

        }

        /// <summary>
        /// Resets index, so a later Open() without an argument connects to device 0.
        /// </summary>
        public void Close()
        {
            Disconnect();
            index = -1;


        }


        /// <summary>
        /// Makes up to rRetry + 1 attempts, pausing 50 ms after each failure. A nonzero result
        /// counts as success, and the whole 64-byte buffer is returned whatever the byte count
        /// read.
        /// </summary>
        public byte[] Read()
        {
            for (int cnt = 0; cnt < (rRetry + 1); cnt++)
            {
                UInt32 nread = 0;
                byte[] r_buff = new byte[0x40];
                if (WinUsb.VALNORIXProf.ReadFile(hUsb, r_buff, 0x40, ref nread, 0) != 0)
                {
                    return r_buff;
                }
                // some time error return, retry..
                Thread.Sleep(50);
            }
            CmdResut = -1;
            throw new EnduaUsbException(BMS.Properties.Resources.ErrUsbCommRead);

        }

        /// <summary>
        /// Same retry scheme as Read. Returns the nonzero result of the successful write.
        /// </summary>
        public Int32 Write(byte[] buff)
        {
            for (int cnt = 0; cnt < (wRetry + 1); cnt++)
            {
                UInt32 nwrote = 0;
                UInt32 size = (UInt32)buff.Length;
                Int32 result = WinUsb.VALNORIXProf.WriteFile(hUsb, buff, size, ref nwrote, 0);
                if (result != 0)
                {
                    return result;
                }
                // some time error return, retry..
                Thread.Sleep(50);
            }
            CmdResut = -1;
            throw new EnduaUsbException(BMS.Properties.Resources.ErrUsbCommWrite);
        }

        /// <summary>
        /// Sends the four-byte request cmd, addrh, addrl, len and accepts a reply whose first byte
        /// is 0. Retries multiply: with CrRetry 2 and rRetry 1, up to 3 commands each allow 2
        /// reads. A transport exception from Write or Read leaves the loop at once, without a
        /// command-level retry.
        /// </summary>
        public byte[] ReadCmd(byte cmd, byte addrh, byte addrl, byte len)
        {
            for (int cnt = 0; cnt < (CrRetry + 1); cnt++)
            {
                byte[] w_buff = new byte[4] { cmd, addrh, addrl, len };
                Write(w_buff);
                byte[] r_buff = Read();
                CmdResut = r_buff[0];
                if (CmdResut == 0x0)
                {
                    return r_buff;
                }
                // some time error return, retry..
                Thread.Sleep(50);
            }
            // throw exception
            throw new EnduaUsbException(BMS.Properties.Resources.ErrUsbCommReadResult);
        }

        /// <summary>
        /// The header is cmd, addrh, addrl and the parameter length, followed by the parameter
        /// bytes. A nonzero status byte triggers an immediate resend with no pause, up to CwRetry +
        /// 1 times.
        /// </summary>
        public byte[] WriteCmd(byte cmd, byte addrh, byte addrl, byte[] param)
        {
            for (int cnt = 0; cnt < (CwRetry + 1); cnt++)
            {
                // Size of packet.
                int psize = param.Length;
                byte[] w_buff = new byte[psize + 4];
                w_buff[0] = cmd;
                w_buff[1] = addrh;
                w_buff[2] = addrl;
                w_buff[3] = (byte)psize;
                param.CopyTo(w_buff, 4);
                Write(w_buff);
                byte[] r_buff = Read();
                CmdResut = r_buff[0];
                if (CmdResut == 0x0)
                {
                    return r_buff;
                }
                // some time error return, retry..
            }
            // throw exception
            throw new EnduaUsbException(BMS.Properties.Resources.ErrUsbCommWriteResult);
        }

    }

    /// <summary>
    /// Network settings for one device name. IPv4 fields are four-byte arrays. The three change
    /// flags start false, and nothing in this class sets them.
    /// </summary>
    public class NetworkSetting
    {
        public byte[] ipaddr;	// IP address
        public byte[] netmask;	// Net Mask
        public byte[] geteway;	// Geteway
        public bool IsIpChanged;

        public byte[] dns;	// DNS address
        public byte dhcp;				// dhcp

        public string ssid;				// ssid
        public string password;				// password
        public bool IsWifiChanged;

        public string cname;				// cname
        public bool IsCnamechanged;
        public NetworkSetting(string cname)
        {
            ipaddr = new byte[4];
            netmask = new byte[4];
            geteway = new byte[4];
            IsIpChanged = false;

            dns = new byte[4];
            dhcp = 0;
            ssid = "";
            password = "";
            IsWifiChanged = false;

            this.cname = cname;
            IsCnamechanged = false;
        }

    }

}
