using System;
using System.IO;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.ScanReceived
{
    /// <summary>
    /// Started by a scanner's software with the scanned files as arguments. Each file is handed to the
    /// running client the way it takes files from outside: copied into the "Upload to BelnoRen" folder
    /// that its file router crawls (the Inbox subfolder with -attachinbox, which
    /// PelvaVio.Client.ScanReceivedInbox.exe puts first), after which the router and the scan listener
    /// are woken through their named events. Returns 0 when at least one file was handed over, else -1.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            bool attachInbox = false;
            int received = 0;
            string folder = UploadToBelnoRen.GetBelnoRenFolder();

            foreach (string arg in args)
            {
                if (arg == "-attachinbox")
                {
                    attachInbox = true;
                    continue;
                }

                if (!File.Exists(arg))
                {
                    Console.Error.WriteLine(arg + " does not exist");
                    continue;
                }

                string target = attachInbox ? Path.Combine(folder, "Inbox") : folder;
                Directory.CreateDirectory(target);

                // A file of the same name still waiting in the folder is kept: "scan.pdf" becomes
                // "scan (1).pdf".
                string name = Path.GetFileName(arg);
                string path = Path.Combine(target, name);
                for (int n = 1; File.Exists(path); n++)
                    path = Path.Combine(target, Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name));

                // Written under a .tmp name first: the router skips .tmp files, so it never takes a
                // half-copied file.
                File.Copy(arg, path + ".tmp");
                File.Move(path + ".tmp", path);
                received++;
            }

            Signal(attachInbox ? "PelvaVio.Client.AttachInbox" : "PelvaVio.Client.ScanReceived");
            Signal("PelvaVio.Client.FileRouter");

            return received > 0 ? 0 : -1;
        }

        private static void Signal(string name)
        {
            using (var handle = new EventWaitHandle(false, EventResetMode.AutoReset, name))
            {
                handle.Set();
            }
        }
    }
}
