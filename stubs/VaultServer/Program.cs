// The stand-in vault server written for this project: the command line.
//   mono VaultServer.exe [settings-file]
// Without an argument it reads vaultserver.settings beside the program (built-in defaults when
// there is none), prints the client settings that point at it, and runs until Enter or Ctrl-C.
using System;
using System.IO;
using System.Threading;

namespace StandIn.Vault
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vaultserver.settings");
            ServerSettings settings = File.Exists(path) ? ServerSettings.Load(path) : new ServerSettings();
            if (args.Length > 0 && !File.Exists(path))
            {
                Console.Error.WriteLine("No settings file " + path);
                return 2;
            }
            using (VaultServer server = VaultServer.Start(settings))
            {
                Console.WriteLine("Stand-in vault server on " + server.BaseUrl + (File.Exists(path) ? " (settings " + path + ")" : " (default settings)"));
                Console.WriteLine("Client settings (app.config appSettings):");
                Console.WriteLine("  <add key=\"WebServicesUrl\" value=\"" + server.WebServicesUrl + "\" />");
                Console.WriteLine("  <add key=\"WebXferServiceUrl\" value=\"" + server.XferUrlFormat.Replace("&", "&amp;") + "\" />");
                Console.WriteLine("  <add key=\"PelvaVioDomainPrefix\" value=\"\" />");
                if (server.CertificateFile != null)
                    Console.WriteLine("Update site on https://127.0.0.1:" + settings.HttpsPort + "/updates/ (certificate " + server.CertificateFile + ")");
                Console.WriteLine("Sign in as " + settings.UserName + ". Press Enter or Ctrl-C to stop.");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { try { if (Console.In.ReadLine() != null) stop.Set(); } catch (Exception) { } }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
