/*
 * Listens on the event broker for a request to import clients and starts an import task, unless a
 * window with the setup wizard's title is found, in which case it shows an error dialog asking the
 * user to finish that wizard first. The constructor registers the instance as a subscriber and
 * Dispose unregisters it, so the two calls must be paired for the subscription to end.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ClientImport.UI
{
  [Singleton(ServiceLocation.Local, ServiceConfiguration.ClientDependent, Priority = ServiceLoadPriority.UI)]
  internal class ClientImportManager : IDisposable
  {
    private ClientImportManager()
    {
      ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
    }

    #region Event Subscriber

    [EventSubscription("event://PelvaVio/RequestImportClients")]
    public void OnImportClients(object sender, RequestImportClientsEventArgs args)
    {
      // The result is compared with IntPtr.Zero below, and zero is taken to mean no wizard window
      // was found.
      var windowHandle = Utilities.FindWindow("Getting Started Wizard - BelnoRen");

      if (windowHandle != System.IntPtr.Zero)
      {
        string message = "Getting Started Wizard is running.  Please complete the Getting Started Wizard before importing data.";
        var errorHandling = new ErrorHandling("Application Error", message, true);
        if (errorHandling.ShowDialog() == DialogResult.Cancel)
        {
          errorHandling.Close();
        }
      }
      else
      {
        ImportClients();
      }
    }
    #endregion
    private static void ImportClients()
    {
      // Passes null to the task constructor, spawns the task at once and keeps no reference to it.
      new ClientImportTask(null).Spawn();
    }
    #region Implementation of IDisposable

    public void Dispose()
    {
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
    }

    #endregion
  }
}
