/*
 * Finds devices on the local network over mDNS. StartBrowse opens one UDP socket per usable IPv4
 * multicast interface, each bound to port 5353 and joined to the mDNS group. It then starts a
 * receive loop on each socket and sends a PTR query. Every received datagram is copied out and
 * handed to the caller's callback on the receive completion thread, and mDnsParse turns such a
 * datagram into a devTarget or null. BrowseQuery repeats the query on the open sockets,
 * closeBrowse closes them all and ends the loops, and IsOpend reports how many sockets the shared
 * list holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Tmds.MDns;

namespace VALNORIX.EnduraDevice
{
    /// <summary>
    /// Result of mDnsParse. The constructor sets only host, instance, address and port, with serial
    /// empty and productId zero, so every other field keeps its default value.
    /// </summary>
    public class devTarget
    {
        public string hostName;
        public string instanceName;
        public IPAddress address;
        public ushort port;
        public string serial;
        public ushort productId;
        public ushort maxCh;
        public byte ver_h;
        public byte ver_l;
        public ushort manudate;
        public string chargerName;
        public devTarget(string hname, string iname, IPAddress ip, ushort pn)
        {
            hostName = hname;
            instanceName = iname;
            address = ip;
            port = pn;
            serial = "";
            productId = 0;
        }
    }

    public class EnduraNetDiscovery
    {
        /// <summary>
        /// Per-socket receive state. The 4096-byte buffer is reused by every BeginReceive on that
        /// socket, which is why OnmDnsReceive copies each datagram out before the next receive.
        /// </summary>
        public class mdnsState
        {
            public Socket s;
            public byte[] buff = new byte[4096];
            public Action<byte[]> onRecv;
        }
        List<Socket> socList;
        /// <summary>
        /// Completes one receive, hands the bytes to onRecv, then re-arms the receive on the same
        /// socket, so each socket has exactly one receive pending. If EndReceive throws, as it does
        /// once the socket is closed, the loop for that socket stops quietly.
        /// </summary>
        void OnmDnsReceive(IAsyncResult ar)
        {
            mdnsState state = (mdnsState)ar.AsyncState;
            Socket s = state.s;
            int rcv = 0;
            try {
                rcv = s.EndReceive(ar);
            }
            catch {
                return;
            }
            // A zero-byte read delivers nothing to the callback but still re-arms the receive.
            if (rcv > 0)
            {
                // The copy is exactly rcv bytes long, so the callback may keep it while the shared
                // buffer is overwritten by later datagrams.
                byte[] rcvBuff = new byte[rcv];
                Array.Copy(state.buff, rcvBuff, rcv);
                state.onRecv(rcvBuff);
            }
            try {
                s.BeginReceive(state.buff, 0, state.buff.Length, SocketFlags.None, new AsyncCallback(OnmDnsReceive), state);
            }
            catch (ObjectDisposedException) {
                // closeBrowse closed the socket after EndReceive, which also ends this loop.
            }
        }

        /// <summary>
        /// Builds the socket for one interface index. ReuseAddress lets every per-interface socket
        /// bind the same port 5353. The index is used both as the outgoing multicast interface and
        /// for the group membership, so queries leave and answers arrive on that interface.
        /// </summary>
        Socket createSocket(int ifindex)
        {
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try {
                sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(ifindex));
                // With loopback off, this host does not receive its own queries back.
                sock.MulticastLoopback = false;
                sock.Bind(new IPEndPoint(IPAddress.Any, 5353));
                IPAddress mDnsIP = IPAddress.Parse("224.0.0.251");
                sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(mDnsIP, ifindex));
                // A TTL of 1 keeps the queries on the local link.
                sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 1);
            }
            catch {
                // A socket that fails to set up is not in socList, so closeBrowse would not close it.
                sock.Close();
                throw;
            }
            return sock;
        }


        public EnduraNetDiscovery()
        {
            socList = new List<Socket>();
        }
        /// <summary>
        /// Runs in two passes: it first opens a socket for each qualifying interface, then arms the
        /// receive loop and sends one query on each socket. A failure in either pass closes every
        /// socket opened so far and throws EnduraNetException wrapping the cause. If no interface
        /// qualifies, nothing is opened, no error is raised and IsOpend returns 0.
        /// </summary>
        public void StartBrowse(Action<byte[]> onRecv)
        {
            try
            {
                foreach (NetworkInterface netIf in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Skip down or unsuppported interfaces.
                    if (netIf.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                        netIf.NetworkInterfaceType == NetworkInterfaceType.Tunnel ||
                        !netIf.SupportsMulticast ||
                        !netIf.Supports(NetworkInterfaceComponent.IPv4) ||
                        netIf.OperationalStatus != OperationalStatus.Up)
                    {
                        continue;
                    }
                    int index = netIf.GetIPProperties().GetIPv4Properties().Index;

                    socList.Add(createSocket(index));
                }
            }
            catch (Exception ex)
            {
                closeBrowse();
                throw new EnduraNetException("mdns open fail.", ex);
            }
            try
            {
                foreach (Socket s in socList)
                {
                    mdnsState ms = new mdnsState();
                    ms.s = s;
                    ms.onRecv = onRecv;
                    // The receive is armed before the query goes out, so that fast answers are not
                    // missed.
                    s.BeginReceive(ms.buff, 0, ms.buff.Length, SocketFlags.None, new AsyncCallback(OnmDnsReceive), ms);
                    // send query
                    List<byte> pkt = new List<byte>();
                    pkt.AddRange(new byte[] { 0, 0 } );  // id = 0
                    // A flags word of zero marks a standard query, not a response.
                    pkt.AddRange(new byte[] { 0, 0 } );
                    pkt.AddRange(new byte[] { 0, 1 } );  // question number = 1
                    pkt.AddRange(new byte[] { 0, 0 } );  // answer number = 0
                    pkt.AddRange(new byte[] { 0, 0 } );  // auth number = 0
                    pkt.AddRange(new byte[] { 0, 0 } );          // additional number = 0
                    pkt.AddRange(new byte[] { 13, 95, 118, 97, 108, 110, 111, 114, 105, 120, 95, 98, 109, 115 });
                    pkt.AddRange(new byte[] { 4, 95, 116, 99, 112 });
                    pkt.AddRange(new byte[] { 5, 108, 111, 99, 97, 108 });
                    pkt.AddRange(new byte[] { 0 });
                    pkt.AddRange(new byte[] { 0, 12 }); // type = PTR
                    pkt.AddRange(new byte[] { 0, 1 }); // class = IN
                    // Sent to the mDNS group address and port, leaving through this socket's
                    // interface.
                    s.SendTo(pkt.ToArray(), pkt.ToArray().Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("224.0.0.251").MapToIPv4(), 5353));
                }

            }
            catch (Exception ex)
            {
                closeBrowse();
                throw new EnduraNetException("mdns fail.", ex);
            }
        }
        /// <summary>
        /// Sends the same PTR query again on every open socket without arming new receives, so it
        /// depends on the loops that StartBrowse started. With no open sockets it sends nothing. A
        /// send failure closes all sockets, which leaves IsOpend at 0, and throws
        /// EnduraNetException.
        /// </summary>
        public void BrowseQuery()
        {
            try
            {

                foreach (Socket s in socList)
                {
                    // send query
                    List<byte> pkt = new List<byte>();
                    pkt.AddRange(new byte[] { 0, 0 });  // id = 0
                    pkt.AddRange(new byte[] { 0, 0 });
                    pkt.AddRange(new byte[] { 0, 1 });  // question number = 1
                    pkt.AddRange(new byte[] { 0, 0 });  // answer number = 0
                    pkt.AddRange(new byte[] { 0, 0 });  // auth number = 0
                    pkt.AddRange(new byte[] { 0, 0 });          // additional number = 0
                    pkt.AddRange(new byte[] { 13, 95, 118, 97, 108, 110, 111, 114, 105, 120, 95, 98, 109, 115 });
                    pkt.AddRange(new byte[] { 4, 95, 116, 99, 112 });
                    pkt.AddRange(new byte[] { 5, 108, 111, 99, 97, 108 });
                    pkt.AddRange(new byte[] { 0 });
                    pkt.AddRange(new byte[] { 0, 12 }); // type = PTR
                    pkt.AddRange(new byte[] { 0, 1 }); // class = IN
                    s.SendTo(pkt.ToArray(), pkt.ToArray().Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("224.0.0.251").MapToIPv4(), 5353));
                }
           }
            catch (Exception ex)
            {
                closeBrowse();
                throw new EnduraNetException("mdns fail.", ex);
            }
        }
        /// <summary>
        /// Reads a DNS message from the first len bytes of buff. It returns a devTarget only for an
        /// error-free response that holds a matching SRV record with a nonzero port, and null
        /// otherwise. Questions are read and dropped, then answer, authority and additional records
        /// are scanned as one run.
        /// </summary>
        public devTarget mDnsParse(byte[] buff, int len, string serviceName)
        {
            devTarget devt = null;
            DnsMessageReader dmr = new DnsMessageReader(new MemoryStream(buff, 0, len));
            // 1 means parsed, 2 means not an error-free response, and 0 means the reader threw.
            // Only 1 can yield a result.
            int success = 1;
            string instance_name="-";
            System.Net.IPAddress ip_address = IPAddress.Parse("0.0.0.0");
            ushort portno = 0;
            try
            {
                Header h = dmr.ReadHeader();
                if (h.IsResponse && h.IsNoError)
                {
                    int i;
                    for (i = 0; i < h.QuestionCount; i++)
                    {
                        Question q = dmr.ReadQuestion();
                    }
                    // parse answer, authority and additional records
                    for (i = 0; i < h.AnswerCount + h.AuthorityCount + h.AdditionalCount; i++)
                    {
                        RecordHeader rh = dmr.ReadRecordHeader();
                        if (rh.Type == RecordType.A)
                        {
                            ip_address = dmr.ReadARecord();
                        }
                        if (rh.Type == RecordType.SRV)
                        {
                            Name n = rh.Name;
                            // Only SRV records whose SubName(1) text equals serviceName count, and
                            // the last such record sets the instance name and port.
                            if (n.SubName(1).ToString() == serviceName)
                            {
                                instance_name = n.ToString();
                                SrvRecord r = dmr.ReadSrvRecord();
                                string hostname = r.Target.ToString(); // hostname.local
                                portno = r.Port;
                            }
                        }
                    }
                } else
                {
                    success = 2;
                }
            }
            catch
            {
                success = 0;
            }
            // A response without a matching SRV record leaves portno at 0 and returns null.
            if (success == 1 && portno > 0)
            {
                string [] labels = instance_name.Split('.');
                // The instance name needs at least four dot-separated labels. For example, a.b.c.d
                // splits into four and a becomes hostName, while a.b.c yields null.
                if (labels.Length >= 4)
                {
                    devt = new devTarget( labels[0], instance_name, ip_address, portno);
                }
            }
            return devt;
        }
        /// <summary>
        /// Number of open sockets. 0 means browsing is not active or no interface qualified.
        /// </summary>
        public int IsOpend()
        {
            return socList.Count;
        }
        /// <summary>
        /// Closing each socket makes its pending receive complete with an error, which ends that
        /// socket's loop in OnmDnsReceive. The list is then cleared, so a second call does nothing
        /// and StartBrowse can open a fresh set.
        /// </summary>
        public void closeBrowse()
        {
            foreach(Socket s in socList)
            {
                if (s != null) s.Close();
            }
            socList.Clear();
        }
    }
}
