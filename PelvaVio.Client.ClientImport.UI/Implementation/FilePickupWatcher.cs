/*
 * Watches importer sources for files to pick up and imports them on a background STA thread while
 * the user is signed in. The constructor starts the worker and seeds the connected state.
 * ThreadProc waits for sign-in, then repeatedly calls ContinueWork. ContinueWork builds a wait set
 * from the sources' wake handles plus three named system-wide events, and reacts to whichever
 * fires or to a 60-second timeout. Signing out, or Dispose setting the stop event, ends the waits.
 * The named events let other processes ask for the import dialog, learn whether any source is
 * active, and announce option changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Shared.Lib.ClientAdapter;
using PelvaVio.Client.ClientImport.UI.Dialogs;

namespace PelvaVio.Client.ClientImport.UI.Implementation
{
    public sealed class FilePickupWatcher : IDisposable
    {
        //Private Instance Data

        private ManualResetEvent _mreStop;
        /// <summary>
        /// Set while sign-in status is Valid; ContinueWork re-checks it after every wait, so a
        /// sign-out ends the current wait loop.
        /// </summary>
        private ManualResetEvent _mreConnected;
        private Thread _worker;
        /// <summary>
        /// These handles are shared by name with other processes; the show-dialog and options
        /// events auto-reset so each signal is consumed once, while the valid event stays set until
        /// it is reset.
        /// </summary>
        private EventWaitHandle _sourceValidEvt, _showImportDlg, _importOptionsChanged;
        private FileSource[] _filesources;

        private static readonly ILog Logger = LogManager.GetLogger();

        //
        // Construction
        //
        #region Construction

        public FilePickupWatcher()
        {
            _mreStop = new ManualResetEvent(false);
            _mreConnected = new ManualResetEvent(false);
            _worker = new Thread(ThreadProc) { Name = "FilePickupWatcher", IsBackground = true };
            // The worker shows Windows Forms dialogs itself, and those expect a single-threaded
            // apartment.
            _worker.SetApartmentState(ApartmentState.STA);
            _worker.Start();

            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            // Seeds the connected event from the current connection, since a ConnectionChanged
            // published before registration would be missed; any failure reading the details
            // leaves the event unset.
            try { ConnectionChanged(this, new ConnectionChangedEventArgs(ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails)); } catch { }

            _showImportDlg = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.Importer.ImportDlg");
            _sourceValidEvt = new EventWaitHandle(false, EventResetMode.ManualReset, "PelvaVio.Client.Importer.ImportDlg.Valid");
            _importOptionsChanged = new EventWaitHandle(false, EventResetMode.AutoReset, "PelvaVio.Client.Importer.OptionsChanged");
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void ConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            if (args.Data.SignInStatus == SignInStatus.Valid) _mreConnected.Set(); else _mreConnected.Reset();
        }

        #endregion

        //
        // IDisposable Members
        //
        #region IDisposable Members

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            _mreStop.Set();
            // Waits at most five seconds; the worker is a background thread, so it does not keep
            // the process alive if it has not finished.
            _worker.Join(5000);
        }

        #endregion

        //
        // Helper Methods
        //
        #region Helper Methods

        class FileSource
        {
            /// <summary>
            /// Ix is both the position in _filesources and the slot of this source's handle in
            /// ContinueWork's wait array.
            /// </summary>
            public int Ix;
            public IClientImporterTypes Type;
            IClientImporter _importer = null;

            WaitHandle _handle;

            public IClientImporter Importer
            {
                get
                {
                    // Created on first use with a connection whose Source is the type name, then
                    // reused for every later pickup from this source.
                    if (_importer == null)
                        _importer = Type.Create(new AdapterConnectionString { Source = Type.Name });
                    return _importer;
                }
            }

            public IFilePickup Files
            {
                get { return Importer as IFilePickup; }
            }

            public WaitHandle WaitHandle
            {
                // Cached on first read: the importer's wake handle if it supports pickup,
                // otherwise a private AutoResetEvent that nothing here signals, which leaves that
                // source to the timeout scan.
                get { return _handle ?? (_handle = (Files != null ? Files.WakeHandle : null) ?? new AutoResetEvent(false)); }
            }
        }

        void ThreadProc()
        {
            try
            {
                var handles = new WaitHandle[] { _mreStop, _mreConnected };
                // Polls every 30 seconds in case the connected event was never set; the loop ends
                // when stop or connected is signaled, or when the polled status is Valid.
                while (WaitHandle.WaitTimeout == WaitHandle.WaitAny(handles, 30000))
                {
                    if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus == SignInStatus.Valid)
                        break;
                }

                // WaitAny returns the lowest signaled index, so stop (0) wins over connected (1)
                // and ends the loop; while signed out this blocks until reconnect or stop.
                while (1 == WaitHandle.WaitAny(handles))
                {
                    try { ContinueWork(); }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        // The short pause keeps a repeatedly failing ContinueWork from spinning
                        // the CPU.
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ContinueWork()
        {
            int cntAccts = 0;
            // A failure counts as zero accounts, so IsActive is then asked with no valid targets.
            try { cntAccts = new AccountList().Count; }
            catch { }

            // Later passes only recompute whether any source is active and publish the result
            // through the shared valid event.
            if (_filesources == null)
                InitializeSources(cntAccts > 0);
            else
            {
                bool valid = false;
                foreach (var source in _filesources)
                {
                    try { valid |= source.Type.IsActive(cntAccts > 0); }
                    catch { }
                }
                if (valid)
                    _sourceValidEvt.Set();
                else _sourceValidEvt.Reset();
            }

            // Layout for n sources: slots 0..n-1 hold sources, then dialog, stop and options; with
            // two sources evtIx=2, stopIx=3, impoIx=4. WaitAny accepts at most 64 handles, so this
            // holds for up to 61 sources.
            var handles = new WaitHandle[_filesources.Length + 3];
            int evtIx = _filesources.Length, stopIx = evtIx + 1, impoIx = stopIx + 1;
            foreach (var source in _filesources)
                handles[source.Ix] = source.Type.IsActive(cntAccts > 0) ? source.WaitHandle : new ManualResetEvent(false);
            handles[evtIx] = _showImportDlg;
            handles[stopIx] = _mreStop;
            handles[impoIx] = _importOptionsChanged;
            int hit;
            // The sixty-second timeout drives the periodic scan, and the loop also ends on stop or
            // when sign-in is lost. Sources take the lower indices, so when several handles are
            // signaled at once a source wins over stop.
            while (stopIx != (hit = WaitHandle.WaitAny(handles, 60000, false)) && _mreConnected.WaitOne(0, false))
            {
                if (hit == impoIx)
                {
                    ServiceManager.Get<IEventBroker>().Publish<EventHandler>("event://PelvaVio/OptionsChangedEventArgs", null, EventArgs.Empty);
                    // Breaking returns to ThreadProc, which calls ContinueWork again, so activity
                    // and handles are rebuilt under the new options.
                    break;
                }
                else if (hit == evtIx)
                {
                    // Launch import dialog
                    try
                    {
                        // Shown modally on the worker, so no pickup happens until the dialog
                        // closes.
                        using (var dlg = new ClientImportDlg(new ClientImportTask(null)))
                        {
                            dlg.ShowInTaskbar = true;
                            dlg.MinimizeBox = dlg.MaximizeBox;
                            dlg.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        Core.ExceptionHandling.Instance.OnError(ex);
                    }
                }
                else
                {
                    // Look for valid source
                    if (hit == WaitHandle.WaitTimeout)
                    {
                        // On timeout, takes the first active, pickup-capable source that has
                        // files; a source that throws is skipped.
                        foreach (var source in _filesources)
                        {
                            try
                            {
                                if (source.Type.IsActive(cntAccts > 0) && source.Type.SupportsFilePickup && source.Files.HasFiles)
                                {
                                    hit = source.Ix; break;
                                }
                            }
                            catch { }
                        }
                    }

                    // A timeout with no source found leaves hit at WaitTimeout (258), outside the
                    // source range, so nothing is imported.
                    if (hit >= 0 && hit < _filesources.Length)
                    {
                        try
                        {
                            // Rechecked because a wake signal alone does not show that files are
                            // still waiting.
                            if (_filesources[hit].Type.IsActive(cntAccts > 0) && _filesources[hit].Files.HasFiles)
                                PerformImportFor(_filesources[hit]);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }
                }
            }
        }

        private void PerformImportFor(FileSource source)
        {
            var logger = Logger.Start("Importing from {0}", source.Type.Name);
            try
            {
                var model = new ImportModel { Connection = new AdapterConnectionString { Source = source.Type.Name } };
                var context = new ImportContext(model);
                var engine = new PerformImport(context);

                // If the engine cannot choose an account, the user picks one; cancelling the
                // dialog skips this import.
                bool valid = engine.SelectAccount(model, source.Importer, source.Files);
                if (!valid)
                {
                    using (var dialog = new BindAccountDlg())
                    {
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            model.AccountName = dialog.SelectedAccount.Name;
                            model.Account = dialog.SelectedAccount.VersionExProperties.Uuid;
                            valid = true;
                        }
                    }
                }

                if (valid)
                {
                    var status = new StatusComplete();
                    // Errors without an exception are wrapped in an ApplicationException carrying
                    // the message.
                    status.OnError += (o, e) => Core.ExceptionHandling.Instance.OnError(e.Data.Message, e.Data.Error ?? new ApplicationException(e.Data.Message));
                    status.OnComplete += delegate(object o, CompleteEventArgs e) { Logger.InfoFormat("Completed import from {0}", source.Type.Name); };
                    engine.PickupFiles(status);
                }
            }
            finally
            {
                if (logger != null)
                    logger.Dispose();
            }
        }

        private void InitializeSources(bool hasValidTargets)
        {
            if (_filesources == null)
            {
                // Assigned an empty array first, so _filesources is non-null even if enumeration
                // throws; ContinueWork can then size its handle array and skip re-initialization.
                _filesources = new FileSource[0];
                var lst = new List<FileSource>();
                bool valid = false;
                var importObjects = ServiceManager.Instance.Get<IClientImporterFactory>();
                foreach (var imp in importObjects.Enumerate)
                {
                    valid |= imp.IsActive(hasValidTargets);
                    // Ix is read from the list count before adding, so it equals the source's
                    // final index; a source that fails to construct is logged and left out.
                    try { lst.Add(new FileSource { Ix = lst.Count, Type = imp }); }
                    catch (Exception ex) { Logger.Error(ex); }
                }
                _filesources = lst.ToArray();

                // Set only here on first load; later passes in ContinueWork both set and reset it.
                if (_filesources.Length > 0 && valid)
                    _sourceValidEvt.Set();
            }
        }
        #endregion
    }
}
