// Stand-in for the Windows service control manager, which Mono does not have: the
// ServiceController members the loader and the tray program call. A service is registered in the
// file "services" beside the calling program, one "name=executable" line each (the build writes
// it). It runs under Debian's mono-service, through the link mono-service.exe beside the service,
// with a lock file that holds its process id; it is Running while that process lives, and Stop
// sends it SIGTERM (mono-service then calls OnStop).
using System.Diagnostics;
using System.IO;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        private readonly string name;
        private ServiceControllerStatus status;

        public ServiceController(string name)
        {
            this.name = name;
        }

        public string DisplayName
        {
            get { return name; }
        }

        public ServiceControllerStatus Status
        {
            // Read on first use, and again on each Refresh; an unregistered service throws.
            get
            {
                if (status == 0)
                    Refresh();
                return status;
            }
        }

        public void Refresh()
        {
            status = ProcessId(Executable()) > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
        }

        public void Start()
        {
            string exe = Executable();
            if (ProcessId(exe) > 0)
                throw new InvalidOperationException("An instance of the service is already running.");
            string dir = Path.GetDirectoryName(exe);
            ProcessStartInfo info = new ProcessStartInfo("setsid", "mono \"" + Path.Combine(dir, "mono-service.exe")
                + "\" -l:\"" + LockFile(exe) + "\" -d:\"" + dir + "\" -n:\"" + name + "\" \"" + exe + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.WorkingDirectory = dir;
            Process.Start(info);
            // The call returns once the service has started: mono-service then handles SIGTERM.
            for (int i = 0; i < 100 && !HandlesStop(ProcessId(exe)); i++)
                System.Threading.Thread.Sleep(100);
            Refresh();
        }

        public void Stop()
        {
            string exe = Executable();
            int pid = ProcessId(exe);
            if (pid == 0)
                throw new InvalidOperationException("Cannot stop " + name + " service on computer '.'.");
            Process.Start("kill", "-TERM " + pid).WaitForExit();
            for (int i = 0; i < 100 && ProcessId(exe) > 0; i++)
                System.Threading.Thread.Sleep(100);
            Refresh();
        }

        private string Executable()
        {
            string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services");
            if (File.Exists(registry))
            {
                foreach (string line in File.ReadAllLines(registry))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && line.Substring(0, eq) == name)
                        return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, line.Substring(eq + 1)));
                }
            }
            throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
        }

        private static string LockFile(string exe)
        {
            return exe + ".lock";
        }

        /// <summary>The id of the service's live process, or 0.</summary>
        private static int ProcessId(string exe)
        {
            int pid;
            if (!File.Exists(LockFile(exe)) || !int.TryParse(File.ReadAllText(LockFile(exe)).Trim(), out pid))
                return 0;
            string status = "/proc/" + pid + "/status";
            return File.Exists(status) && !File.ReadAllText(status).Contains("State:\tZ") ? pid : 0;
        }

        /// <summary>Whether the process catches SIGTERM (bit 15 of SigCgt in its status).</summary>
        private static bool HandlesStop(int pid)
        {
            if (pid == 0)
                return false;
            foreach (string line in File.ReadAllLines("/proc/" + pid + "/status"))
                if (line.StartsWith("SigCgt:"))
                    return (Convert.ToUInt64(line.Substring(7).Trim(), 16) & 0x4000) != 0;
            return false;
        }
    }
}
