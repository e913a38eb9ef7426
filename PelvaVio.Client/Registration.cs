/*
 * Registers or unregisters the client's COM type libraries, an unmanaged control and .NET
 * assemblies by running external command-line tools, then loads and unloads the installed plugin
 * profile and prepares shared data folders. PerformRegistration walks four fixed file lists in
 * order and hands each name to a helper. The helper builds the tool's argument list and calls
 * RunProcess, which logs the tool's output and counts only exit code zero as success. Results are
 * combined with &=, so one failing file does not stop the others, and the combined result becomes
 * exit code 0 or 255. Tool paths come from FrameworkToolPath or System32ExePath, which throw
 * FileNotFoundException when nothing is found; each helper catches that and returns false.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Log;

using CSharpTest.Net.IO;
using CSharpTest.Net.Processes;

using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;

namespace PelvaVio
{
    internal static class Registration
    {
        static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// File names in these lists are relative to the application folder; each helper joins them
        /// with AppDomain.CurrentDomain.BaseDirectory before passing a full path to its tool.
        /// </summary>
        static readonly string[] RegisterTypeLibraries = new string[]{
                    "PelvaVio.Client.SDK.tlb",
                    "PelvaVio.Client.SDK.Utils.tlb",
                    "PelvaVioClientIntegrationInterfaces.tlb"};
        
        static readonly string[] RegisterUnmanagedFiles = new string[]{
                    "GdViewerpro4.ocx"
            };

        static readonly string[] RegisterAssemblies = new string[]{
                    "PelvaVio.Client.SDK.dll",
                    "PelvaVio.Client.Integration.QuickBooks.Implementation.dll"
            };

        static readonly string[] InstallAssemblies = new string[]{
                    "BelnoRen.Exceptions.dll"
            };

        /// <summary>
        /// Returns a process exit code: 0 when every step succeeded, 255 when any helper returned
        /// false or the main sequence threw.
        /// </summary>
        public static int RegisterAll(string[] args)
        {
            return PerformRegistration(args, true) ? 0 : 255;
        }

        public static int UnregisterAll(string[] args)
        {
            return PerformRegistration(args, false) ? 0 : 255;
        }

        private static bool PerformRegistration(string[] args, bool isRegistering)
        {
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Prefix for the log context name and every log message, giving for example "register"
            // or "unregister" and "unregistering typelib: ...".
            string registering = isRegistering ? "" : "un";
            bool success = true;
            using (ILogContext context = Logger.Start(registering + "register"))
            {
                try
                {
                    foreach (string fileName in RegisterTypeLibraries)
                    {
                        Logger.InfoFormat(registering + "registering typelib: {0}", fileName);
                        // The &= keeps any earlier false while still running every remaining file.
                        success &= RegisterTypeLibrary(isRegistering, fileName);
                    }

                    foreach (string fileName in RegisterUnmanagedFiles)
                    {
                        Logger.InfoFormat(registering + "registering unmanaged: {0}", fileName);
                        success &= RegisterUnmanaged(isRegistering, fileName);
                    }

                    foreach (string fileName in RegisterAssemblies)
                    {
                        Logger.InfoFormat(registering + "registering assembly: {0}", fileName);
                        success &= RegAsmAssembly(isRegistering, fileName);
                    }

                    foreach (string fileName in InstallAssemblies)
                    {
                        Logger.InfoFormat(registering + "installing assembly: {0}", fileName);
                        success &= RunInstallUtil(isRegistering, fileName);
                    }

                    Logger.InfoFormat(registering + "registering plugins...");
                    // Loading the installed profile and unloading it at once is what the log calls
                    // plugin registration; the same load runs when unregistering, and an exception
                    // here reaches the outer catch and sets success to false.
                    ServiceManager.LoadProfile(ServiceLocation.Installed, ServiceConfiguration.Default);
                    ServiceManager.Unload();
                    Logger.InfoFormat(registering + "registering plugins complete.");

                    //create a PTDesktop folder in the systems CommonApplicationData folder
                    //and grant full control rights
                    string ptDesktopPath = null;
                    // Folder setup errors are only logged and never change success, so the run can
                    // still report 0 when the folders could not be created or secured.
                    try
                    {
                        ptDesktopPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Intuit\\PTDesktop");
                        Directory.CreateDirectory(ptDesktopPath);
                        // The built-in Users SID needs no domain SID, so null is passed.
                        GrantFullControlForFolder(ptDesktopPath, WellKnownSidType.BuiltinUsersSid, null);
                        // Each subfolder gets its own explicit grant rather than relying only on
                        // what it inherits from the parent.
                        foreach (string dir in new string[] { "Log", "PendingPrintJobs", "PendingPrintJobs\\BelnoRen" })
                        {
                            string fullPath = Path.Combine(ptDesktopPath, dir);
                            Directory.CreateDirectory(fullPath);
                            GrantFullControlForFolder(fullPath, WellKnownSidType.BuiltinUsersSid, null);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception from the file loops or the plugin load ends the sequence
                    // there; later lists and the folder setup are skipped.
                    Logger.Error(ex);
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Makes sure the folder has an explicit Allow FullControl rule for the given well-known
        /// SID. Only explicit rules are read, and they are matched to the SID by comparing SID
        /// strings. A matching rule that denies, or grants anything other than exactly FullControl,
        /// is removed. The ACL is rewritten unless an exact rule exists and nothing needs removing.
        /// Example: Users holds an explicit Allow ReadAndExecute rule, so that rule is removed,
        /// FullControl is added and true is returned; false means nothing was written.
        /// </summary>
        public static bool GrantFullControlForFolder(string dirPath, WellKnownSidType sidType, SecurityIdentifier domain)
        {
            // Get the old security for the folder
            DirectorySecurity securityDetails = Directory.GetAccessControl(dirPath);
            SecurityIdentifier madeFromWellKnownSid = new SecurityIdentifier(sidType, domain);
            // Set to true when an explicit Allow FullControl rule for the SID is already present.
            bool denyRights = false;
            List<FileSystemAccessRule> accessRulesToCleanup = new List<FileSystemAccessRule>();

            foreach (FileSystemAccessRule rule in
                securityDetails.GetAccessRules(true, false, typeof(SecurityIdentifier)))
            {
                if (madeFromWellKnownSid.Value == rule.IdentityReference.Value) // If the identity matches 
                { 
                    // Check for rules that might prohibit what we need
                    if (AccessControlType.Allow != rule.AccessControlType || // If they deny anything on the folder
                         FileSystemRights.FullControl != rule.FileSystemRights)  // Or if they don't grant full control.
                        accessRulesToCleanup.Add(rule); // Add rule to list of rules to remove
                    else
                        denyRights = true; // Don't act on this folder
                    // Otherwise, we simply skip this access rule as it is already complete
                }
            }

            // If they don't already have the right to full control...
            if (!denyRights || accessRulesToCleanup.Count > 0)
            {
                // Remove the bad rules
                foreach (var rule in accessRulesToCleanup)
                    securityDetails.RemoveAccessRule(rule);

                // Create an object that represents the access rule we are modifying
                FileSystemAccessRule accessRule = new FileSystemAccessRule(
                    madeFromWellKnownSid,
                    FileSystemRights.FullControl,
                    AccessControlType.Allow);

                // Set the new rule
                securityDetails.AddAccessRule(accessRule);

                // Save changes on the security object back to the folder
                Directory.SetAccessControl(dirPath, securityDetails);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Registration passes /codebase so the registry records the assembly's file location;
        /// unregistration passes /unregister instead. For example, registering yields /codebase
        /// /nologo followed by the full path of PelvaVio.Client.SDK.dll.
        /// </summary>
        static bool RegAsmAssembly(bool installing, string assemblyFile)
        {
            try
            {
                string AssemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyFile);
                var args = new List<string>();
                if (!installing)
                    args.Add("/unregister");
                else
                    args.Add("/codebase");

                args.Add("/nologo");
                args.Add(string.Format("{0}", AssemblyPath));

                // RegAsmExe resolves the tool on each call and throws when it is absent; that
                // exception is caught below and turns into false.
                return RunProcess(RegAsmExe, args.ToArray());
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Logs and install state go under the per-user AppData\BelnoRen\InstallUtil\&lt;assembly
        /// name&gt;, for example ...\InstallUtil\BelnoRen.Exceptions\install.log. Install and
        /// uninstall share this state directory.
        /// </summary>
        static bool RunInstallUtil(bool installing, string fileName)
        {
            try
            {
                string AssemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

                string instLogDir = System.IO.Path.Combine(AppDataFolder, "InstallUtil");
                // The state folder is named after the file without its extension and is created if
                // missing, because InstallUtil is told to write its log and state files there.
                instLogDir = System.IO.Path.Combine(instLogDir, System.IO.Path.GetFileNameWithoutExtension(AssemblyPath));
                if (!System.IO.Directory.Exists(instLogDir))
                    System.IO.Directory.CreateDirectory(instLogDir);

                var args = new List<string>();
                // Installing passes no mode switch; only uninstalling adds /uninstall, and all
                // other arguments are the same in both directions.
                if (!installing)
                    args.Add("/uninstall");

                args.Add("/ShowCallStack");
                args.Add(string.Format("/LogToConsole=true"));
                args.Add(string.Format("/LogFile={0}", System.IO.Path.Combine(instLogDir, "install.log")));
                args.Add(string.Format("/InstallStateDir={0}", instLogDir));
                args.Add(string.Format("{0}", AssemblyPath));

                return RunProcess(InstallUtilExe,
                    args.ToArray());
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// The tool is first looked up in the framework folders. Only when that lookup throws
        /// FileNotFoundException is a copy written from the embedded resource into the application
        /// folder. That copy is wrapped in a TempFile, which the finally block disposes after the
        /// tool has run, whether or not it succeeded.
        /// </summary>
        static bool RegisterTypeLibrary(bool installing, string fileName)
        {
            TempFile regtlibsvi = null;
            try
            {
                string regtlibsviExe;
                try
                {
                    regtlibsviExe = FrameworkToolPath("regtlibv12.exe");
                }
                catch (FileNotFoundException)
                {
                    regtlibsviExe = (regtlibsvi = new TempFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "regtlibv12.exe"))).TempPath;
                    using (var write = regtlibsvi.Open())
                    using (var read = typeof(Registration).Assembly
                        .GetManifestResourceStream(typeof(Registration).Namespace + ".Resources.regtlibv12.exe"))
                        IOStream.CopyStream(read, write);
                }
                string TypeLibPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

                var args = new List<string>();
                // -u switches the tool to unregistering; registering passes just the type library
                // path.
                if (!installing)
                    args.Add("-u");

                args.Add(TypeLibPath);

                return RunProcess(regtlibsviExe, args.ToArray());
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
            finally
            {
                if (regtlibsvi != null)
                    regtlibsvi.Dispose();
            }
        }

        /// <summary>
        /// Runs regsvr32 from the system folder; /s suppresses its message boxes so the run needs
        /// no user input, and /u comes first when unregistering.
        /// </summary>
        static bool RegisterUnmanaged(bool installing, string fileName)
        {
            try
            {
                string ComPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

                var args = new List<string>();
                if (!installing)
                    args.Add("/u");

                args.Add("/s");
                args.Add(ComPath);

                return RunProcess(RegSvr32Exe, args.ToArray());
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Logs the command and runs it in the application folder, with its output forwarded to the
        /// log; only exit code 0 counts as success. The output handler is attached before Run so no
        /// line is missed.
        /// </summary>
        static bool RunProcess(string exePath, string[] arguments)
        {
            using (var proc = new ProcessRunner(exePath, arguments))
            {
                Logger.InfoFormat("{0}", proc);
                proc.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                proc.OutputReceived += ProcessOutputReceived;
                return 0 == proc.Run();
            }
        }


        /// <summary>
        /// Drops null, empty and whitespace-only lines, then re-indents the rest by four spaces
        /// after trimming leading whitespace, so "  Types registered" is logged as "    Types
        /// registered"; lines flagged as error output go to Logger.Error.
        /// </summary>
        private static void ProcessOutputReceived(object sender, ProcessOutputEventArgs args)
        {
            if (args != null && !string.IsNullOrEmpty(args.Data) && args.Data.Trim().Length > 0) 
            {
                string data = "    " + args.Data.TrimStart();
                if(args.Error)
                    Logger.Error(data);
                else
                    Logger.Info(data);
            }
        }

        /// <summary>
        /// These look the tool up again on every access and throw FileNotFoundException when it
        /// cannot be found.
        /// </summary>
        static string RegAsmExe { get { return FrameworkToolPath("RegAsm.exe"); } }
        static string InstallUtilExe { get { return FrameworkToolPath("InstallUtil.exe"); } }
        static string RegSvr32Exe { get { return System32ExePath("regsvr32.exe"); } }

        /// <summary>
        /// Checks only the Windows system folder; the exception carries the full path that was
        /// tried.
        /// </summary>
        private static string System32ExePath(string fileName)
        {
            string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            
            string temp = Path.GetFullPath(Path.Combine(dirPath, fileName));
            if (File.Exists(temp))
                return temp;
            throw new FileNotFoundException(fileName + " not found.", temp);
        }

        /// <summary>
        /// Tries three folders in turn and returns the first full path that exists: the current
        /// runtime's directory, the folder holding the assembly that defines System.Type, and a
        /// fixed framework version folder reached from the system folder's parent. The exception
        /// names the last path tried.
        /// </summary>
        private static string FrameworkToolPath(string fileName)
        {
            string dirPath = RuntimeEnvironment.GetRuntimeDirectory();

            string temp = Path.GetFullPath(Path.Combine(dirPath, fileName));
            if (File.Exists(temp))
                return temp;

            dirPath = Path.GetDirectoryName(typeof(System.Type).Assembly.Location);
            temp = Path.GetFullPath(Path.Combine(dirPath, fileName));
            if (File.Exists(temp))
                return temp;

            // An 8-byte IntPtr means a 64-bit process, which selects the Framework64 folder
            // instead of Framework.
            string nn = (IntPtr.Size == 4 ? "" : "64");
            dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "..\\Microsoft.NET\\Framework" + nn + "\\v2.0.50727");

            temp = Path.GetFullPath(Path.Combine(dirPath, fileName));
            if (File.Exists(temp))
                return temp;
            throw new FileNotFoundException(fileName + " not found.", temp);
        }

        /// <summary>
        /// Per-user application data folder plus a fixed subfolder, checked on every access and
        /// created when missing, so callers can write into it directly.
        /// </summary>
        private static string AppDataFolder
        {
            get
            {
                string iPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                iPath = Path.Combine(iPath, "BelnoRen");
                if (false == Directory.Exists(iPath))
                    Directory.CreateDirectory(iPath);
                return iPath;
            }
        }
    }
}
