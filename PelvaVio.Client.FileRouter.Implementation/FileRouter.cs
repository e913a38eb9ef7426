using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Win32;

namespace PelvaVio.Client.FileRouter.Implementation
{
    /// <summary>
    /// Monitors the BelnoRen Inbox and BelnoRen Root folder for incoming files.
    /// 
    /// Incoming file processing sequence:
    /// 1. While signed in, crawl the Inbox and Root folders to detect new files dropped into them.
    /// 2. When a file is detected it is checked to determine if it should actually be processed; processing of 
    ///    a file is stopped if it is ignored or is in use by another process.
    /// 3. A FileRouterTask is created for the file and shown.
    /// 4. If the upload was canceled the file is moved to the canceled folder, or deleted if the move fails.
    /// 5. If BelnoRen is exiting the user is told about unprocessed files and their folder is opened.
    /// </summary>
    [Singleton(ServiceLocation.Client, ServiceConfiguration.AutoStart)]    
    public sealed class FileRouter : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Ultimate shutdown event for the entire service.
        /// </summary>
        private readonly ManualResetEvent _mreStop;

        /// <summary>
        /// Connection, reset when disconnected.
        /// </summary>
        private readonly ManualResetEvent _mreConnected;
        private readonly Thread _worker;

        /// <summary>
        /// Watcher event, detecting new files in Inbox and Root folders.
        /// </summary>
        private readonly EventWaitHandle _crawlBelnoRenDocuments;
        private readonly string _belnoRenDocs;
        private readonly string _belnoRenInbox;
        private readonly string _belnoRenCanceled;
        private readonly string _belnoRenAutoTmp;
                
        private string _selectedClientName;
        private string _selectedClientFolder;
        private bool _scanWindowIsAvailable;
        private bool _desktopClientIsAvailable;
        private bool _toolbarIsAvailable;
        private bool _isExiting;
        private FileRouterTask _fileRouterTask;

        private FileRouter()
        {
            _belnoRenDocs = UploadToBelnoRen.GetBelnoRenFolder();
            _belnoRenAutoTmp = UploadToBelnoRen.GetBelnoRenAutoFileTmpFolder();
            _belnoRenCanceled = UploadToBelnoRen.GetBelnoRenCanceledFolder();

            // Without the BelnoRen folder nothing else is set up: no subscription, no events and no
            // worker thread.
            if (string.IsNullOrEmpty(_belnoRenDocs))
                return;

            _belnoRenInbox = _belnoRenDocs + "\\Inbox";

            // Subscribe to BelnoRen/Connected/Disconnected events and Upload events for removing failed files.

            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            _mreStop = new ManualResetEvent(false);
            _mreConnected = new ManualResetEvent(false);

            bool createdNew;
            // A named, auto-reset event, so any process that opens "PelvaVio.Client.FileRouter" and
            // sets it wakes exactly one crawl. It resets itself once the wait returns.
            _crawlBelnoRenDocuments = new EventWaitHandle(
                false, EventResetMode.AutoReset, "PelvaVio.Client.FileRouter", out createdNew);

            // A background thread so it does not keep the process alive on exit.
            _worker = new Thread(ThreadProc) {Name = "FileRouterWorker", IsBackground = true};
            // STA is needed because the routing dialog is a Windows Forms UI shown from this
            // worker thread.
            _worker.SetApartmentState(ApartmentState.STA);
            _worker.Start();

            /* Inform file router what the connection status is, to kick things off. */
            
            try
            {
                // Seeds _mreConnected from the current status so a client that is already signed
                // in starts crawling without waiting for the next change event.
                ConnectionChanged( this, new ConnectionChangedEventArgs(ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails ) );
            }
            catch( Exception ex )
            {           
                Logger.Error(ex);
                Console.Error.WriteLine(ex.ToString());
                return;
            }
        }


        #region IDisposable Members

        public void Dispose()
        {
            // Nothing was set up when the BelnoRen folder was not found.
            if (_mreStop == null)
                return;
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            _mreStop.Set();
            // Gives the worker at most 5 seconds to notice the stop event. If a dialog is still
            // open, Dispose returns anyway.
            _worker.Join(5000);
        }


        #endregion

        /// <summary>
        ///  Check whether the file should be skipped and not dispatched for processing:
        ///       a) File has Read-only, Hidden, or System flag
        ///       b) File name starts with .
        ///       c) Extension is .TMP
        ///       d) File has extension .lnk, Windows "shortcut" file.
        ///       e) File has .bak extension.
        ///       f) File extension contains a ~
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool IgnoreFile( string fileName )
        {
            bool ignore = false;

            string ext = System.IO.Path.GetExtension( fileName );
            System.IO.FileInfo fileInfo = new System.IO.FileInfo( fileName );

            // Skip any file that is Read-only, Hidden, or System.
            if( ( fileInfo.Attributes & ( System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System ) ) != 0)
                return true;

            // Names starting with "." are skipped whatever their extension.
            if (System.IO.Path.GetFileName(fileInfo.FullName).StartsWith(".",
                StringComparison.OrdinalIgnoreCase))
                ignore = true;
            else if (!string.IsNullOrEmpty(ext))
            {
                if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".tmp"))
                    ignore = true;

                // File ends with .lnk, a Windows "shortcut" file.
                if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".lnk"))
                    ignore = true;
                else if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".bak"))
                    ignore = true;
                else if (ext.IndexOf("~", StringComparison.OrdinalIgnoreCase) >= 0)
                    ignore = true;
            }


            return ignore;
        }

        private void ThreadProc()
        {
            try {

                WaitHandle[] handles = new WaitHandle[] {
                                        _mreStop,
                                        _mreConnected,
                                };

                /* Wait until we are signed in, or see the quit event. */

                while (WaitHandle.WaitAny(handles, 30 * 1000) == WaitHandle.WaitTimeout)
                {
                    if (_mreStop.WaitOne(0, false)) return;
                    if ((ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus == SignInStatus.SignedInClientLicenseValid)) break;
                }

                /* Crawl the Inbox and Docs folders while connected, until we see the quit event. */

                while (WaitHandle.WaitAny(handles) == 1)
                    try {
                        ContinueWork();
                    }
                    catch (Exception e) {
                        Logger.Error(e);
                        Thread.Sleep(100);
                    }
                  
            } 
            catch (Exception uiException) {
                Logger.Error(uiException);
                return;
            }
        }

        private void ContinueWork()
        {
            WaitHandle[] handles = new WaitHandle[2] { _crawlBelnoRenDocuments, _mreStop };
            int nWaitFlag;
            // Index 1 is _mreStop, so the loop ends on shutdown. It also ends as soon as
            // _mreConnected is reset, which returns control to ThreadProc to wait for sign-in
            // again.
            while (1 != (nWaitFlag = WaitHandle.WaitAny( handles, 5000, false))
                     && _mreConnected.WaitOne(0, false))
            {
                // WaitAny returns 0 when the named crawl event is signalled and 258
                // (WaitHandle.WaitTimeout) when the 5-second wait lapses, so both folders are
                // crawled on demand and also every 5 seconds.
                if (nWaitFlag == 0 || nWaitFlag == 258)
                {
                    if (Directory.Exists(_belnoRenInbox))
                    {
                        // GetFiles lists only top-level files, so subfolders of Inbox are never
                        // crawled.
                        foreach (var file in Directory.GetFiles(_belnoRenInbox))
                        {
                            DispatchFile(file, true);
                        }
                    }

                    if (Directory.Exists(_belnoRenDocs))
                    {
                        // Only top-level files of the root folder. The Inbox subfolder itself is
                        // not a file and so is not listed here.
                        var files = new List<string>(Directory.GetFiles(_belnoRenDocs));                        

                        foreach (var file in files)
                        {
                            DispatchFile(file, false);
                        }
                    }
                }
            }
        }  
          
        private void DispatchFile(string inputFile, bool inbox)
        {
            if (IgnoreFile(inputFile))
                return;

            // Once shutdown has been requested no new routing dialog is opened, so files stay in
            // place for the exit warning.
            if (_isExiting)
                return;

            // File is still being written by another application.
            if (FileUsageDetection.IsFileInUse(inputFile))
                return;

            try
            {
                _toolbarIsAvailable = QuickbooksIsAvailable();
                // Show runs on this worker thread, so each file is handled in turn and the next
                // file waits until this task returns.
                _fileRouterTask = new FileRouterTask((System.Windows.Forms.IWin32Window)null)
                                      {
                                          Filename = inputFile,
                                          SelectedClient = _selectedClientName,
                                          SelectedFolder = _selectedClientFolder,
                                          IsScanToPdfAvailable = _scanWindowIsAvailable,
                                          IsConnectedDesktopAvailable = _desktopClientIsAvailable,
                                          IsToolbarIsAvailable = _toolbarIsAvailable,
                                          BelnoRenRootFolder = _belnoRenDocs,
                                          BelnoRenInboxFolder = _belnoRenInbox,
                                          AutoFileTempFolder = _belnoRenAutoTmp
                                      };

                ((IUITaskContext)_fileRouterTask).Show();
            }
            catch (Exception err)
            {
                // Something unknown went wrong, delete the file, or move it to the failed directory.
                if (File.Exists(inputFile))
                    if (!UploadToBelnoRen.MoveToFailedFolder(inputFile))
                        try
                        {
                            // If the move command fails delete it, don't leave a failed file.
                            File.Delete(inputFile);
                        }
                        catch
                        {
                        }
                Logger.Error(err);
            }
        }

        private static bool QuickbooksIsAvailable()
        {
            IUserContext o;
            bool success = RequestCurrentContextEventArgs.Publish(out o);

            IHaveUserContext havelog = o as IHaveUserContext;
            HostInfo log = o as HostInfo;

            // The context may be a HostInfo itself or may wrap one through IHaveUserContext.
            // Either counts as available.
            if (success && havelog != null && log == null)
                log = havelog.Context as HostInfo;

            return success && log != null;
        }

        [EventSubscription("event://PelvaVio/ShutdownRequest")]
        private void OnShutdownRequested(object sender, ShutdownRequestEventArgs args)
        {

            _isExiting = true;
            // The exit notice is raised only if a watched folder still holds files. An empty
            // result means there is nothing to warn about.
            if (OrphanFilesFolder().Length == 0)
                return;

            // Alert the UploadFileRouter event handler of a cancelation event so we can work our way back up the stack.
            FileRoutedSuccessEventArgs e = new FileRoutedSuccessEventArgs();
            // An empty Filename means no routing task has been created yet. FileRouted then falls
            // back to the orphan folder.
            e.Filename = _fileRouterTask == null ? "" : _fileRouterTask.Filename;
            e.BelnoRenExiting = true;
            FileRoutedSuccessEventArgs.Publish(null, e);
            
        }

        private string OrphanFilesFolder()
        {
            // Checked in a fixed order of root, Inbox, canceled, then auto-file temp, and the
            // first folder with any file wins. Returns string.Empty when all are empty or missing.
            if (Directory.Exists(_belnoRenDocs) &&
                Directory.GetFiles(_belnoRenDocs).Length > 0)
                return _belnoRenDocs;
            
            if (Directory.Exists(_belnoRenInbox) &&
                Directory.GetFiles(_belnoRenInbox).Length > 0)
                return _belnoRenInbox;

            if (Directory.Exists(_belnoRenCanceled) &&
                Directory.GetFiles(_belnoRenCanceled).Length > 0)
                return _belnoRenCanceled;

            return Directory.Exists( _belnoRenAutoTmp ) && 
                   Directory.GetFiles( _belnoRenAutoTmp ).Length > 0 ? _belnoRenAutoTmp : string.Empty;
        }

        [EventSubscription("event://PelvaVio/FileRoutedSuccessEventArgs")]
        public void FileRouted(object sender, FileRoutedSuccessEventArgs args)
        {
            // A canceled file is moved or deleted so the next crawl does not dispatch it again.
            if (args.Canceled)
            {

                // Upload to BelnoRen was canceled, delete the file, or move it out of the upload folders.
                if (File.Exists(args.Filename))
                    if (!UploadToBelnoRen.MoveToCanceledFolder(args.Filename))
                        try
                        {
                            // If the move command fails delete it, don't leave a canceled file.
                            File.Delete(args.Filename);
                        }
                        catch
                        {
                        }
            }
            else if (args.BelnoRenExiting)
            {
                // Alert File Router that BelnoRen exited.                
                FileRouteExitedEventArgs exitArgs = new FileRouteExitedEventArgs();
                exitArgs.Filename = args.Filename;
                FileRouteExitedEventArgs.Publish(null, exitArgs);

                // Inform the user BelnoRen is exiting
                System.Windows.Forms.MessageBox.Show(Resource.UnprocessedFilesMessage, Resource.UnprocessedFilesTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                // Get the last folder with unprocessed files.
                string folder = OrphanFilesFolder();

                if (folder.Length == 0)
                    return;

                // Prefers the folder of the file being routed when it still exists. Otherwise uses
                // the orphan folder found above. For example, a missing or empty Filename yields
                // that folder.
                folder = args.Filename.Length > 0 ? File.Exists( args.Filename ) ? Path.GetDirectoryName(args.Filename) : folder : folder;
                // Present it on the first orphan file.

                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                psi.FileName = folder;
                // Shell execution with the "open" verb lets a folder path open in the shell's file
                // browser instead of being run as a program.
                psi.UseShellExecute = true;
                psi.Verb = "open";
                System.Diagnostics.Process.Start(psi);
            }
        }
        
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void ConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // Only a signed-in status with a valid client license enables crawling. Every other
            // status resets the event, which stops ContinueWork at its next wait.
            if ((args.Data.SignInStatus == SignInStatus.SignedInClientLicenseValid))
            {
                _mreConnected.Set();
                return;
            }

            _mreConnected.Reset();
        }

        [EventSubscription("event://PelvaVio/ConnectedDesktopSelectedClientEvent")]
        public void ConnectedDesktopClientChanged(object sender, ConnectedDesktopSelectedClientEventArgs args)
        {
            _selectedClientName = args.Data.ClientName;
            _selectedClientFolder = args.Data.SelectedFolder;
            // An empty client name still counts as available. Only null clears it.
            _desktopClientIsAvailable = !(_selectedClientName == null);
        }

        [EventSubscription("event://PelvaVio/ConnectedDesktopClosedEvent")]
        public void ConnectedDesktopnClosed(object sender, ConnectedDesktopClosedEventArgs args)
        {
            // Clears the selection so later dialogs are not pre-filled with a closed client.
            _desktopClientIsAvailable = false;
            _selectedClientName = string.Empty;
            _selectedClientFolder = string.Empty;
        }

        [EventSubscription("event://PelvaVio/ScanWindowOpenRequest")]
        public void ScanWindowLaunched(object sender, ScanWindowOpenRequestEventArgs args)
        {
            _scanWindowIsAvailable = true;
        }

        [EventSubscription("event://PelvaVio/ScanWindowClosed")]
        public void ScanWindowClosed(object sender, ScanWindowClosedRequestEventArgs args)
        {
            _scanWindowIsAvailable = false ;
        }

        [EventSubscription("event://PelvaVio/ContextClosing")]
        public void ContextClosingEvent(object sender, ContextClosingEventArgs args)
        {
            _toolbarIsAvailable = false;
        }

      
    }
}
