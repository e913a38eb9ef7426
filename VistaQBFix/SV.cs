using System;
using System.Diagnostics;
using System.IO;

namespace VistaQBFix
{
    /// <summary>
    /// The BelnoRen client installed beside this program: shut it down, and register or unregister
    /// it (the client's own /register and /unregister, which register its type libraries, COM
    /// servers and installers).
    /// </summary>
    internal static class SV
    {
        const string ClientProcessName = "PelvaVio.Client";
        const string ClientExecutable = "PelvaVio.Client.exe";
        const int ShutdownWait = 30000;

        /// <summary>
        /// Asks every running client to close its main window and waits for it; a client that
        /// does not end in time is killed.
        /// </summary>
        public static void Shutdown(StatusDelegate status)
        {
            status(5, Resources.ShuttingDown);
            foreach (Process process in Process.GetProcessesByName(ClientProcessName))
            {
                using (process)
                {
                    if (process.Id == Process.GetCurrentProcess().Id)
                        continue;
                    Program.Log(string.Format("SV.Shutdown() - Closing process {0}", process.Id));
                    if (!process.CloseMainWindow() || !process.WaitForExit(ShutdownWait))
                    {
                        Program.Log(string.Format("SV.Shutdown() - Killing process {0}", process.Id));
                        process.Kill();
                        process.WaitForExit(ShutdownWait);
                    }
                }
            }
            status(20, Resources.ShutDown);
        }

        public static void Register(StatusDelegate status)
        {
            status(60, Resources.Registering);
            Run("/register");
            status(100, Resources.Registered);
        }

        public static void Unregister(StatusDelegate status)
        {
            status(60, Resources.Unregistering);
            Run("/unregister");
            status(100, Resources.Unregistered);
        }

        /// <summary>
        /// Runs the client with the argument and waits; a non-zero exit code fails the step.
        /// </summary>
        static void Run(string argument)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ClientExecutable);
            if (!File.Exists(file))
                throw new FileNotFoundException(string.Format(Resources.ClientNotFound, file), file);

            ProcessStartInfo startInfo = new ProcessStartInfo(file, argument);
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = Path.GetDirectoryName(file);
            Program.Log(string.Format("SV.Run() - {0} {1}", file, argument));
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                Program.Log(string.Format("SV.Run() - exit code {0}", process.ExitCode));
                if (process.ExitCode != 0)
                    throw new ApplicationException(string.Format(Resources.RegistrationFailed, argument, process.ExitCode));
            }
        }
    }
}
