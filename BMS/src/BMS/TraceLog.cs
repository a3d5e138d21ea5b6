/*
 * Writes timestamped, level-filtered lines to a single text file shared by the whole process.
 * Nothing is written until Start sets the enable flag, and Initialize should run first to move the
 * file from a relative "log.txt" to a per-application folder under ApplicationData. Debug, Info,
 * Warning and Error format a "source :message" string and pass it to WriteLog. WriteLog checks the
 * level mask and appends under one lock, and every 50th write it checks the file size. When the
 * file has reached the limit, Move renames it to the same name plus "_", replacing any older copy.
 * The public logging methods swallow every exception.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace BMS
{
    internal static class TraceLog
    {
        /// <summary>
        /// Read and written under lckObj in WriteLog and Start; false drops every message.
        /// </summary>
        static bool enable = false;
        /// <summary>
        /// Bit mask of Level values; the default is 4 | 8 = 0x0C, which lets Warning and Error
        /// through.
        /// </summary>
        static uint logLevel = (uint)(Level.Warning | Level.Error);
        static object lckObj = new object();
        static string filePathName = "log.txt";
        /// <summary>
        /// Held in bytes; the FileSize setter takes kilobytes.
        /// </summary>
        static int fileSizeMax = 100 * 1024;    //default 100KB

        // 走査用カウンタ
        static int cyc = 0;


        /// <summary>
        /// Flag values, one bit each, so they can be OR-ed into the Levels mask.
        /// </summary>
        public enum Level : uint
        {
            Debug = 1,
            Info = 2,
            Warning = 4,
            Error = 8,
            All = 1 | 2 | 4 | 8
        }

        #region "Prpperty"
        public static string FileName
        {
            get
            {
                return filePathName;
            }
        }

        public static int FileSize
        {
            get
            {
                return fileSizeMax;
            }
            set
            {
                // Input is in KB but the getter returns bytes: setting 200 stores 204800, and
                // FileSize then reads back 204800.
                fileSizeMax = value * 1024;
            }
        }

        public static uint Levels
        {
            get
            {
                return logLevel;
            }
            set
            {
                logLevel = value;
            }
        }
        #endregion

        /// <summary>
        /// Called with lckObj held, right after an append, so the file exists when its length is
        /// read.
        /// </summary>
        private static void Move()
        {
            FileInfo fInfo = new FileInfo(filePathName);
            if (fInfo.Length < fileSizeMax)
            {
                return;
            }
            string strFilePathNameNew = filePathName + "_";
            // File.Move throws when the destination exists, so the previous "_" copy is deleted
            // first.
            if (File.Exists(strFilePathNameNew))
            {
                File.Delete(strFilePathNameNew);
            }
            File.Move(filePathName, strFilePathNameNew);
        }

        private static void WriteLog(Level level, string msg)
        {
            lock (lckObj)
            {
                if (!enable)
                {
                    return;
                }
                // Passes only if every bit of level is in the mask: with mask 0x0C, Info (2) gives
                // 0x0C & 2 = 0, which is not 2, so the line is dropped.
                if ((logLevel & (uint)level) != (uint)level)
                {
                    return;
                }

                DateTime dt = DateTime.Now;
                // Date and time use the current culture's short date and long time; milliseconds
                // are padded to three digits, so 7 prints as "007".
                string strWrite = string.Format("{0} {1}.{2:000} [{3}] {4}", dt.ToShortDateString(), dt.ToLongTimeString(), dt.Millisecond, level.ToString(), msg);

                File.AppendAllText(filePathName, strWrite + Environment.NewLine);

                // The size is checked only once per 50 writes, so the file can grow past
                // fileSizeMax by up to 49 lines before it is rotated.
                if (++cyc >= 50)
                {
                    Move();
                    cyc = 0;
                }
            }
        }
        /// <summary>
        /// Only builds the path; File.AppendAllText does not create folders, so the appName folder
        /// must exist or every write fails and is swallowed.
        /// </summary>
        public static void Initialize(string appName)
        {
            filePathName = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName, "log.txt");
        }

        public static void Start(string msg = "")
        {
            try
            {
                lock (lckObj)
                {
                    enable = true;
                    // An empty message enables logging silently; otherwise a start line is written
                    // whatever the level mask, showing the mask in hex, such as 0x0c.
                    if (msg == "")
                    {
                        return;
                    }
                    else
                    {
                        DateTime dt = DateTime.Now;
                        string strWrite = string.Format("{0} {1}.{2:000} Logging Start level:0x{3:x2}. {4}", dt.ToShortDateString(), dt.ToLongTimeString(), dt.Millisecond, logLevel, msg);
                        File.AppendAllText(filePathName, strWrite + Environment.NewLine);
                    }
                }
            }
            catch
            {
                // If the start line cannot be written, logging is switched back off.
                enable = false;
            }
        }

        public static void Stop(string msg = "")
        {
            try
            {

                if (!enable)
                {
                    return;
                }
                if (msg == "")
                {
                    return;
                }
                lock (lckObj)
                {
                    // Cleared before the stop line is written, so any WriteLog call waiting on the
                    // lock returns without writing.
                    enable = false;
                    DateTime dt = DateTime.Now;
                    string strWrite = string.Format("{0} {1}.{2:000} Logging Stop. {3}", dt.ToShortDateString(), dt.ToLongTimeString(), dt.Millisecond, msg);
                    File.AppendAllText(filePathName, strWrite + Environment.NewLine);
                }
            }
            catch
            {
            }
        }

        public static void Debug(string source, string msg)
        {
            try
            {
                WriteLog(Level.Debug, string.Format("{0} :{1}", source, msg));
            }
            catch
            {
            }
        }

        public static void Debug(string source, string msg, byte[] buf)
        {
            try
            {
                StringBuilder sb = new StringBuilder(source + " :" + msg);
                sb.Append(System.Environment.NewLine);
                int cnt = 0;
                // Hex dump with 16 bytes per row, each row starting with its offset. For 20 bytes
                // this gives "[0000]" plus 16 bytes, then "[0010]" plus 4 bytes. A null buffer
                // throws here, the exception is swallowed, and nothing is logged.
                for (int i = 0; i < buf.Length; i++)
                {
                    if (cnt == 0)
                    {
                        sb.AppendFormat("                        [{0:x4}] ", i);
                    }
                    sb.AppendFormat("{0:x2} ", buf[i]);
                    if (++cnt >= 16)
                    {
                        sb.Append(System.Environment.NewLine);
                        cnt = 0;
                    }
                }
                WriteLog(Level.Debug, sb.ToString());
            }
            catch
            {
            }
        }

        public static void Info(string source, string msg)
        {
            try
            {
                WriteLog(Level.Info, string.Format("{0} :{1}", source, msg));
            }
            catch
            {
            }
        }

        public static void Warning(string source, string msg)
        {
            try
            {
                WriteLog(Level.Warning, string.Format("{0} :{1}", source, msg));
            }
            catch
            {
            }
        }

        public static void Error(string source, string msg)
        {
            try
            {
                WriteLog(Level.Error, string.Format("{0} :{1}", source, msg));
            }
            catch
            {
            }
        }

        public static void Error(string source, Exception ex)
        {
            try
            {
                string str;
                str = string.Format("{0} :{1}", source, ex.Message);
                // The target site, stack trace and one level of inner exception are added only
                // when the Debug bit is in the mask; otherwise just the message is logged.
                if ((logLevel & (uint)Level.Debug) == (uint)Level.Debug)
                {
                    string detail = string.Format("\n   {0}\n{1}", ex.TargetSite, ex.StackTrace);
                    str += detail;
                    if (ex.InnerException != null)
                    {
                        detail = string.Format("\ninner exp\n{0}", ex.InnerException.Message);
                        detail += string.Format("\n   {0}\n{1}", ex.InnerException.TargetSite, ex.InnerException.StackTrace);
                        str += detail;
                    }
                }
                WriteLog(Level.Error, str);
            }
            catch
            {
            }
        }

        public static void Error(string source, string msg, Exception ex)
        {
            try
            {
                string str = string.Format("{0} :{1} {2}", source, msg, ex.Message);
                if ((logLevel & (uint)Level.Debug) == (uint)Level.Debug)
                {
                    string detail = string.Format("\n   {0}\n{1}", ex.TargetSite, ex.StackTrace);
                    str += detail;
                    if (ex.InnerException != null)
                    {
                        detail = string.Format("\ninner exp\n{0}", ex.InnerException.Message);
                        detail += string.Format("\n   {0}\n{1}", ex.InnerException.TargetSite, ex.InnerException.StackTrace);
                        str += detail;
                    }
                }
                WriteLog(Level.Error, str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the same hex dump as the byte-array Debug overload but logs it at Error level, so
        /// it passes the default mask.
        /// </summary>
        public static void Error(string source, string msg, byte[] buf)
        {
            try
            {
                StringBuilder sb = new StringBuilder(source + " :" + msg);
                sb.Append(System.Environment.NewLine);
                int cnt = 0;
                for (int i = 0; i < buf.Length; i++)
                {
                    if (cnt == 0)
                    {
                        sb.AppendFormat("                        [{0:x4}] ", i);
                    }
                    sb.AppendFormat("{0:x2} ", buf[i]);
                    if (++cnt >= 16)
                    {
                        sb.Append(System.Environment.NewLine);
                        cnt = 0;
                    }
                }
                WriteLog(Level.Error, sb.ToString());
            }
            catch
            {
            }
        }
    }
}
