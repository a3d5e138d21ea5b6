using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace BMS.Tests
{
    /// <summary>
    /// The whole test run goes inside the network namespace that stubs/NetCharger/netns makes (the
    /// README's test command), so that no mDNS query leaves on the machine's own interfaces, even
    /// from the tasks frmMain starts: the program skips loopback and sends with multicast loopback
    /// off, so its queries cross the veth pair bms0/bms1 to the charger stand-in, which serves TCP
    /// on lo. The stand-in, built with the solution, runs here as a plain child process.
    /// </summary>
    static class NetNamespace
    {
        public const string Command = "dotnet build BMS.slnx && MONO_IOMAP=all xvfb-run -a stubs/NetCharger/netns dotnet test BMS.slnx --no-build";

        /// <summary>
        /// Fails at once outside the namespace (no interface bms0), before anything is sent.
        /// </summary>
        public static void Check()
        {
            if (!NetworkInterface.GetAllNetworkInterfaces().Any(n => n.Name == "bms0"))
                throw new InvalidOperationException("The network tests run only inside the network namespace of stubs/NetCharger/netns " +
                    "(no interface bms0 here), so that no mDNS query leaves on this machine's interfaces. Run the tests as README.md says: " + Command);
        }

        /// <summary>
        /// Writes the charger file and starts the stand-in on it; returns once it listens.
        /// </summary>
        public static Process StartCharger(string chargers)
        {
            Check();
            // The stand-in's bin folder of the tests' configuration: tests/BMS.Tests/bin/CONFIG/net48.
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            int t = dir.LastIndexOf("/tests/");
            string config = dir.Substring(dir.IndexOf("/bin/", t) + 5).Split('/')[0];
            string exe = dir.Substring(0, t) + "/stubs/NetCharger/bin/" + config + "/net48/NetCharger.exe";
            string file = Path.Combine(TestEnv.Home, Guid.NewGuid().ToString("N") + ".net-chargers");
            File.WriteAllText(file, chargers);
            Process p = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"", exe, file))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            Task<string> ready = Task.Run(() =>
            {
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null && line != "ready") { }
                return line;
            });
            if (!ready.Wait(30000) || ready.Result == null)
            {
                if (!p.HasExited)
                    p.Kill();
                throw new InvalidOperationException("the charger stand-in did not start: " + p.StandardError.ReadToEnd());
            }
            return p;
        }
    }
}
