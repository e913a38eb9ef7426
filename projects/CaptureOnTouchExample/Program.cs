using System;
using System.IO;
using System.Reflection;
using COTPluginIF;

namespace CaptureOnTouchExample
{
    /// <summary>
    /// Does the host's part for one job: loads the plug-in DLL named first (default
    /// PelvaVio.Client.CaptureOnTouch.dll beside this program), creates its ICOTPlugin class,
    /// connects, creates a job id, shows the job's settings and sends the files named next to it.
    /// The job id is deleted at the end.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string dll = args.Length > 0 ? args[0] : "PelvaVio.Client.CaptureOnTouch.dll";
            Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(dll));

            ICOTPlugin plugin = null;
            foreach (Type type in assembly.GetExportedTypes())
                if (typeof(ICOTPlugin).IsAssignableFrom(type) && !type.IsAbstract)
                    plugin = (ICOTPlugin)Activator.CreateInstance(type);
            if (plugin == null)
            {
                Console.WriteLine("No ICOTPlugin in " + dll);
                return 1;
            }

            Console.WriteLine("Plug-in: {0} \"{1}\" {2}: {3}", plugin.Name, plugin.Title, plugin.Version, plugin.Description);
            Check("Connect", plugin.Connect());
            Check("SetLanguageID", plugin.SetLanguageID(0x0409));

            bool pdf = false;
            Check("IsSupportedFileType", plugin.IsSupportedFileType("pdf", ref pdf));
            Console.WriteLine("PDF supported: " + pdf);

            Guid job = Guid.Empty;
            Check("CreateID", plugin.CreateID(ref job));
            if (plugin.ShowSettingButton)
                Check("ShowSetting", plugin.ShowSetting(job, IntPtr.Zero));

            int result = 0;
            if (args.Length > 1 && plugin.IsExecutable)
                result = Check("Execute", plugin.Execute(job, string.Join("\n", args, 1, args.Length - 1), false, IntPtr.Zero));

            Check("DeleteID", plugin.DeleteID(job));
            Check("Disconnect", plugin.Disconnect());
            return result == COTPluginException.S_OK ? 0 : 1;
        }

        static int Check(string call, int hresult)
        {
            Console.WriteLine("{0}: 0x{1:X8}", call, hresult);
            return hresult;
        }
    }
}
