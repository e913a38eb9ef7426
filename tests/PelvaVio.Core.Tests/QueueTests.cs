/*
 * Runs commands through a small PCQueueBase subclass and observes them only through the
 * IStatusComplete each command is enqueued with. The Status stub turns ReportComplete into a
 * waitable event and exposes a cancel handle for the queue's control object to watch, while
 * Command wraps a lambda and signals when the queue disposes it. Each test enqueues, waits on the
 * status with a ten-second limit, and then checks the reported CompleteDetail, the reports the
 * body made, or the result of a wait inside the body. The queue is disposed by a using block,
 * except in the test that checks what disposing does to a running command.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// The producer/consumer queue (057 PCQueueBase on 065 BasePCQueue, ProducerConsumer and
    /// PCThreadPool): commands run on pool threads and report completion or cancellation to the
    /// status given with them.
    /// </summary>
    public class QueueTests
    {
        private sealed class Queue : PCQueueBase
        {
            public Queue() : base(1, 2, "QueueTests") { }
        }

        /// <summary>
        /// Records what a queued command reports, and lets the test ask it to cancel.
        /// </summary>
        private sealed class Status : IStatusComplete
        {
            /// <summary>
            /// Set only by ReportComplete, so Wait returns once the queue has reported an outcome
            /// for the command.
            /// </summary>
            private readonly ManualResetEvent _done = new ManualResetEvent(false);
            /// <summary>
            /// Handed to the queue through CancelHandle; setting it is what wakes a command blocked
            /// in WaitAny.
            /// </summary>
            private readonly ManualResetEvent _cancel = new ManualResetEvent(false);
            private CancelReason _reason;
            public readonly List<string> Reports = new List<string>();
            public CompleteDetail Detail;

            public CompleteDetail Wait()
            {
                // Ten seconds bounds a hung queue, and the assert message names the cause instead
                // of leaving the test run blocked.
                Assert.True(_done.WaitOne(10000), "command did not complete");
                return Detail;
            }

            public void Cancel(CancelReason reason)
            {
                // The reason is stored before the event is set, so a command woken by the handle
                // reads User rather than None.
                _reason = reason;
                _cancel.Set();
            }

            public void ReportComplete(CompleteDetail details) { Detail = details; _done.Set(); }
            public WaitHandle CancelHandle { get { return _cancel; } }
            public CancelReason CancelReason { get { return _reason; } }
            public void ReportStatus(StatusDetail status) { Reports.Add(status.Message); }
            /// <summary>
            /// Progress is recorded as "current/max"; ProgressDetail(0, 2, 1) shows up as "1/2" in
            /// the check below.
            /// </summary>
            public void ReportProgress(ProgressDetail progress) { Reports.Add(progress.Current + "/" + progress.Max); }
            public void ClearStatus() { }
            public void ReportError(ErrorDetail error) { Reports.Add(error.Message); }
            public void ReportData(object data) { }
        }

        private sealed class Command : ICommandWithStatus
        {
            private readonly Action<IStatusAndControl> _body;
            public Command(Action<IStatusAndControl> body) { _body = body; }
            public void Execute(IStatusAndControl control) { _body(control); }
            public readonly ManualResetEvent Disposed = new ManualResetEvent(false);
            /// <summary>
            /// Signals instead of releasing anything, so a test can confirm the queue disposes each
            /// command after running it.
            /// </summary>
            public void Dispose() { Disposed.Set(); }
        }

        [Fact]
        public void CommandRunsOnAPoolThreadAndReportsSuccess()
        {
            using (var queue = new Queue())
            {
                var status = new Status();
                int thread = 0;
                var command = new Command(control =>
                {
                    // Recorded to show the body ran on a pool thread, not on the test thread that
                    // enqueued it.
                    thread = Thread.CurrentThread.ManagedThreadId;
                    control.Status.ReportStatus(new StatusDetail("working"));
                    control.Status.ReportProgress(new ProgressDetail(0, 2, 1));
                });

                queue.Enqueue(status, command);

                CompleteDetail detail = status.Wait();
                Assert.Equal(CompleteStatus.Success, detail.Success);
                Assert.Null(detail.Error);
                Assert.Equal(new[] { "working", "1/2" }, status.Reports);
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, thread);
                Assert.True(command.Disposed.WaitOne(10000), "command not disposed after it ran");
            }
        }

        [Fact]
        public void FailingCommandReportsFailureAndTheQueueRunsTheNextOne()
        {
            using (var queue = new Queue())
            {
                var failed = new Status();
                var next = new Status();
                var error = new InvalidOperationException("broken");

                // The exception escapes Execute; the queue must report Failure carrying this very
                // instance and keep working, or the second command's wait times out.
                queue.Enqueue(failed, new Command(control => { throw error; }));
                queue.Enqueue(next, new Command(control => { }));

                CompleteDetail detail = failed.Wait();
                Assert.Equal(CompleteStatus.Failure, detail.Success);
                Assert.Same(error, detail.Error);
                // Assert() rethrows the stored error itself rather than a wrapper, so a caller
                // sees the original exception.
                Assert.Same(error, Assert.Throws<InvalidOperationException>(() => detail.Assert()));
                Assert.Equal(CompleteStatus.Success, next.Wait().Success);
            }
        }

        [Fact]
        public void CancelRequestWakesTheCommandWhichReportsCancelled()
        {
            using (var queue = new Queue())
            using (var other = new ManualResetEvent(false))
            {
                var status = new Status();
                var started = new ManualResetEvent(false);
                IWaitAnyResult seen = null;
                CancelReason reason = CancelReason.None;
                // The body waits on a handle nobody sets, so only the cancel request can end the
                // wait before the ten-second timeout.
                queue.Enqueue(status, new Command(control =>
                {
                    Assert.False(control.Cancelled);
                    started.Set();
                    seen = control.WaitAny(10000, other);
                    reason = control.CancelReason;
                    // Throwing OperationCanceledException is how the body turns the wake-up into a
                    // Cancelled completion instead of Success.
                    if (seen.Cancel) throw new OperationCanceledException();
                }));

                Assert.True(started.WaitOne(10000));
                // Issued only after the body has started, so the cancel lands while it is blocked
                // in WaitAny rather than before it ran.
                status.Cancel(CancelReason.User);

                CompleteDetail detail = status.Wait();
                Assert.Equal(CompleteStatus.Cancelled, detail.Success);
                // CancelCommand marks this per-command cancel; CancelQueue stays false here and is
                // the flag the disposal test sees instead.
                Assert.True(seen.CancelCommand);
                Assert.False(seen.CancelQueue);
                Assert.False(seen.WaitAbandonded);
                Assert.Equal(CancelReason.User, reason);
            }
        }

        [Fact]
        public void WaitReportsTheCallersHandleOrATimeout()
        {
            using (var queue = new Queue())
            using (var first = new ManualResetEvent(false))
            using (var second = new ManualResetEvent(true))
            {
                var status = new Status();
                IWaitAnyResult signalled = null, timedOut = null;
                queue.Enqueue(status, new Command(control =>
                {
                    // first is unset and second is already set, so this wait returns at once,
                    // reporting second.
                    signalled = control.WaitAny(first, second);
                    // A 50 ms wait on an unset handle ends by timeout, which is reported through
                    // WaitAbandonded, not Cancel.
                    timedOut = control.WaitAny(50, first);
                }));

                status.Wait();
                // The offset indexes the caller's own handles.
                Assert.Equal(1, signalled.WaitOffset);
                Assert.False(signalled.Cancel);
                Assert.True(timedOut.WaitAbandonded);
                Assert.False(timedOut.Cancel);
            }
        }

        [Fact]
        public void DisposeWakesARunningCommandAndLaterEnqueuesAreRefused()
        {
            // No using block: the test disposes the queue itself while the command is still
            // waiting.
            var queue = new Queue();
            var status = new Status();
            var started = new ManualResetEvent(false);
            IWaitAnyResult seen = null;
            queue.Enqueue(status, new Command(control =>
            {
                started.Set();
                seen = control.WaitAny(10000);
                if (seen.Cancel) throw new OperationCanceledException();
            }));
            Assert.True(started.WaitOne(10000));

            // Disposal must wake the waiting command through its control instead of leaving it to
            // its ten-second timeout.
            queue.Dispose();

            Assert.Equal(CompleteStatus.Cancelled, status.Wait().Success);
            Assert.True(seen.CancelQueue);
            // Once disposed, the queue refuses new commands with an exception instead of dropping
            // them silently.
            Assert.Throws<BelnoRen.QueueShutdownException>(() => queue.Enqueue(new Status(), new Command(control => { })));
        }
    }
}
