using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace BMS.Tests
{
    /// <summary>
    /// The network namespace the network charger tests make for themselves, so that no mDNS query
    /// leaves on the machine's own interfaces. The program skips loopback and sends with multicast
    /// loopback off, so its queries cross a veth pair (bms0, bms1, each with an address of its own,
    /// accept_local on) to the stand-in, which serves TCP on lo at 127.0.0.x. The stand-in runs
    /// under `ip netns exec`; a job runs through Run, on threads that entered the namespace as
    /// `ip netns exec` does (threads they start are inside too, and so are the tasks they start,
    /// which this scheduler runs on threads of their own).
    /// </summary>
    public sealed class NetNamespace : TaskScheduler, IDisposable
    {
        public readonly string Name = "bmsnet-test-" + Process.GetCurrentProcess().Id;

        readonly string charger;

        public NetNamespace()
        {
            // dotnet test builds only the test project and what it references: the stand-in is
            // built here, into its own bin folder of the tests' configuration.
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            int t = dir.LastIndexOf("/tests/");
            string config = dir.Substring(dir.IndexOf("/bin/", t) + 5).Split('/')[0];
            charger = dir.Substring(0, t) + "/stubs/NetCharger/bin/" + config + "/net48/NetCharger.exe";
            Exec("dotnet", string.Format("build -c {0} \"{1}/stubs/NetCharger/NetCharger.csproj\"", config, dir.Substring(0, t)));
            string n = "-n " + Name + " ";
            foreach (string args in new[] { "netns add " + Name, n + "link add bms0 type veth peer name bms1",
                n + "addr add 10.213.0.1/24 dev bms0", n + "addr add 10.213.0.2/24 dev bms1", n + "link set lo up",
                n + "link set bms0 up", n + "link set bms1 up",
                "netns exec " + Name + " sh -c \"echo 1 > /proc/sys/net/ipv4/conf/all/accept_local\"" })
                Exec("ip", args);
        }

        static void Exec(string cmd, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(cmd + " " + args + " failed: " + output);
            }
        }

        public void Dispose()
        {
            Process.Start(new ProcessStartInfo("ip", "netns del " + Name) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>
        /// Writes the charger file and starts the stand-in on it inside the namespace; returns once
        /// it listens.
        /// </summary>
        public Process StartCharger(string chargers)
        {
            string file = Path.Combine(TestEnv.Home, "chargers.txt");
            File.WriteAllText(file, chargers);
            Process p = Process.Start(new ProcessStartInfo("ip", string.Format("netns exec {0} mono \"{1}\" \"{2}\"", Name, charger, file))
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

        public T Run<T>(Func<T> job)
        {
            return Task.Factory.StartNew(() => { Enter(); return job(); }, CancellationToken.None, TaskCreationOptions.None, this)
                .GetAwaiter().GetResult();
        }

        public void Run(Action job)
        {
            Run(() => { job(); return 0; });
        }

        [DllImport("libc", SetLastError = true)]
        static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)]
        static extern int close(int fd);
        [DllImport("libc", SetLastError = true)]
        static extern int setns(int fd, int nstype);
        [DllImport("libc", SetLastError = true)]
        static extern int unshare(int flags);
        [DllImport("libc", SetLastError = true)]
        static extern int mount(string source, string target, string type, ulong flags, IntPtr data);

        /// <summary>
        /// The namespace's network for this thread, and a mount namespace of its own with /sys
        /// mounted anew, where NetworkInterface reads the namespace's interfaces.
        /// </summary>
        void Enter()
        {
            const int CLONE_NEWNS = 0x20000, CLONE_NEWNET = 0x40000000;
            const ulong MS_REC = 0x4000, MS_SLAVE = 0x80000;
            int fd = open("/var/run/netns/" + Name, 0);
            bool ok = fd >= 0 && setns(fd, CLONE_NEWNET) == 0 && unshare(CLONE_NEWNS) == 0 &&
                mount("none", "/", null, MS_REC | MS_SLAVE, IntPtr.Zero) == 0 && mount(Name, "/sys", "sysfs", 0, IntPtr.Zero) == 0;
            int errno = Marshal.GetLastWin32Error();
            if (fd >= 0)
                close(fd);
            if (!ok)
                throw new IOException("cannot enter network namespace " + Name + ", errno " + errno);
        }

        protected override void QueueTask(Task task)
        {
            new Thread(() => TryExecuteTask(task)) { IsBackground = true }.Start();
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return new Task[0];
        }
    }
}
