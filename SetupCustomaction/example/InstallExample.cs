// The installer host's part of an install, and no more: it gives the custom action the "dir"
// parameter of the install folder and calls Install, Commit, then Uninstall, as the Windows
// installer does.
using System;
using System.Collections;
using System.Configuration.Install;

class InstallExample
{
    static void Main(string[] args)
    {
        string dir = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
        var action = new SetupCustomaction.Customaction();
        action.Context = new InstallContext();
        action.Context.Parameters["dir"] = dir;
        var state = new Hashtable();

        action.Install(state);
        Console.WriteLine("Install: done, nothing added yet");
        action.Commit(state);
        Console.WriteLine("Commit: firewall rule \"BMS\" asked for " + System.IO.Path.Combine(dir, "BMS.exe"));
        action.Uninstall(state);
        Console.WriteLine("Uninstall: firewall rule \"BMS\" asked to be removed");
    }
}
