using System;
using System.IO;
using System.Windows.Forms;

namespace VistaQBFix
{
    /// <summary>
    /// PelvaVio.Client.VistaQBFix.exe: repairs the BelnoRen install for QuickBooks. The client's
    /// "Repair BelnoRen" menu starts it with /fixandregister; /vistafix, /register and /unregister
    /// run one part. It shows its progress and ends with exit code 0 when the fix succeeded.
    /// </summary>
    public static class Program
    {
        static readonly object _logLock = new object();

        [STAThread]
        public static int Main(string[] args)
        {
            FixType fixType = FixType.VistaFixAndRegisterBelnoRen;
            foreach (string arg in args)
            {
                string name = arg.TrimStart('/', '-').ToLowerInvariant();
                if (name == "fixandregister")
                    fixType = FixType.VistaFixAndRegisterBelnoRen;
                else if (name == "vistafix")
                    fixType = FixType.VistaFixOnly;
                else if (name == "register")
                    fixType = FixType.RegisterBelnoRenOnly;
                else if (name == "unregister")
                    fixType = FixType.UnregisterBelnoRenOnly;
            }
            Log(string.Format("Program.Main() - {0} ({1})", string.Join(" ", args), fixType));

            Application.EnableVisualStyles();
            QBFixer fixer = new QBFixer();
            using (FixerForm form = new FixerForm(fixer, fixType))
            {
                Application.Run(form);
            }
            Log(string.Format("Program.Main() - done, success {0}: {1}", fixer.Success, fixer.StatusMessage));
            return fixer.Success ? 0 : 1;
        }

        /// <summary>
        /// Appends a time-stamped line to VistaQBFix.log in the temp folder.
        /// </summary>
        public static void Log(string message)
        {
            try
            {
                lock (_logLock)
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "VistaQBFix.log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
            }
            catch
            {
            }
        }
    }
}
