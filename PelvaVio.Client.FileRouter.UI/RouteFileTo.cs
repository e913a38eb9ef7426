/*
 * Static entry points that hand a file path to one destination: the toolbar, the scan window, the
 * connected desktop, the inbox or the document tagging dialog. Most publish event arguments and
 * report success as the opposite of the Canceled flag that handlers may set, and they return false
 * when no receiver is available. The rest publish a canceled upload notice or delete the file from
 * disk.
 */
using System.IO;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.FileRouter.UI
{
    public static class RouteFileTo
    {
        public static bool OnAttachToToolbar(string filePath)
        {
            IUserContext context;
            // The session counts as authenticated only if the context request succeeds and returns
            // a non-null context; otherwise nothing is published and false is returned.
            var isAuthenticatedSession = RequestCurrentContextEventArgs.Publish(out context) && (context != null);
            ScanFileReceivedEventArgs args = new FileReceivedEventArgs(context, filePath);

            if (isAuthenticatedSession)
            {
                ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().Publish<ScanFileReceivedEventHandler>("event://PelvaVio/Scanner/FileReceived", null, args);

                return !args.Canceled;
            }

            return false;
        }

        public static bool OnAttachToScanWindow(string filePath)
        {
            ScanFileReceivedEventArgs fileReceivedEventArgs =
                new FileReceivedEventArgs(null, filePath);

            // Only a registered interrupt handler receives the file, with no user context; with
            // none registered the file is not taken.
            var target = ScanReceivedTarget.GetInterruptEvent();
            if(target != null)
            {
                target(null, fileReceivedEventArgs);
                return !fileReceivedEventArgs.Canceled;
            }

            return false;
        }

        public static bool OnAttachToConnectedDesktop(string filePath)
        {
            FileRoutedEventArgs eventArgs = new FileRoutedEventArgs(filePath);

            FileRoutedEventArgs.Publish(null, eventArgs);

            return !eventArgs.Canceled;
        }

        public static bool OnAttachToInbox(string filePath)
        {
            var args = new RequestAttachInboxEventArgs(filePath);
            RequestAttachInboxEventArgs.Publish(null, args);
            return !args.Canceled;
        }

        /// <summary>
        /// Shows the tagging task with the file and the calling router task attached and reports
        /// success at once, without waiting on the user.
        /// </summary>
        public static bool OnAttachToDocTagging(string filePath, FileRouterTask fileRouteTaskContext)
        {
            UploadTaggedDocumentTask routerContext = new UploadTaggedDocumentTask(null)
                                                         {
                                                             Filename = filePath,
                                                             FileRouteTaskContext = fileRouteTaskContext
                                                         };
            ((IUITaskContext)routerContext).Show();
            return true;
        }
        /// <summary>
        /// Announces the file's routing as canceled by publishing success arguments with Canceled
        /// set to true.
        /// </summary>
        public static void OnCancelUpload(string filename)
        {
            FileRoutedSuccessEventArgs args = new FileRoutedSuccessEventArgs();
            args.Filename = filename;
            args.Canceled = true;

            FileRoutedSuccessEventArgs.Publish(null, args);
        }

        /// <summary>
        /// A missing file is skipped, so the call does nothing when the path does not exist.
        /// </summary>
        public static void DeleteFile(string filename)
        {
            if (File.Exists(filename))
                File.Delete(filename);
        }
    }
}
