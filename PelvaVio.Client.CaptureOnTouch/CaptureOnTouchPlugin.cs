using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using COTPluginIF;

namespace PelvaVio.Client.CaptureOnTouch
{
    /// <summary>
    /// The BelnoRen output plug-in of Canon CaptureOnTouch. The host asks it for an id per job
    /// (CreateID, CopyID, DeleteID), shows a job's settings through ShowSetting and, after a scan,
    /// calls Execute with the job's id and the scanned PDF files. The job's PluginSetting decides
    /// where the files go: PelvaVio.Client.ScanReceived.exe hands them to the active BelnoRen
    /// window, PelvaVio.Client.ScanReceivedInbox.exe to the Inbox (both beside this DLL).
    /// </summary>
    [ComVisible(true)]
    [Guid("F28937B4-9097-4FD4-93FC-0FF22247ACF2")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CaptureOnTouchPlugin : ICOTPlugin
    {
        private const string ToolbarExe = "PelvaVio.Client.ScanReceived.exe";
        private const string InboxExe = "PelvaVio.Client.ScanReceivedInbox.exe";

        public string Name
        {
            get { return "BelnoRen"; }
        }

        public string Title
        {
            get { return "BelnoRen"; }
        }

        public string Description
        {
            get { return "Sends scanned PDF files to the active BelnoRen window or to the BelnoRen Inbox."; }
        }

        public string Version
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public bool ShowSettingButton
        {
            get { return true; }
        }

        public bool ShowCommonSettingButton
        {
            get { return false; }
        }

        public bool IsExecutable
        {
            get { return true; }
        }

        public int Connect()
        {
            return COTPluginException.S_OK;
        }

        public int Disconnect()
        {
            return COTPluginException.S_OK;
        }

        public int SetLanguageID(ushort LanguageID)
        {
            return COTPluginException.S_OK;
        }

        /// <summary>A new job starts with the files going to the active BelnoRen window.</summary>
        public int CreateID(ref Guid newid)
        {
            try
            {
                newid = Guid.NewGuid();
                new PluginSetting().Save(newid);
                return COTPluginException.S_OK;
            }
            catch (Exception)
            {
                return COTPluginException.PLUGIN_ERROR_CREATEID;
            }
        }

        public int DeleteID(Guid id)
        {
            try
            {
                return PluginSetting.Delete(id) ? COTPluginException.S_OK : COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND;
            }
            catch (Exception)
            {
                return COTPluginException.PLUGIN_ERROR_DELETEID;
            }
        }

        public int CopyID(Guid srcid, ref Guid dstid)
        {
            try
            {
                PluginSetting setting = PluginSetting.Load(srcid);
                if (setting == null)
                    return COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND;

                dstid = Guid.NewGuid();
                setting.Save(dstid);
                return COTPluginException.S_OK;
            }
            catch (Exception)
            {
                return COTPluginException.PLUGIN_ERROR_COPYID;
            }
        }

        /// <summary>
        /// The dialog writes the choice into the setting as the user clicks, so what it holds when
        /// the dialog closes is stored.
        /// </summary>
        public int ShowSetting(Guid id, IntPtr hWindow)
        {
            try
            {
                PluginSetting setting = PluginSetting.Load(id);
                if (setting == null)
                    return COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND;

                using (var dlg = new ConfigureSettingsDlg(setting))
                {
                    dlg.ShowDialog(Control.FromHandle(hWindow));
                }

                setting.Save(id);
                return COTPluginException.S_OK;
            }
            catch (Exception)
            {
                return COTPluginException.PLUGIN_ERROR_SHOWSETTING;
            }
        }

        public int ShowCommonSetting(IntPtr hWindow)
        {
            return COTPluginException.S_OK;
        }

        public int IsSupportedFileType(string Extention, ref bool bEnable)
        {
            bEnable = string.Equals(Extention.TrimStart('.'), "pdf", StringComparison.OrdinalIgnoreCase);
            return COTPluginException.S_OK;
        }

        /// <summary>
        /// Starts the BelnoRen program the job's setting names with the files, one path a line (or
        /// separated by '|') in <paramref name="filelist"/>, and waits for it; the program copies
        /// them, so the host's files may be deleted afterwards when <paramref name="bfiledelete"/> is set.
        /// </summary>
        public int Execute(Guid id, string filelist, bool bfiledelete, IntPtr hWindow)
        {
            try
            {
                PluginSetting setting = PluginSetting.Load(id);
                if (setting == null)
                    return COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND;

                string[] files = filelist.Split(new[] { '\r', '\n', '|' }, StringSplitOptions.RemoveEmptyEntries);
                var arguments = new StringBuilder();
                foreach (string file in files)
                    arguments.Append('"').Append(file).Append("\" ");

                // CodeBase, not Location: a host that shadow-copies plug-ins loads this DLL from a
                // copy, while the programs stay beside the original.
                string exe = Path.Combine(Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath),
                    setting.AttachToInbox ? InboxExe : ToolbarExe);

                using (Process process = Process.Start(new ProcessStartInfo(exe, arguments.ToString()) { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        return COTPluginException.PLUGIN_ERROR_EXECUTE;
                }

                if (bfiledelete)
                {
                    foreach (string file in files)
                        File.Delete(file);
                }

                return COTPluginException.S_OK;
            }
            catch (Exception)
            {
                return COTPluginException.PLUGIN_ERROR_EXECUTE;
            }
        }
    }
}
