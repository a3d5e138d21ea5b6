using System;
using System.Text;

namespace VALNORIX.Tools
{
    /// <summary>
    /// Reads values out of a received byte buffer. Words are low byte first unless Endian.Big is
    /// asked for.
    /// </summary>
    public static class cbuf
    {
        public enum Endian
        {
            Little,
            Big
        }

        public static byte GetByte(byte[] buf, int pos)
        {
            return buf[pos];
        }

        public static ushort GetWord(byte[] buf, int pos)
        {
            return GetWord(buf, pos, Endian.Little);
        }

        public static ushort GetWord(byte[] buf, int pos, Endian endian)
        {
            if (endian == Endian.Big)
                return (ushort)((buf[pos] << 8) | buf[pos + 1]);
            return (ushort)(buf[pos] | (buf[pos + 1] << 8));
        }

        /// <summary>
        /// len bytes from pos as ASCII text, ending at the first zero byte.
        /// </summary>
        public static string GetString(byte[] buf, int pos, int len)
        {
            int n = 0;
            while (n < len && buf[pos + n] != 0)
                n++;
            return Encoding.ASCII.GetString(buf, pos, n);
        }

        public static string GetSerialStr(byte[] buf, int pos, int len)
        {
            return GetString(buf, pos, len);
        }

        /// <summary>
        /// The 4-byte battery serial at pos, as ProductInfo.SerialStr shows it.
        /// </summary>
        public static string GetValnorixBatterySerialStr(byte[] buf, int pos)
        {
            BMS.ProductInfo pi = new BMS.ProductInfo();
            Array.Copy(buf, pos, pi.Serial, 0, 4);
            return pi.SerialStr();
        }
    }
}
