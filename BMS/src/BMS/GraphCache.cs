using System;
using System.IO;

namespace BMS
{
    /// <summary>
    /// Keeps discharge graphs between runs, one CSV file per charger and channel, in a GraphCache
    /// folder of the per-user folder that holds BmsConfig's files.
    /// </summary>
    static class GraphCache
    {
        static string cacheDirectory;

        public static void Initialize(string ProductName)
        {
            cacheDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductName, "GraphCache");
            if (!Directory.Exists(cacheDirectory))
            {
                Directory.CreateDirectory(cacheDirectory);
            }
        }

        static string cacheFile(string hostName, int ch)
        {
            return Path.Combine(cacheDirectory, string.Format("{0}.{1}.csv", hostName, ch));
        }

        /// <summary>
        /// Overwrites the file of the graph's charger and channel.
        /// </summary>
        public static void Save(GraphInfo gi)
        {
            gi.WriteCsvFile(cacheFile(gi.hostName, gi.channel));
        }

        /// <summary>
        /// Returns null when the channel has no cached graph or its file does not read.
        /// </summary>
        public static GraphInfo GetGraph(string hostName, int ch)
        {
            string file = cacheFile(hostName, ch);
            if (!File.Exists(file))
            {
                return null;
            }
            GraphInfo gi = new GraphInfo();
            if (!gi.ReadCsvFile(file))
            {
                return null;
            }
            gi.hostName = hostName;
            gi.channel = ch;
            return gi;
        }
    }
}
