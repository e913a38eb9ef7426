/*
 * Console entry point that uses registry lookups to check that the scanning software and the
 * application are installed, then registers one scanner profile per executable. Each executable
 * first gets a set-profile call. When that fails, the monitor process is stopped, given up to five
 * seconds to exit, and an add-profile call is made instead. The iX500-prefixed set and add methods
 * are used when the installed version digit is 6 or more. A monitor stopped along the way is
 * started again before exit.
 */
using System;

using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace ProfileMaker
{
    class Program
    {
        static int Main(string[] args)
        {
            // Stays RET_ERROR unless the install path lookup below succeeds, which is how the
            // later check detects a missing install.
            RetCode status = RetCode.RET_ERROR;
            string ssInstallPath = null;
            // names and files are parallel arrays, so names[i] is the profile name used for
            // files[i].
            string[] names = {"BelnoRen Toolbar", "BelnoRen Inbox"};
            string[] files = { "PelvaVio.Client.ScanReceived.exe", "PelvaVio.Client.ScanReceivedInbox.exe" };
            string dirPath = "%M";
            bool v = false;

            // IntPtr.Size is 8 only in a 64-bit process; the registry paths then go through
            // Wow6432Node to reach the 32-bit view's keys.
            bool bx64 = (8 == IntPtr.Size);

            string ret = "HKEY_LOCAL_MACHINE\\SOFTWARE" + (bx64 ? "\\Wow6432Node" : "") + "\\BelnoRen\\";
            string path = "HKEY_LOCAL_MACHINE\\SOFTWARE" + (bx64 ? "\\Wow6432Node" : "") + "\\Microsoft\\Windows\\CurrentVersion\\App Paths\\PfuSsMon.exe";
            // Registry.GetValue returns null when the key or value is absent, and the check below
            // treats that as not installed.
            string ssInstPath = (string)Registry.GetValue(path, "path", null);
            string key = "SOFTWARE" + (bx64 ? "\\Wow6432Node" : "") + "\\PFU\\ScanSnap Manager";
            bool iX500 = false;

            //Check args
            foreach (string arg in args)
            {
                // Help prints and exits with 0 at once, before any registry access; unrecognised
                // arguments are ignored.
                if ("--verbose" == arg || "-v" == arg)
                {
                    v = true;
                }
                else if ("--help" == arg || "-h" == arg)
                {
                    Console.WriteLine("This is ScanSnap Configuration Utility For BelnoRen");
                    Console.WriteLine("Use -v or --verbose for verbose mode");
                    return 0;
                }
            }

            //Check ScanSnap Install Path
            if (ssInstPath != null)
            {
                const int iX500Version = 6;
                int version = 0;
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(key);
                string[] versions = rk.GetSubKeyNames();
                // The last subkey name is taken as the latest version, and its second character is
                // read as the version digit; for a subkey named "A6B", Substring(1, 1) yields "6",
                // which meets the threshold.
                int index = versions.Length - 1;
                string latest = versions[index];
                version = Convert.ToInt32(latest.Substring(1, 1));//Ignore look and feel

                if (version >= iX500Version)
                {
                    iX500 = true;
                }
                status = RetCode.RET_OK;
            }

            //Check ScanSnap
            if (status == RetCode.RET_ERROR)
            {
                if (v)
                {
                    Console.WriteLine("ScanSnap is not installed.");
                }

                return (int)status;
            }

            //Check BelnoRen Install Path
            ssInstallPath = (string)Registry.GetValue(ret, "Path", null);
            if (ssInstallPath == null)
            {
                if (v)
                {
                    Console.WriteLine("BelnoRen is not installed.");
                }

                // -1 has the same value as RET_ERROR.
                return -1;
            }

            // A trailing backslash is needed because executable paths are built by plain string
            // concatenation.
            if (!ssInstallPath.EndsWith("\\"))
            {
                ssInstallPath += "\\";
            }

            ProfileMaker maker = new ProfileMaker();
            // GetEnvironment must succeed before any set or add profile call on this instance.
            status = maker.GetEnvironment();
            if (status != RetCode.RET_OK)
            {
                if (v)
                {
                    Console.WriteLine("Unable to read environment variables");
                }

                return (int)status;
            }

            //Check if PFuSsMon.exe is running
            bool bIsSsMonRunng = false;
            for (int i = 0; i < files.Length; ++i)
            {
                string f = files[i];
                string exe = ssInstallPath + f;

                // A missing executable sets the error status, but the loop still goes on to the
                // next file.
                if (!File.Exists(exe))
                {
                     status = RetCode.RET_ERROR;
                     if (v)
                     {
                         Console.WriteLine(exe + " does not exist");
                     }
                }
                else
                {
                    if (iX500)
                    {
                        // The third argument is the current file.
                        status = maker.iX500SSM_SetProfile(names[i], exe, f, dirPath, null);
                    }
                    else
                    {
                        status = maker.SetProfile(names[i], exe, f, dirPath, null);
                    }

                    // A failed set leads to adding a new profile; the monitor is asked to
                    // terminate first, and the flag records that it must be restarted afterwards.
                    if (status != RetCode.RET_OK)
                    {
                        Process[] ps = Process.GetProcessesByName("PFuSsMon");
                        if (ps.Length != 0)
                        {
                            bIsSsMonRunng = true;
                            Process.Start("cmd", "/c Taskkill /im PFuSsMon.exe");
                        }

                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        // Polls until no monitor process remains or 5000 ms have passed; the add
                        // is attempted either way.
                        do
                        {
                            if (sw.ElapsedMilliseconds > 5000)
                            {
                                break;
                            }
                            ps = Process.GetProcessesByName("PFuSsMon");
                        } while (ps.Length != 0);
                        sw.Stop();

                        if (iX500)
                        {
                            status = maker.iX500SSM_AddProfile(names[i], exe ,f, dirPath);
                        }
                        else
                        {
                            status = maker.AddProfile(names[i], exe, f, dirPath);
                        }

                        if (status != RetCode.RET_OK)
                        {
                            if (v)
                            {
                                Console.WriteLine("Unable to add the new profile");
                            }
                        }
                    }
                }
            }
            // Restarts the monitor only if it was found running and asked to stop inside the loop.
            if (bIsSsMonRunng)
            {
                ProcessStartInfo start = new ProcessStartInfo("PfuSsMon.exe");
                Process.Start(start);
            }
            // Each iteration overwrites status, so the exit code reflects only the last file
            // processed, and an earlier failure is lost if a later file succeeds.
            return (int)status;
        }
    }
}
