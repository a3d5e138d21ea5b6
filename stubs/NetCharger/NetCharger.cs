// Stand-in for the network battery chargers that BMS finds and reads over the network, devices
// that are not here. It serves the chargers of a charger file the way NetAdapters reaches them:
// it answers the mDNS PTR query for "_valnorix_bms._tcp.local." with an SRV record
// ("<host>._valnorix_bms._tcp.local.", port 57423) and an A record holding the charger's address,
// and it answers on TCP port 57423 of that address every command EnduraNetSession sends, with
// the reply layouts its readers check.
// Writes show on the next read: the name (0x54) in 0x14, the addresses (0x3D) in 0x0E, SSID and
// password (0x39) in 0x0B, and after 0x37 the selected channel reports a BMS recording (mode 3).
//
//     mono NetCharger.exe CHARGER-FILE
//
// It joins the mDNS group on every up, multicast, non-loopback interface, so run it inside a
// network namespace of its own (README.md). It prints "ready" once it listens.
//
// The charger file: one "key value" a line; empty lines and lines starting with # are skipped.
//   charger HOST      starts a charger; HOST must start with a model's HostName ("esc2i")
//   address A         address it listens on and announces (default 127.0.0.1)
//   serial S, product N, version H.L, name TEXT
//   ip A, netmask A, gateway A, dns A, dhcp 0|1, ssid TEXT, password TEXT
//   busy N            the first N clock writes (0x35, 0x44) answer an error, as a busy charger
//   channel           starts the charger's next channel (0, 1, ...); the keys below are its own
//   mode N, sub N     status bytes 28 and 29 of 0x1B: 1 wait, 2 charge, 3 BMS charge, 4 BMS
//                     discharge, 5 BMS last charge, 6 complete; sub counts only with mode 1
//   late              the first battery read answers no battery, as right after a start
//   log SECONDS       the channel holds a log, a record every SECONDS
//   rec MV MA ...     log records: pairs of voltage (mV) and current (mA, negative discharging)
//   The battery in the channel (0x18; the log header 0x28 carries it again, 64 bytes on),
//   by the keys of Fields below. Values: numbers, dates yyyy-mm-dd, temperatures in °C,
//   versions H.L, id as 8 hex digits, text without spaces.
//   type 1 (digital) or 2 (smart battery); other values mean no digital battery.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetCharger
{
    class Channel
    {
        public byte Mode;
        public byte Sub;
        public bool Late;
        public byte Interval;
        public List<int> Recs = new List<int>();
        public byte[] Bat = new byte[154];
    }

    class Charger
    {
        public string Host;
        public IPAddress Address = IPAddress.Loopback;
        public byte[] Info = new byte[54];
        public byte[] Net = new byte[56];
        public byte[] Wifi = new byte[102];
        public int Busy;
        public List<Channel> Channels = new List<Channel>();
    }

    static class Program
    {
        const int Port = 57423;
        const string Service = "_valnorix_bms._tcp.local";
        // Commands whose length word asks for the reply's payload; the others carry a payload.
        const string Reads = "\x14\x0E\x0B\x1B\x28\x18\x29\x4E";

        // Key, offset in the 0x18 reply, and the kinds of its values in order: b byte, w word low
        // byte first, W word high byte first, d date, t temperature, v version in two nibbles,
        // s text after its length byte, a text, x hex bytes. Type 1 first, then the type 2 (smart
        // battery) words: sbmode (bit 15: capacities in 10 mWh), sbtemp (0.1 K), remaining, full
        // and design capacity (mAh), timeleft (minutes), design voltage (mV).
        static readonly string[] Fields =
        {
            "type 6 b", "serial 8 s", "temp 30 t", "rcap 31 b", "maxpower 37 b", "cycles 44 W",
            "nominal 46 b", "lot 47 a", "id 51 x", "pid 55 b", "version 56 v", "initial 57 b",
            "hiloadcnt 65 W", "dis1 67 dbbt", "dis2 72 dbbt", "dis3 77 dbbt", "chg1 82 dbbt",
            "chg2 87 dbbt", "chg3 92 dbbt", "minvolcnt 97 db", "minvol 100 db", "hiload 103 dbbt",
            "lotemp 108 dt", "hitemp 111 dt", "ffc 120 d", "userid 122 a", "cells 146 wwww",
            "sbmode 30 w", "sbtemp 40 w", "remaining 54 w", "full 56 w", "timeleft 62 w",
            "design 72 w", "voltage 74 w", "maker 82 s", "model 98 s"
        };

        static void Main(string[] args)
        {
            List<Charger> list = Load(args[0]);
            foreach (Charger c in list)
            {
                TcpListener l = new TcpListener(c.Address, Port);
                l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                l.Start();
                new Thread(() =>
                {
                    while (true)
                    {
                        TcpClient tc = l.AcceptTcpClient();
                        new Thread(() => Serve(c, tc)) { IsBackground = true }.Start();
                    }
                }) { IsBackground = true }.Start();
                Console.WriteLine("{0} {1}:{2}", c.Host, c.Address, Port);
            }
            Mdns(list);
        }

        static List<Charger> Load(string path)
        {
            List<Charger> list = new List<Charger>();
            Charger c = null;
            Channel ch = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                string[] v = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string rest = line.Substring(v[0].Length).Trim();
                if (v[0] == "charger")
                {
                    c = new Charger { Host = rest };
                    list.Add(c);
                    ch = null;
                }
                else if (v[0] == "channel")
                {
                    ch = new Channel();
                    c.Channels.Add(ch);
                }
                else if (ch == null)
                    SetCharger(c, v[0], rest);
                else
                    SetChannel(ch, v);
            }
            return list;
        }

        static void SetCharger(Charger c, string key, string rest)
        {
            switch (key)
            {
                case "address": c.Address = IPAddress.Parse(rest); break;
                case "serial": Text(c.Info, 6, rest, 13); break;
                case "product": Word(c.Info, 20, int.Parse(rest)); break;
                case "version":
                    c.Info[25] = byte.Parse(rest.Split('.')[0]);
                    c.Info[24] = byte.Parse(rest.Split('.')[1]);
                    break;
                case "name": Text(c.Info, 36, rest, 16); break;
                case "ip": IPAddress.Parse(rest).GetAddressBytes().CopyTo(c.Net, 18); break;
                case "netmask": IPAddress.Parse(rest).GetAddressBytes().CopyTo(c.Net, 22); break;
                case "gateway": IPAddress.Parse(rest).GetAddressBytes().CopyTo(c.Net, 26); break;
                case "dns": IPAddress.Parse(rest).GetAddressBytes().CopyTo(c.Net, 30); break;
                case "dhcp": c.Net[34] = byte.Parse(rest); break;
                case "ssid": Encoding.ASCII.GetBytes(rest, 0, Math.Min(rest.Length, 31), c.Wifi, 6); break;
                case "password": Encoding.ASCII.GetBytes(rest, 0, Math.Min(rest.Length, 63), c.Wifi, 38); break;
                case "busy": c.Busy = int.Parse(rest); break;
                default: throw new InvalidDataException("unknown charger key " + key);
            }
        }

        static void SetChannel(Channel ch, string[] v)
        {
            switch (v[0])
            {
                case "mode": ch.Mode = byte.Parse(v[1]); return;
                case "sub": ch.Sub = byte.Parse(v[1]); return;
                case "late": ch.Late = true; return;
                case "log": ch.Interval = byte.Parse(v[1]); return;
                case "rec":
                    for (int i = 1; i < v.Length; i++)
                        ch.Recs.Add(int.Parse(v[i]));
                    return;
            }
            string field = Array.Find(Fields, f => f.StartsWith(v[0] + " "));
            if (field == null)
                throw new InvalidDataException("unknown channel key " + v[0]);
            string kinds = field.Split(' ')[2];
            int off = int.Parse(field.Split(' ')[1]);
            for (int i = 0; i < kinds.Length; i++)
            {
                string s = v[i + 1];
                switch (kinds[i])
                {
                    case 'b': ch.Bat[off++] = byte.Parse(s); break;
                    case 't': ch.Bat[off++] = (byte)((double.Parse(s, CultureInfo.InvariantCulture) + 20) * 2); break;
                    case 'v': ch.Bat[off++] = (byte)(byte.Parse(s.Split('.')[0]) << 4 | byte.Parse(s.Split('.')[1])); break;
                    case 'w': Word(ch.Bat, off, int.Parse(s)); off += 2; break;
                    case 'W': Word(ch.Bat, off, int.Parse(s)); Array.Reverse(ch.Bat, off, 2); off += 2; break;
                    case 'd':
                        string[] d = s.Split('-');
                        Word(ch.Bat, off, (int.Parse(d[0]) - 2000) * 512 + int.Parse(d[1]) * 32 + int.Parse(d[2]));
                        Array.Reverse(ch.Bat, off, 2);
                        off += 2;
                        break;
                    case 's': Text(ch.Bat, off, s, 15); off += 1 + s.Length; break;
                    case 'a': off += Encoding.ASCII.GetBytes(s, 0, s.Length, ch.Bat, off); break;
                    case 'x':
                        for (int j = 0; j < s.Length; j += 2)
                            ch.Bat[off++] = Convert.ToByte(s.Substring(j, 2), 16);
                        break;
                }
            }
        }

        static void Word(byte[] b, int off, int n)
        {
            b[off] = (byte)n;
            b[off + 1] = (byte)(n >> 8);
        }

        static void Text(byte[] b, int off, string s, int max)
        {
            b[off] = (byte)Math.Min(s.Length, max);
            Encoding.ASCII.GetBytes(s, 0, b[off], b, off + 1);
        }

        /// <summary>
        /// One TCP session: a 6-byte command header, its payload if it has one, then one reply.
        /// </summary>
        static void Serve(Charger c, TcpClient tc)
        {
            using (tc)
            {
                try
                {
                    NetworkStream s = tc.GetStream();
                    int sel = 0;
                    byte[] head = new byte[6];
                    while (Read(s, head, 0))
                    {
                        byte[] req = new byte[6 + (Reads.IndexOf((char)head[0]) >= 0 ? 0 : head[4] | head[5] << 8)];
                        Array.Copy(head, req, 6);
                        if (!Read(s, req, 6))
                            break;
                        byte[] r;
                        lock (c)
                            r = Answer(c, ref sel, req);
                        s.Write(r, 0, r.Length);
                    }
                }
                catch (Exception)
                {
                    // The program closed or reset the session.
                }
            }
        }

        /// <summary>
        /// Fills buf from got to its end; false once the peer closed.
        /// </summary>
        static bool Read(NetworkStream s, byte[] buf, int got)
        {
            while (got < buf.Length)
            {
                int k = s.Read(buf, got, buf.Length - got);
                if (k == 0)
                    return false;
                got += k;
            }
            return true;
        }

        static byte[] Answer(Charger c, ref int sel, byte[] req)
        {
            byte[] r = new byte[6];
            Channel ch = c.Channels.Count > sel ? c.Channels[sel] : null;
            switch (req[0])
            {
                case 0x14:
                    r = (byte[])c.Info.Clone();
                    Word(r, 22, c.Channels.Count);
                    break;
                case 0x0E: r = (byte[])c.Net.Clone(); break;
                case 0x0B: r = (byte[])c.Wifi.Clone(); break;
                case 0x56:
                    if (req[2] >= c.Channels.Count)
                        r[0] = 1;
                    else
                        sel = req[2];
                    break;
                case 0x1B:
                    r = new byte[34];
                    r[28] = ch.Mode;
                    r[29] = ch.Sub;
                    break;
                case 0x28:
                    r = new byte[228];
                    Word(r, 10, ch.Recs.Count / 2);
                    r[24] = ch.Interval;
                    Array.Copy(ch.Bat, 6, r, 70, 148);
                    break;
                case 0x18:
                    r = ch.Late ? new byte[154] : (byte[])ch.Bat.Clone();
                    ch.Late = false;
                    break;
                case 0x29:
                    int pos = req[2] | req[3] << 8;
                    r = new byte[6 + req[4]];
                    for (int i = 0; i < req[4] / 18 && (pos + i) * 2 < ch.Recs.Count; i++)
                    {
                        Word(r, 6 + i * 18, ch.Recs[(pos + i) * 2]);
                        Word(r, 8 + i * 18, ch.Recs[(pos + i) * 2 + 1]);
                    }
                    break;
                case 0x54: Array.Copy(req, 6, c.Info, 36, Math.Min((int)req[6], 16) + 1); break;
                case 0x3D:
                    Array.Copy(req, 18, c.Net, 18, 16);
                    c.Net[34] = req[34];
                    break;
                case 0x39: Array.Copy(req, 6, c.Wifi, 6, 96); break;
                case 0x37:
                    ch.Mode = 3;
                    ch.Sub = 0;
                    break;
                case 0x35:
                case 0x44:
                    if (c.Busy > 0)
                    {
                        c.Busy--;
                        r[0] = 1;
                    }
                    break;
                case 0x4E:
                    break;
                default:
                    r[0] = 1;
                    break;
            }
            Word(r, 4, r.Length - 6);
            return r;
        }

        static void Mdns(List<Charger> list)
        {
            IPAddress group = IPAddress.Parse("224.0.0.251");
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            s.Bind(new IPEndPoint(IPAddress.Any, 5353));
            foreach (NetworkInterface nif in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nif.NetworkInterfaceType == NetworkInterfaceType.Loopback || !nif.SupportsMulticast ||
                    !nif.Supports(NetworkInterfaceComponent.IPv4) || nif.OperationalStatus != OperationalStatus.Up)
                    continue;
                int index = nif.GetIPProperties().GetIPv4Properties().Index;
                s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(group, index));
                s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(index));
            }
            s.MulticastLoopback = false;
            Console.WriteLine("ready");
            byte[] buf = new byte[4096];
            while (true)
            {
                int n = s.Receive(buf);
                if (IsQuery(buf, n))
                {
                    foreach (Charger c in list)
                        s.SendTo(Reply(c), new IPEndPoint(group, 5353));
                }
            }
        }

        /// <summary>
        /// A query (QR bit clear) whose first question asks for the PTR records of Service.
        /// </summary>
        static bool IsQuery(byte[] b, int n)
        {
            if (n < 12 || (b[2] & 0x80) != 0 || b[5] == 0)
                return false;
            List<string> labels = new List<string>();
            int p = 12;
            while (p < n && b[p] != 0 && b[p] < 64 && p + 1 + b[p] < n)
            {
                labels.Add(Encoding.ASCII.GetString(b, p + 1, b[p]));
                p += 1 + b[p];
            }
            return p + 2 < n && b[p] == 0 && b[p + 1] == 0 && b[p + 2] == 12 && string.Join(".", labels) == Service;
        }

        static void Name(List<byte> m, string name)
        {
            foreach (string l in name.Split('.'))
            {
                m.Add((byte)l.Length);
                m.AddRange(Encoding.ASCII.GetBytes(l));
            }
            m.Add(0);
        }

        /// <summary>
        /// A response with two answers: the SRV record of the charger's instance and the A record
        /// of its host.
        /// </summary>
        static byte[] Reply(Charger c)
        {
            List<byte> m = new List<byte> { 0, 0, 0x84, 0, 0, 0, 0, 2, 0, 0, 0, 0 };
            List<byte> host = new List<byte>();
            Name(host, c.Host + ".local");
            Name(m, c.Host + "." + Service);
            m.AddRange(new byte[] { 0, 33, 0, 1, 0, 0, 0, 120, 0, (byte)(6 + host.Count), 0, 0, 0, 0, Port >> 8, Port & 0xFF });
            m.AddRange(host);
            m.AddRange(host);
            m.AddRange(new byte[] { 0, 1, 0, 1, 0, 0, 0, 120, 0, 4 });
            m.AddRange(c.Address.GetAddressBytes());
            return m.ToArray();
        }
    }
}
