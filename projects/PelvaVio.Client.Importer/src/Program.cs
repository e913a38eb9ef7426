using System;
using System.Threading;
using PelvaVio.Core;
using PelvaVio.Core.Utilities;

namespace PelvaVio.Client.Importer
{
    /// <summary>
    /// The import helper the client starts with -name:&lt;mutex&gt; and owns that mutex while it
    /// runs. Loading the profile loads its import services (037); the pickup watcher, which answers
    /// the client's named events, runs in the client's own profile. The helper ends when the client
    /// releases the mutex.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string mutexName;
            ArgumentList.Remove(ref args, "name", out mutexName);

            return new ApplicationExecution(a => WaitForClient(mutexName),
                ServiceLocation.Client, ServiceConfiguration.Production,
                ApplicationExecution.Options.LoadServices).Execute(args);
        }

        private static int WaitForClient(string mutexName)
        {
            using (Mutex client = Mutex.OpenExisting(mutexName))
            {
                try
                {
                    client.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
                client.ReleaseMutex();
            }
            return 0;
        }
    }
}
