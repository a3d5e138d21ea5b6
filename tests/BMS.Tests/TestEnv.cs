using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BMS.Tests
{
    /// <summary>
    /// Points the per-user folders at a fresh temporary folder and starts the program's core as
    /// frmMain's InitializeBMS does, once for the whole test run.
    /// </summary>
    static class TestEnv
    {
        static bool started;
        public static string Home;

        public static void Start()
        {
            if (started)
                return;
            Home = Path.Combine(Path.GetTempPath(), "bms-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "share"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
            TraceLog.Initialize("BMS");
            TraceLog.Start("");
            BmsConfig.Initialize("BMS");
            BmsDatabase.Initialize("BMS");
            started = true;
        }
    }
}
