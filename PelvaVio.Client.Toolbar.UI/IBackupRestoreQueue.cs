/*
 * Declares a single method that queues a command paired with a status object.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Toolbar.UI
{
  interface IBackupRestoreQueue
  {
    void Enqueue(IStatusComplete status, ICommandWithStatus command);
  }
}
