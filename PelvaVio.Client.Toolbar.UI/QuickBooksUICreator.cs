using System;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.Context;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Toolbar.UI
{
  /// <summary>
  /// Creates a QuickBooksUI for each context that is opened.
  /// </summary>
  [ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Singleton, typeof(IContextUIProvider))]
  class QuickBooksUICreator : IContextUIProvider
  {
    /// <summary>
    /// The QuickBooks integration starts here: QuickBooks hosts get their host context manager, so
    /// a company file QuickBooks opens becomes a context whose UI this provider creates.
    /// </summary>
    private QuickBooksUICreator()
    {
      PelvaVio.Client.QuickBooks.QBHostContextManager.Register();
    }

    #region IContextUIProvider Members

    /// <summary>
    /// One UI object per opened context; the context manager disposes it, which drops its event
    /// subscription.
    /// </summary>
    public IDisposable OnOpenContext(IUserContext context)
    {
      return new QuickBooksUI(context);
    }

    #endregion
  }

  /// <summary>
  /// Moved interaction with the QuickBooks sdk in here... so that it would be possible for anybody else
  /// to plug in and start a sync.
  /// </summary>
  class QuickBooksUI : IHaveUserContext, IDisposable
  {
    private static ILog Logger = LogManager.GetLogger();

    private readonly IUserContext _context;

    /// <summary>
    /// Runs once per type, so the "Open Database" task strategy is registered a single time no
    /// matter how many contexts open.
    /// </summary>
    static QuickBooksUI()
    {
      ServiceManager.Instance.Get<IUITaskFactory>().Register("Open Database", new MyUITaskCreationStrategy());
    }

    internal QuickBooksUI(IUserContext context)
    {
      _context = context;

      // Subscribing here is what lets the OpenDatabase event reach this instance; Dispose must
      // undo it.
      ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
    }

    public void Dispose()
    {
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
    }

    #region IHaveUserContext Members

    IUserContext IHaveUserContext.Context
    {
      get
      {
        return _context;
      }
    }

    #endregion 

    /// <summary>
    /// This just opens the database when we see that anybody is requesting that we open a database
    /// without opening one already.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="open"></param>
    [EventSubscription("event://PelvaVio/QuickBooks/OpenDatabase")]
    public void OnQuickBooksDatabaseOpen(object sender, OpenDatabase open)
    {
      Logger.Debug("Receiving OnQuickBooksDatabaseOpen");
      OpenDatabaseTask task = new OpenDatabaseTask(open);

      // Spawn runs the toolbar task; this handler then stops listening so a second request does
      // not start a second toolbar.
      task.Spawn();
      
      //Once we've actually run we shouldn't bother with opening other databases while we're running
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
    }

    /// <summary>
    /// UI task that owns the toolbar form for the life of an opened database. _event is set when
    /// the form closes; _done is set when StartTask finishes.
    /// </summary>
    class MyUITask : IUITask
    {
      OpenDatabaseTask _context = null;

      ManualResetEvent _event = new ManualResetEvent(false);
      ManualResetEvent _done = new ManualResetEvent(false);

      public MyUITask(OpenDatabaseTask context)
        : base(Resources.ToolbarTaskName, context, null)
      {
        ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
        ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

        _context = context;
      }

      protected override void Dispose(bool disposing)
      {
        ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);
        ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
      }

      protected override void StartTask()
      {
        try
        {
          using (Toolbar form = new Toolbar(_context.Data))
          {
            Mutex syncShutdown = null;

            // Starts with only the close event; the shutdown mutex is appended once it can be
            // opened.
            WaitHandle[] handles = new WaitHandle[] { this._event };

            //We don't get an event when the shutdown mutex is created so
            //we poll until the event is created, then we add it to the event
            //list and don't include it on any future searches.
            const int poll = 100;

            form.FormClosed += new FormClosedEventHandler(toolbar_FormClosed);
            form.ShowNoActivate();

            Logger.Debug("After Form Show");

            //We can't safely open the mutex without causing a security exception
            //Which we cannot get out of... so we abandon the mutex if it is still
            //open at this point, then try to remove it.
            try
            {
              while (WaitHandle.WaitAny(handles, poll, false) == WaitHandle.WaitTimeout)
              {
                // Length 1 means the mutex is not yet in the list, so it is opened at most once
                // and only after the hook is in place.
                if (handles.Length == 1 && form.HookAquired)
                {
                  try
                  {
                    string syncMutexName;
                    if (form.GetSyncShutdownMutexName(out syncMutexName))
                    {                    
                      syncShutdown = Mutex.OpenExisting(syncMutexName);
                      // Either the form closing or the mutex being signalled ends the loop.
                      handles = new WaitHandle[] { this._event, syncShutdown };
                    }
                  }
                  catch (WaitHandleCannotBeOpenedException)
                  {
                    //The mutex doesn't exist yet... try again on the next poll.
                  }
                }
                System.Windows.Forms.Application.DoEvents();
              }
            }
            catch (AbandonedMutexException)
            {
              //Expected... Quickbooks abandons this and it gets released somewhere in
              //quickbooks and we don't know about it... I think this is okay.
            }

            // Only closed if it was opened; an unopened mutex leaves this null.
            if (syncShutdown != null)
            {
              syncShutdown.Close();
            }

            // The form may already be gone if closing it is what ended the wait.
            if (!form.IsDisposed)
            {
              form.Close();
              System.Windows.Forms.Application.DoEvents();
            }

            Logger.Debug("Leaving StartTask");
          }
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
          throw; // we want the context manager to handle this.
        }
        finally
        {
          Logger.Debug("Complete is true");
          // In finally so the task is always marked complete, even when the exception is rethrown.
          Complete(true);
          _done.Set();
        }
      }

      public override bool Cancel()
      {
        // This task cannot be cancelled; it ends only when the form closes or the sync shutdown
        // mutex signals.
        return false;
      }

      private void toolbar_FormClosed(object sender, FormClosedEventArgs e)
      {
        try
        {
          Logger.Debug("toolbar_FormClosed: Form Closed");

          // Wakes the wait loop in StartTask.
          _event.Set();

          Logger.Debug("toolbar_FormClosed: Event Set");
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
          throw;
        }
      }

      public override void Focus()
      {
        //We probably could make this work, but the main problem I saw with the
        //mini app is that it stopped the app from actually initializing... even
        //when run in a background thread.
      }

    }

    class MyUITaskCreationStrategy : UITaskCreationStrategy
    {
      public MyUITaskCreationStrategy()
        : base(typeof(OpenDatabaseTask), UITaskCreationFlags.None, Create)
      {

      }

      /// <summary>
      /// Matches the OpenDatabaseTask type given to the base constructor, so the cast holds for
      /// contexts created through this strategy.
      /// </summary>
      public static IUITask Create(IUITaskContext context)
      {
        return new MyUITask((OpenDatabaseTask)context);
      }
    }
  }
}
