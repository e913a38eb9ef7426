/*
 * Builds the internal event broker and the default status factory by reflection from their
 * implementation names, then checks how the broker links attributed publisher events and
 * subscriber methods by topic. The broker tests cover synchronous delivery, background delivery,
 * delivery on a control's UI thread, reporting a throwing subscriber while the others still get
 * the event, filtering by user context, and not keeping subscribers alive. Each test gets its own
 * broker through the _broker field, because xUnit makes a new instance of the class for every
 * test. The last two tests turn status setters into events whose sender is the owner, and forward
 * one provider's events through another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Status;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// The event broker (067) and the default status provider. Both are internal services; they are
    /// built here from their registered implementation names, as the service loader builds them.
    /// The UI-thread test needs an X display (CI runs the tests under xvfb-run).
    /// </summary>
    public class EventBrokerTests
    {
        /// <summary>
        /// Resolves the type by full name in the assembly that declares IEventBroker, throwing if
        /// it is absent, and creates it with its parameterless constructor, so these tests depend
        /// on the implementation names staying as written.
        /// </summary>
        private static T Service<T>(string implementation)
        {
            return (T)Activator.CreateInstance(typeof(IEventBroker).Assembly.GetType(implementation, true));
        }

        /// <summary>
        /// A fresh broker per test instance, so subscriptions made in one test never reach another.
        /// </summary>
        private readonly IEventBroker _broker = Service<IEventBroker>("PelvaVio.Core.EventBroker.EventBroker");

        #region subscribers and publishers

        /// <summary>
        /// Once registered, the broker attaches to Raised by its publication topic, so Raise
        /// delivers to every subscriber of that topic.
        /// </summary>
        private class Publisher
        {
            [EventPublication("test://broker/Plain")]
            public event EventHandler<DataEventArgs<string>> Raised;

            public void Raise(string text)
            {
                // Raise relies on a handler being attached, so it is called only between
                // RegisterPublisher and UnregisterPublisher.
                Raised(this, new DataEventArgs<string>(text));
            }
        }

        /// <summary>
        /// Records each delivery as "sender:data" with the id of the thread it ran on; the event
        /// lets the test wait for a background delivery.
        /// </summary>
        private class Subscriber
        {
            public readonly List<string> Got = new List<string>();
            public readonly ManualResetEvent Background = new ManualResetEvent(false);
            public int Thread;

            [EventSubscription("test://broker/plain")]
            private void OnPlain(object sender, DataEventArgs<string> args)
            {
                // The lock is needed because a background publish adds to the list from another
                // thread.
                lock (Got) Got.Add(sender + ":" + args.Data);
                Thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
                // Only the "background" message signals, so the test waits for exactly the
                // asynchronous delivery before reading Thread.
                if (args.Data == "background") Background.Set();
            }
        }

        /// <summary>
        /// Subscribes to the same topic as Subscriber and always throws, so the broker's error path
        /// can be observed next to a working subscriber.
        /// </summary>
        private class Failing
        {
            [EventSubscription("test://broker/plain")]
            private void OnPlain(object sender, DataEventArgs<string> args)
            {
                throw new IOException("subscriber failed");
            }
        }

        /// <summary>
        /// An empty user context; two separate instances count as different users in the context
        /// test.
        /// </summary>
        private class Context : IUserContext
        {
        }

        /// <summary>
        /// Event arguments that carry a user context; the base constructor rejects a null context,
        /// as the context test checks.
        /// </summary>
        private class ContextArgs : DataContextEventArgs<IUserContext, string>
        {
            public ContextArgs(IUserContext context, string data) : base(context, data) { }
        }

        /// <summary>
        /// Exposes its user context, so the broker can compare it with the context carried by the
        /// event before delivering.
        /// </summary>
        private class ContextSubscriber : IHaveUserContext
        {
            public readonly List<string> Got = new List<string>();
            public ContextSubscriber(IUserContext context) { Context = context; }
            public IUserContext Context { get; private set; }

            [EventSubscription("test://broker/context")]
            private void OnContext(object sender, ContextArgs args) { Got.Add(args.Data); }
        }

        /// <summary>
        /// The same handler without IHaveUserContext; the context test shows it receives none of
        /// the context-bearing events.
        /// </summary>
        private class PlainContextSubscriber
        {
            public readonly List<string> Got = new List<string>();

            [EventSubscription("test://broker/context")]
            private void OnContext(object sender, ContextArgs args) { Got.Add(args.Data); }
        }

        /// <summary>
        /// Counts deliveries in a static field, because the instance itself has to become
        /// unreachable during the test.
        /// </summary>
        private class WeakSubscriber
        {
            public static int Hits;

            [EventSubscription("test://broker/weak")]
            private void OnWeak(object sender, EventArgs args) { Interlocked.Increment(ref Hits); }
        }

        /// <summary>
        /// A WinForms control subscriber; the broker runs its handler on the thread that created
        /// the control's handle.
        /// </summary>
        private class UiSubscriber : Control
        {
            public int Thread;

            [EventSubscription("test://broker/ui")]
            private void OnUi(object sender, EventArgs args)
            {
                Thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            }
        }

        #endregion

        [Fact]
        public void PublishedTopicReachesItsSubscribers()
        {
            var publisher = new Publisher();
            var subscriber = new Subscriber();
            _broker.RegisterPublisher(publisher);
            _broker.RegisterSubscriber(subscriber);

            // Topics match without case: the publication says "Plain", the subscription "plain".
            publisher.Raise("raised");
            _broker.Publish<EventHandler<DataEventArgs<string>>>("test://broker/plain", "sender", new DataEventArgs<string>("published"));
            // The first sender is the Publisher, which prints as its nested type name because it
            // does not override ToString; the second is the string passed to Publish.
            Assert.Equal(new[] { "PelvaVio.Core.Tests.EventBrokerTests+Publisher:raised", "sender:published" }, subscriber.Got);
            // A plain publish runs the handler synchronously on the publishing thread.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, subscriber.Thread);

            // The trailing true requests background delivery; waiting up to ten seconds lets the
            // handler finish before its thread id is compared.
            _broker.Publish<EventHandler<DataEventArgs<string>>>("test://broker/plain", "sender", new DataEventArgs<string>("background"), true);
            Assert.True(subscriber.Background.WaitOne(10000));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, subscriber.Thread);

            _broker.UnregisterSubscriber(subscriber);
            _broker.UnregisterPublisher(publisher);
            // After both unregister calls this "late" publish must not arrive, so the count stays
            // at three: raised, published and background.
            _broker.Publish<EventHandler<DataEventArgs<string>>>("test://broker/plain", "sender", new DataEventArgs<string>("late"));
            Assert.Equal(3, subscriber.Got.Count);
        }

        [Fact]
        public void ControlSubscriberGetsTheEventOnItsUiThread()
        {
            UiSubscriber control = null;
            Exception failure = null;
            int uiThread = 0;
            var ready = new ManualResetEvent(false);
            // The control is created on its own STA thread, which then runs a message loop so the
            // broker can marshal calls onto it.
            var ui = new Thread(() =>
            {
                try
                {
                    control = new UiSubscriber();
                    // Reading Handle forces the native window to exist, which binds the control to
                    // this thread.
                    IntPtr handle = control.Handle;
                    uiThread = Thread.CurrentThread.ManagedThreadId;
                }
                catch (Exception e)
                {
                    // Without an X display, WinForms cannot start.
                    failure = e;
                    return;
                }
                finally
                {
                    // Set in finally so the waiting test thread wakes even when creation failed,
                    // and then sees failure.
                    ready.Set();
                }
                // The message loop processes the broker's marshalled call and, later, ExitThread.
                Application.Run();
                control.Dispose();
            });
            ui.SetApartmentState(ApartmentState.STA);
            // A background thread, so a message loop that never ends cannot keep the test process
            // alive.
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ready.WaitOne(10000));
            Assert.Null(failure);

            _broker.RegisterSubscriber(control);
            _broker.Publish<EventHandler>("test://broker/ui", this, EventArgs.Empty);

            // The publisher waits until the handler has run on the control's thread.
            Assert.Equal(uiThread, control.Thread);
            // ExitThread has to run on the UI thread itself, so it is posted through BeginInvoke;
            // Application.Run then returns and the control is disposed there.
            control.BeginInvoke(new MethodInvoker(Application.ExitThread));
            Assert.True(ui.Join(10000));
        }

        [Fact]
        public void FailingSubscriberIsReportedAndTheOthersStillGetTheEvent()
        {
            var reported = new List<Exception>();
            // Only IOExceptions are kept, so errors reported by other code during the publish
            // cannot upset the Single assertion.
            ErrorHandler onError = (sender, args) =>
            {
                if (args.Exception is IOException) reported.Add(args.Exception);
            };
            var failing = new Failing();
            var subscriber = new Subscriber();
            _broker.RegisterSubscriber(failing);
            _broker.RegisterSubscriber(subscriber);
            // ExceptionHandling.Instance is shared by all code, so the handler is attached only
            // around the publish and removed in finally.
            ExceptionHandling.Instance.OnErrors += onError;
            try
            {
                _broker.Publish<EventHandler<DataEventArgs<string>>>("test://broker/plain", "sender", new DataEventArgs<string>("after failure"));
            }
            finally
            {
                ExceptionHandling.Instance.OnErrors -= onError;
            }

            // Keeps the failing subscriber reachable until after the publish; the broker holds
            // subscribers weakly, as the weak test shows.
            GC.KeepAlive(failing);
            // The working subscriber still got the event, and the thrown IOException reached the
            // error handler with its own message.
            Assert.Equal(new[] { "sender:after failure" }, subscriber.Got);
            Assert.Equal("subscriber failed", Assert.IsType<IOException>(Assert.Single(reported)).Message);
        }

        [Fact]
        public void ContextEventReachesOnlySubscribersOfTheSameUserContext()
        {
            var user = new Context();
            var sameUser = new ContextSubscriber(user);
            var otherUser = new ContextSubscriber(new Context());
            // NullContext.Instance is matched like any other context: only events carrying that
            // same instance reach this subscriber.
            var noUser = new ContextSubscriber(NullContext.Instance);
            var withoutContext = new PlainContextSubscriber();
            foreach (object s in new object[] { sameUser, otherUser, noUser, withoutContext })
                _broker.RegisterSubscriber(s);

            _broker.Publish<EventHandler<ContextArgs>>("test://broker/context", this, new ContextArgs(user, "user"));
            _broker.Publish<EventHandler<ContextArgs>>("test://broker/context", this, new ContextArgs(NullContext.Instance, "nobody"));

            // Each context subscriber receives only the event whose context is the one it holds,
            // and the subscriber without IHaveUserContext gets neither event.
            Assert.Equal(new[] { "user" }, sameUser.Got);
            Assert.Empty(otherUser.Got);
            Assert.Equal(new[] { "nobody" }, noUser.Got);
            Assert.Empty(withoutContext.Got);
            // The null context is refused when the arguments are built, before any publish.
            var error = Assert.Throws<ArgumentNullException>(() => new ContextArgs(null, "none"));
            Assert.StartsWith("The user context can not be null", error.Message);
        }

        [Fact]
        public void SubscriptionDoesNotKeepItsSubscriberAlive()
        {
            // The subscriber lives on a thread that has ended, so no stack slot keeps it alive.
            WeakReference weak = null;
            var t = new Thread(() =>
            {
                var subscriber = new WeakSubscriber();
                _broker.RegisterSubscriber(subscriber);
                _broker.Publish<EventHandler>("test://broker/weak", this, EventArgs.Empty);
                // The weak reference is taken on the worker thread, so the test thread never holds
                // a strong reference to the subscriber.
                weak = new WeakReference(subscriber);
            });
            t.Start();
            t.Join();
            // The publish on the worker thread reached the subscriber exactly once.
            Assert.Equal(1, WeakSubscriber.Hits);

            // Collect, run finalizers, then collect again, so objects freed only after
            // finalization are gone too.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.False(weak.IsAlive);
            // With the subscriber collected the broker finds nobody on the topic, and the count
            // stays at one.
            _broker.Publish<EventHandler>("test://broker/weak", this, EventArgs.Empty);
            Assert.Equal(1, WeakSubscriber.Hits);
        }

        [Fact]
        public void StatusMessageProgressAndErrorReachTheListenersWithTheirSender()
        {
            object owner = "task";
            // Make binds the provider to its owner, and every listener below sees that owner as
            // the sender.
            IStatusProvider status = Service<IStatusFactory>("PelvaVio.Core.Status.DefaultStatusFactory").Make(owner);
            var seen = new List<string>();
            status.OnStatusMessage += (sender, args) => seen.Add(sender + " message '" + args.Data + "'");
            status.OnProgress += (sender, args) => seen.Add(sender + " progress " + args.Data.Current + "/" + args.Data.Maximum + " " + args.Data.Percentage + "%");
            status.OnError += (sender, args) =>
            {
                Exception error;
                seen.Add(sender + " error " + args.Data.Message + " " + (args.Data.GetException(out error) ? error.GetType().Name : "-"));
            };
            status.OnClearStatus += (sender, args) => seen.Add(sender + " clear");

            status.SetStatusMessage("copying");
            // A null message is delivered as an empty string.
            status.SetStatusMessage(null);
            // One of three is reported as 33 percent; the repeated identical call raises no event,
            // and 5 of 3 comes out as 3/3 at 100 percent.
            status.SetProgress(1, 3);
            status.SetProgress(1, 3);
            status.SetProgress(5, 3);
            // GetException returns true only when an exception was passed, so the listener prints
            // its type name, or "-" when there is none.
            status.HandleError("failed", new IOException());
            status.HandleError("no exception");
            // Clear sends three events in order: an empty message, progress 0/0 reported as 100
            // percent, then the clear event.
            status.Clear();

            Assert.Equal(new[]
            {
                "task message 'copying'",
                "task message ''",
                "task progress 1/3 33%",
                "task progress 3/3 100%",
                "task error failed IOException",
                "task error no exception -",
                "task message ''",
                "task progress 0/0 100%",
                "task clear",
            }, seen);
        }

        [Fact]
        public void AggregatedStatusIsForwardedUnderTheAggregatorsSender()
        {
            IStatusFactory factory = Service<IStatusFactory>("PelvaVio.Core.Status.DefaultStatusFactory");
            IStatusProvider inner = factory.Make("inner");
            IStatusProvider outer = factory.Make("outer");
            var seen = new List<string>();
            outer.OnStatusMessage += (sender, args) => seen.Add(sender + " " + args.Data);
            outer.OnProgress += (sender, args) => seen.Add(sender + " " + args.Data.Current + "/" + args.Data.Maximum);
            // After AggregateEvents, outer raises inner's events again with itself as sender, so
            // outer's listeners see "outer" even though inner was set.
            outer.AggregateEvents(inner);

            inner.SetStatusMessage("step");
            inner.SetProgress(2, 4);

            Assert.Equal(new[] { "outer step", "outer 2/4" }, seen);
        }
    }
}
