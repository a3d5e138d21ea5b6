// Stand-in for WinUsb.VALNORIXProf, the charger maker's Windows USB driver (not available here).
// It emulates the USB chargers described in the charger file named by the environment variable
// BMS_USB_CHARGERS; unset or missing, no charger is attached. Only the members EnduraUsb calls
// are here.
//
// A request is a read (command, address high, address low, length) or a write (command, address
// high, address low, parameter count, parameters); each is answered by one 64-byte reply: byte 0
// the status (0 = success), bytes 1-3 the command and address of the request, data from byte 4.
//
// Charger file, one item a line; # starts a comment:
//   charger          the next charger (OpenMask index 0, 1, ...)
//   channel N        the lines below hold channel N's memory (N = 0..3), up to the next
//                    channel or charger line; the lines before it hold the charger's own memory
//   CC @A bytes      the block at command CC (hex) and address A (decimal): bytes in hex, or
//                    "text" in double quotes for its ASCII bytes
//   bytes            more bytes of the block above
// Commands 4E, 81, 99 and 22 act on the channel selected by 4F; the others on the charger.
// A read of length n at address A gives n bytes of the block at A, or of the block that starts
// lower and reaches A, from that offset; 4E and 81 are registers, read by register number, so
// there only the block at A counts. Bytes not set read 0.
// Writes: 4F selects the channel (second parameter); 4E @0 writes the channel ID into the 40 @0
// block at 19 + 8 * channel; 4E @1 and @2 the second parameter into 4E @6 at 0 and 2; 4E @10
// with 1 or 5 sets or clears bit 7 of 4E @11; 4E @23 clears 4E @22; 80 writes land in 81.
// Any other write is stored at its own command and address. Writes live in memory: the file is
// read again only when the variable names another file. The blocks' layout is the one UsbAdapters
// reads; stubs/WinUsb/chargers.sample describes two chargers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace WinUsb
{
    public static class VALNORIXProf
    {
        class Charger
        {
            public Dictionary<int, List<byte>> Mem = new Dictionary<int, List<byte>>();
            public Dictionary<int, List<byte>>[] Channel = new Dictionary<int, List<byte>>[4];
            public int Selected;

            public Charger()
            {
                for (int i = 0; i < Channel.Length; i++)
                    Channel[i] = new Dictionary<int, List<byte>>();
            }
        }

        static readonly object sync = new object();
        static string loadedPath;
        static List<Charger> chargers = new List<Charger>();
        static Dictionary<int, Charger> handles = new Dictionary<int, Charger>();
        static Dictionary<int, byte[]> replies = new Dictionary<int, byte[]>();
        static int nextHandle = 1;

        public static int OpenMask(int index)
        {
            lock (sync)
            {
                // The file is read again only when the variable names another one, so what was
                // written to the chargers stays while the program runs.
                string path = Environment.GetEnvironmentVariable("BMS_USB_CHARGERS");
                if (path != loadedPath)
                {
                    chargers = Load(path);
                    loadedPath = path;
                }
                if (index < 0 || index >= chargers.Count)
                    return -1;
                handles[nextHandle] = chargers[index];
                return nextHandle++;
            }
        }

        public static void Close(int handle)
        {
            lock (sync)
            {
                handles.Remove(handle);
                replies.Remove(handle);
            }
        }

        public static int ReadFile(int handle, byte[] buf, uint size, ref uint nread, int overlapped)
        {
            lock (sync)
            {
                byte[] reply;
                if (!replies.TryGetValue(handle, out reply))
                    return 0;
                replies.Remove(handle);
                nread = Math.Min(size, (uint)reply.Length);
                Array.Copy(reply, buf, nread);
                return 1;
            }
        }

        public static int WriteFile(int handle, byte[] buf, uint size, ref uint nwritten, int overlapped)
        {
            lock (sync)
            {
                Charger c;
                if (!handles.TryGetValue(handle, out c) || size < 4)
                    return 0;
                replies[handle] = Answer(c, buf, (int)size);
                nwritten = size;
                return 1;
            }
        }

        static byte[] Answer(Charger c, byte[] p, int size)
        {
            byte[] r = new byte[64];
            int cmd = p[0];
            int addr = (p[1] << 8) | p[2];
            Array.Copy(p, 0, r, 1, 3);
            Dictionary<int, List<byte>> mem = (cmd == 0x4E || cmd == 0x80 || cmd == 0x81 || cmd == 0x99 || cmd == 0x22) ? c.Channel[c.Selected] : c.Mem;
            if (size == 4)
            {
                Read(mem, cmd, addr, Math.Min((int)p[3], 60)).CopyTo(r, 4);
                return r;
            }
            byte[] v = new byte[Math.Min(p[3], size - 4)];
            Array.Copy(p, 4, v, 0, v.Length);
            byte v1 = v.Length > 1 ? v[1] : (byte)0;
            if (cmd == 0x4F)
            {
                if (v1 < c.Channel.Length)
                    c.Selected = v1;
                else
                    r[0] = 1;
            }
            else if (cmd == 0x4E && addr == 0)
                Put(c.Mem, 0x40, 0, 19 + 8 * c.Selected, v);
            else if (cmd == 0x4E && (addr == 1 || addr == 2))
                Put(mem, 0x4E, 6, (addr - 1) * 2, new byte[] { v1 });
            else if (cmd == 0x4E && addr == 10)
            {
                byte st = Read(mem, 0x4E, 11, 1)[0];
                if (v1 == 1)
                    st |= 0x80;
                else if (v1 == 5)
                    st &= 0x7F;
                Put(mem, 0x4E, 11, 0, new byte[] { st });
            }
            else if (cmd == 0x4E && addr == 23)
                Put(mem, 0x4E, 22, 0, new byte[2]);
            else
                Put(mem, cmd == 0x80 ? 0x81 : cmd, addr, 0, v);
            return r;
        }

        static byte[] Read(Dictionary<int, List<byte>> mem, int cmd, int addr, int len)
        {
            byte[] data = new byte[len];
            List<byte> block = null;
            int start = -1;
            bool registers = cmd == 0x4E || cmd == 0x81;
            foreach (KeyValuePair<int, List<byte>> b in mem)
            {
                int a = b.Key & 0xFFFF;
                if ((b.Key >> 16) != cmd || a > addr || a <= start || addr >= a + b.Value.Count || (registers && a != addr))
                    continue;
                block = b.Value;
                start = a;
            }
            for (int i = 0; block != null && i < len && addr - start + i < block.Count; i++)
                data[i] = block[addr - start + i];
            return data;
        }

        static void Put(Dictionary<int, List<byte>> mem, int cmd, int addr, int offset, byte[] v)
        {
            List<byte> block;
            if (!mem.TryGetValue((cmd << 16) | addr, out block))
                mem[(cmd << 16) | addr] = block = new List<byte>();
            while (block.Count < offset + v.Length)
                block.Add(0);
            for (int i = 0; i < v.Length; i++)
                block[offset + i] = v[i];
        }

        static List<Charger> Load(string path)
        {
            List<Charger> list = new List<Charger>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return list;
            Dictionary<int, List<byte>> mem = null;
            List<byte> block = null;
            foreach (string line in File.ReadAllLines(path))
            {
                List<string> w = new List<string>();
                foreach (Match m in Regex.Matches(line, "\"[^\"]*\"|#.*|[^\\s\"#]+"))
                {
                    if (m.Value[0] == '#')
                        break;
                    w.Add(m.Value);
                }
                if (w.Count == 0)
                    continue;
                if (w[0] == "charger")
                {
                    list.Add(new Charger());
                    mem = list[list.Count - 1].Mem;
                    continue;
                }
                if (w[0] == "channel")
                {
                    mem = list[list.Count - 1].Channel[int.Parse(w[1])];
                    continue;
                }
                int i = 0;
                if (w.Count > 1 && w[1][0] == '@')
                {
                    block = new List<byte>();
                    mem[(Convert.ToInt32(w[0], 16) << 16) | int.Parse(w[1].Substring(1))] = block;
                    i = 2;
                }
                for (; i < w.Count; i++)
                {
                    if (w[i][0] == '"')
                        block.AddRange(Encoding.ASCII.GetBytes(w[i].Trim('"')));
                    else
                        block.Add(Convert.ToByte(w[i], 16));
                }
            }
            return list;
        }
    }
}
