/*
 * Launches a separate importer executable and talks to it only through named kernel objects. The
 * constructor reads the .NET Framework 4 full Install registry value and subscribes to the event
 * broker. It then takes ownership of a uniquely named mutex and passes that name to the importer
 * with -name:. Dispose unsubscribes, releases the mutex and waits for the importer. The two event
 * handlers signal or test named events to open the import dialog and to set the menu item's state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Microsoft.Win32;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio
{
    internal class SpawnImporter : IDisposable
    {
        private Mutex _mtxProcess;
        private Process _importer;
        
        public SpawnImporter()
        {
            // Version stays 0 when neither registry view has the key or value, or when reading
            // throws; a zero value stops the importer from being started.
            int Version = 0;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\WOW6432Node\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full"))
                {
                    if(key!=null)
                        Version = (int)key.GetValue("Install", 0);
                }
                if (Version == 0)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(
                        "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full"))
                    {
                        if (key != null)
                            Version = (int)key.GetValue("Install", 0);
                    }
                }
            }
            catch
            {
                LogManager.GetLogger().Warn("Unable to locate the .NET Framework 4.0 full install.");
            }

            ServiceManager.Instance
                .Get<IEventBroker>()
                .RegisterSubscriber(this);

            // A new GUID in "N" format makes the mutex name unique to this instance.
            string mutexName = "PelvaVio." + Guid.NewGuid().ToString("N");

            try
            {
                _mtxProcess = new Mutex(false, mutexName);
                try
                {
                    // The mutex is owned before the importer starts; an AbandonedMutexException
                    // still grants ownership, so it is ignored.
                    _mtxProcess.WaitOne();
                }
                catch (AbandonedMutexException) { }

                string importPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelvaVio.Client.Importer.exe");
                if (File.Exists(importPath) && Version != 0)
                {
                    _importer = Process.Start(importPath, "-name:" + mutexName);
                }
            }
            catch
            {
                _importer = null;
            }
        }

        void IDisposable.Dispose()
        {
            ServiceManager.Instance
                .Get<IEventBroker>()
                .UnregisterSubscriber(this);
            
            try
            {
                using (_mtxProcess)
                {
                    _mtxProcess.ReleaseMutex();
                }
            }
            catch{}

            if (_importer != null)
            {
                // Waits at most 60,000 ms, then returns whether or not the importer has exited.
                _importer.WaitForExit(60 * 1000);
            }
        }

        [PelvaVio.Core.EventBroker.EventSubscription("event://PelvaVio/RequestImportClients")]
        public void OnImportClients(object sender, RequestImportClientsEventArgs args)
        {
            try
            {
                // Auto-reset, so each Set releases a single waiter before the event resets.
                using (EventWaitHandle hSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.Importer.ImportDlg"))
                {
                    hSignal.Set();
                }
            }
            catch {}
        }

        [PelvaVio.Core.EventBroker.EventSubscription("event://PelvaVio/MenuChangeEvent")]
        public void OnUpdateMenuInfo(object sender, MenuOpeningEvent args)
        {
            bool enableImport = false;
            bool createdNew = false, runningImport = false;
            try
            {
                enableImport= (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus == SignInStatus.Success);
                // createdNew is true when no other process had created this event yet; WaitOne(0)
                // tests whether it is signalled without blocking.
                using (EventWaitHandle hSignal = new EventWaitHandle(false, EventResetMode.ManualReset, "PelvaVio.Client.Importer.ImportDlg.Valid", out createdNew))
                {
                    runningImport = hSignal.WaitOne(0, false);
                }
            }
            catch { }

            // The menu item is shown only when the event already existed, and enabled only when
            // signed in and the event is signalled; if the sign-in check throws, createdNew stays
            // false, so the item is shown but disabled.
            args.ShowHideMenu("importclients", !createdNew);
            args.EnableMenu("importclients", enableImport && runningImport);
        }
    }
}
