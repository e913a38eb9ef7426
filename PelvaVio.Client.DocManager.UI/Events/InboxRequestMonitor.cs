using System.Windows.Forms;

using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.DocManager.UI.Dialogs;
using System.IO;

namespace PelvaVio.Client.DocManager.UI.Events
{

  // This is where we listen for inbox requests and, assuming all the ducks are in a row,
  // manage things like opening and closing the actual doc manager dialog and displaying
  // the right stuff.
  [Singleton(ServiceLocation.Local, ServiceConfiguration.InterfaceBoundary, Priority=ServiceLoadPriority.AfterUIController)]
  class InboxRequestMonitor : IPlugin
  {
    #region Member data
    static ILog Logger = LogManager.GetLogger();
    event MethodInvoker OnSigninComplete;
    bool _autoOpenInbox = false;
    #endregion

    #region Constructors

    InboxRequestMonitor()
    {
      // Broker subscription waits for LoadComplete so events are wired after the rest of startup
      // is in place.
      ServiceManager.Instance.Get<IPluginManager>().RegisterPlugin(this);

      // This will get us subscribed to events after all the rest of the plumbing is in place.
      PelvaVio.Core.Loader.Instance.LoadComplete += Instance_LoadComplete;

    }

    #endregion
    void Instance_LoadComplete(object sender, System.EventArgs e)
    {
      ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
    }

    #region IPlugin Members

    public bool Start(string executingApplication, string[] args)
    {
      // Is Inbox argument supplied?
      int pos = IsDefined("inbox", args);
      if (pos >= 0)
      {
        // Handle a message without the status dialog.
        string path = string.Empty;
        // The folder path after the switch is optional: "-inbox Reports" opens Reports, a trailing
        // "-inbox" opens with an empty path.
        if (pos + 1 < args.Length)
          path = args[pos + 1];
        // Opening is deferred until sign-in succeeds; the flag makes startup request that sign-in.
        OnSigninComplete += delegate { RequestViewInboxEventArgs.Publish(GetType(), path); };
        _autoOpenInbox = true;
        return true;
      }
      return true;
    }
    int IsDefined(string text, string[] args)
    {
      for (int i = 0; i < args.Length; ++i)
      {
        string arg = args[i];
        // Only arguments starting with '-' or '/' count; TrimStart removes every leading one, so
        // "--inbox" and "/-inbox" also match.
        if (arg.Length == 0 || (arg[0] != '-' && arg[0] != '/'))
          continue;
        // Compare string after first characters.
        if (System.StringComparer.OrdinalIgnoreCase.Equals(text, arg.TrimStart('-', '/')))
          return i;
      }
      return -1;
    }
    public void Stop()
    {
    }

    #endregion

    #region EventHandlers

    /// <summary>
    /// Called as a result of the connection state changing
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    [EventSubscription("event://PelvaVio/ConnectionChanged")]
    void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
    {
      switch (args.Data.SignInStatus)
      {
        case SignInStatus.SignedIn:
          // Queued actions run once and are then cleared so a later sign-in does not repeat them.
          if (null != OnSigninComplete) OnSigninComplete();
          OnSigninComplete = null;
          break;

        // Other outcomes leave queued actions pending until a later successful sign-in.
        case SignInStatus.Canceled:
        case SignInStatus.SignInFailed:
        case SignInStatus.WorkgroupRequired:
          break;
      }
    }

    /// <summary>
    /// Called when the application startup is complete. It is appropriate to invoke user interface, including dialogs.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    [EventSubscription("event://PelvaVio/StartComplete")]
    void OnStartupComplete(object sender, StartupCompleteEventArgs args)
    {
      if (_autoOpenInbox)
        RequestSignInEventArgs.Publish();
    }

    /// <summary>
    /// Called when a user selects the inbox from the page menu (or other launch point)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    [EventSubscription("event://PelvaVio/RequestViewInboxEventArgs")]
    void OnRequestShoebox(object sender, RequestViewInboxEventArgs args)
    {
      InboxManagementTaskContext ctx = new InboxManagementTaskContext(null);
      // Without an initial folder the context keeps its default folder.
      if (!string.IsNullOrEmpty(args.InitialFolder))
        ctx.SetFolderPath(args.InitialFolder);
      ctx.Spawn();
    }

    /// <summary>
    /// Called when a user erquests to attach a document to the inbox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    [EventSubscription("event://PelvaVio/RequestAttachInbox")]
    void OnRequestAttachInbox(object sender, RequestAttachInboxEventArgs args)
    {
      // The file is wrapped in a managed temp file before upload.
      IManagedTempFile tempFile =
       ServiceManager.Get<IManagedTempFileService>().CreateFrom(args.FilePath, true);
      args.Canceled = !AttachToInbox(tempFile);
    }

    /// <summary>True when the file was handed to the upload queue.</summary>
    bool AttachToInbox(IManagedTempFile tempFile)
    {
      // We will need to sign in prior to completing genreation of this request.
      if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus != SignInStatus.SignedIn)
      {
        // Retries after sign-in, re-checking the status at that time.
        OnSigninComplete += delegate { AttachToInbox(tempFile); };
        RequestSignInEventArgs.Publish();
        return false;
      }
      else
      {
        // Create a 'fake' doc info from another application.
        var tree = BrowserInfo.Get();
        var upload = DocUpload.New();
        upload.Name = Path.GetFileName(tempFile.OriginalPath);
        upload.FileExtension = Path.GetExtension(tempFile.OriginalPath);
        upload.DocAttachments.Add(DocAttachment.New(tempFile));
        using (var dlg = new AttachDocumentDlg(
            tree, new ImmediateQueue(), upload))
        {
          // A cancelled dialog disposes the upload; on OK it has been handed to the queue manager.
          if (DialogResult.OK != dlg.ShowDialog())
          {
            upload.Dispose();
            return false;
          }
          return true;
        }
      }
    }
    #endregion
  }
}
