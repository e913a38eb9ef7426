/*
 * A simulation harness that feeds fake tasks into a producer-consumer queue on a background thread
 * while the transfer status UI is shown. The background loop keeps enqueuing random batches of
 * SimpleTask, and each task reports stepped progress and status messages through Notify. The loop
 * never ends by itself, so the feeder thread is aborted once the UI call returns or throws.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using PelvaVio.Client.Common.UI;

using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Status;
using PelvaVio.Core.Queues;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.DownloadManager.UI
{
    internal static class Test
    {

        #region [ Simulation Routines ]
        private class WorkerQueue : BasePCQueue
        {
            public WorkerQueue() : base(1, 25) { }

            /// <summary>
            /// Writes straight into the base class's _queue.
            /// </summary>
            public void Enqueue(ITask task)
            {
                _queue.Enqueue(task);
            }

        }

        static Random rand = new Random();
        private class SimpleTask : ITask
        {
            public SimpleTask() : base("Simple Task", null) { }

            /// <summary>
            /// Runs i steps, where i is between 0 and 99, sleeping 0, 50, 100, 150 or 200 ms per
            /// step. With i = 7, the "Half way there." message is sent at j = 3, since 7 / 2 = 3.
            /// With i = 0 the loop is skipped and only the final messages are sent.
            /// </summary>
            protected override void StartTask()
            {
                var i = rand.Next(100);
                for (int j = 0; j < i; j++)
                {
                    System.Threading.Thread.Sleep(rand.Next(5) * 50);
                    Notify.SetProgress(j, i);
                    if (j == i / 2)
                        Notify.SetStatusMessage("Half way there.");
                }
                Notify.SetStatusMessage("Finished");
                // Final progress is set to i of i, because the loop's last report is i - 1 of i.
                Notify.SetProgress(i,i);
                this.Complete(true);
                this.Dispose();
            }

            protected override void Dispose(bool disposing)
            {

            }
        }
        static void TaskMonkey()
        {
            using (var q = new WorkerQueue())
            {
                while (true)
                {
                    // Each round enqueues between 0 and 4 tasks, then waits between 1000 and 10999
                    // ms.
                    var x = rand.Next(5);
                    while (x-- > 0)
                        q.Enqueue(new SimpleTask());
                    System.Threading.Thread.Sleep(1000 + rand.Next(10000));
                }
            }
        }
        #endregion

        public static void TransferStatus_UITask()
        {
            var ts = new System.Threading.Thread(TaskMonkey);
            ts.Start();
            try
            {
                // Show is reached only after the feeder thread has started, so the UI has tasks to
                // display.
                IUITaskContext tsk = new PelvaVio.Client.Common.Interfaces.Tasks.TransferStatusTask(null);
                tsk.Show();
            }
            finally
            {
                ts.Abort();
            }
        }
    }
}
