/*
 * Supplies the default status provider and the value objects its events carry.
 * DefaultStatusFactory makes one DefaultStatusProvider per context object. Setting a message,
 * progress or error on the provider wraps the data, where needed in ErrorDetails or
 * ProgressAmount, and raises the matching event through EventUtils.BeginInvoke with the context
 * object as sender. Most events also reach a built-in handler that logs them. AggregateEvents lets
 * a provider relay another source's events as its own.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Status
{
    /// <summary>
    /// A class to define a error details object.
    /// </summary>
    [Serializable]
    internal class ErrorDetails : IErrorDetails
    {
        private readonly string _message;
        private readonly string _stack;
        private readonly Exception _error;

        internal ErrorDetails(string message, string stack)
            : this(message, stack, null) { }

        /// <summary>
        /// Takes the stack trace from the exception itself, so error must not be null.
        /// </summary>
        internal ErrorDetails(string message, Exception error)
            : this(message, error.StackTrace, error) { }

        private ErrorDetails(string message, string stack, Exception details)
        {
            _message = message;
            _stack = stack;
            _error = details;
        }

        string IErrorDetails.Message
        {
            get { return _message; }
        }

        string IErrorDetails.StackTrace
        {
            get { return _stack; }
        }

        /// <summary>
        /// Returns false with a null exception when the details were made from message and stack
        /// text only.
        /// </summary>
        bool IErrorDetails.GetException(out Exception details)
        {
            details = _error;
            return ((_error != null));
        }
    }

    /// <summary>
    /// A class to define an progress amount.
    /// </summary>
    [Serializable]
    internal struct ProgressAmount : IProgressAmount
    {
        private readonly int _current;
        private readonly int _max;

        /// <summary>
        /// Clamps both values: a max below 0 becomes 0, and current is held within 0..max. For
        /// example, (150, 100) stores 100 of 100, and (5, -3) stores 0 of 0.
        /// </summary>
        internal ProgressAmount(int current, int max)
        {
            _max = Math.Max(0, max);
            _current = Math.Max(0, Math.Min(_max, current));
        }

        int IProgressAmount.Minimum
        {
            get { return 0; }
        }

        int IProgressAmount.Maximum
        {
            get { return _max; }
        }

        int IProgressAmount.Current
        {
            get { return _current; }
        }

        int IProgressAmount.Percentage
        { 
            // Integer percentage truncated toward zero, so 1 of 3 gives 33; an empty range (max 0)
            // counts as 100 percent.
            get { return (_max > 0) ? (_current * 100 / _max) : 100; } 
        }
    }

    [ServiceImplementation(ServiceLocation.Client | ServiceLocation.Server, ServiceConfiguration.Any, typeof(IStatusFactory), Priority = ServiceLoadPriority.Low)]
    internal sealed class DefaultStatusFactory : IStatusFactory
    {
        /// <summary>
        /// Each call returns a new provider with its own handlers and its own record of the last
        /// progress pair.
        /// </summary>
        public IStatusProvider Make(object contextObject)
        {
            return new DefaultStatusProvider(contextObject);
        }

        private sealed class DefaultStatusProvider : IStatusProvider, IStatusEvents
        {
            private static ILog Logger = LogManager.GetLogger();
            private readonly object _statusSender;

            private StatusMessageEventHandler _onStatusMessage;
            private EventHandler _onClearStatus;
            private ProgressChangeEventHandler _onProgress;
            private EventHandler _onCompleted;
            private ErrorDetailEventHandler _onError;

            /// <summary>
            /// Because both start at -1, the first SetProgress call with any pair other than (-1,
            /// -1) is raised.
            /// </summary>
            private int _progressCurrent = -1;
            private int _progressMax = -1;

            internal DefaultStatusProvider(object statusSender)
            {
                _statusSender = statusSender;
                // A null context object makes the provider its own event sender.
                if (_statusSender == null)
                    _statusSender = this;

                // Each delegate starts with a private handler, so none is null when passed to
                // EventUtils.BeginInvoke, which walks its invocation list; the clear handler does
                // nothing and the others write to the log.
                _onClearStatus += DefaultStatusProvider_OnClearStatus;
                _onCompleted += DefaultStatusProvider_OnCompleted;
                _onError += DefaultStatusProvider_OnError;
                _onProgress += DefaultStatusProvider_OnProgress;
                _onStatusMessage += DefaultStatusProvider_OnStatusMessage;
            }

            private void DefaultStatusProvider_OnStatusMessage(object sender, StatusMessageEventArgs args)
            {
                Logger.Info(string.Format("Task '{0}': {1}", sender, args.Data));
            }

            private void DefaultStatusProvider_OnProgress(object sender, ProgressChangeEventArgs args)
            {
                Logger.Info(string.Format("Task '{0}' is {1}% complete of {2} total.", sender, args.Data.Percentage, args.Data.Maximum));
            }

            private void DefaultStatusProvider_OnError(object sender, ErrorDetailEventArgs args)
            {
                Logger.Info(string.Format("Task '{0}' raised error: {1}\n{2}", sender, args.Data.Message, args.Data.StackTrace));
            }

            private void DefaultStatusProvider_OnCompleted(object sender, EventArgs e)
            {
                Logger.Info(string.Format("Task '{0}' completed.", sender));
            }

            private void DefaultStatusProvider_OnClearStatus(object sender, EventArgs e)
            {
            }

            private object Sender { get { return _statusSender; } }

            void IStatusProvider.SetStatusMessage(string text)
            {
                // A null message is sent as an empty string.
                if (text == null)
                    text = string.Empty;
                // Through EventUtils.BeginInvoke, handlers owned by a Control run on that
                // control's thread and this call waits for them; handler exceptions are logged and
                // reported, not thrown to the caller.
                EventUtils.BeginInvoke("OnStatusMessage", _onStatusMessage, Sender, new StatusMessageEventArgs(text));
            }

            void IStatusProvider.SetProgress(int current, int max)
            {
                // Repeated values are dropped, so calling SetProgress(3, 10) a second time in a
                // row raises nothing.
                if (_progressCurrent != current || _progressMax != max)
                {
                    // The assignments inside the call record the new pair before the event is
                    // raised; ProgressAmount clamps the values it sends, while the stored pair
                    // stays unclamped.
                    EventUtils.BeginInvoke("OnProgress", _onProgress, Sender, new ProgressChangeEventArgs(new ProgressAmount(_progressCurrent = current, _progressMax = max)));
                }
            }

            /// <summary>
            /// Sends an empty message, then resets progress to 0 of 0, which is raised only if
            /// progress was not already 0 of 0, and then raises OnClearStatus.
            /// </summary>
            void IStatusProvider.Clear()
            {
                ((IStatusProvider)this).SetStatusMessage(string.Empty);
                ((IStatusProvider)this).SetProgress(0, 0);
                EventUtils.BeginInvoke("OnClearStatus", _onClearStatus, Sender, new EventArgs());
            }

            void IStatusProvider.HandleError(string message)
            {
                // With no exception to take it from, the stack trace is captured here, with file
                // information requested, and it starts at this call.
                EventUtils.BeginInvoke("OnError", _onError, Sender, new ErrorDetailEventArgs(new ErrorDetails(message, new StackTrace(true).ToString())));
            }

            void IStatusProvider.HandleError(string message, Exception error)
            {
                EventUtils.BeginInvoke("OnError", _onError, Sender, new ErrorDetailEventArgs(new ErrorDetails(message, error)));
            }

            /// <summary>
            /// Subscribes to another event source and re-raises its clear, message, progress and
            /// error events through this provider, so listeners see this provider's sender; the
            /// other source holds a reference to this provider while subscribed.
            /// </summary>
            public void AggregateEvents(IStatusEvents events)
            {
                events.OnClearStatus += new EventHandler(Aggregate_OnClearStatus);
                events.OnStatusMessage += new StatusMessageEventHandler(Aggregate_OnStatusMessage);
                events.OnProgress += new ProgressChangeEventHandler(Aggregate_OnProgress);
                events.OnError += new ErrorDetailEventHandler(Aggregate_OnError);
            }

            private IStatusProvider Notify
            {
                get { return this; }
            }

            private void Aggregate_OnClearStatus(object sender, EventArgs e)
            {
                Notify.Clear();
            }

            private void Aggregate_OnError(object sender, ErrorDetailEventArgs args)
            {
                Exception error;
                // Chooses the overload by whether an exception is attached; without one, the
                // relayed error gets a stack trace taken here in place of the source's stack text.
                if (args.Data.GetException(out error))
                    Notify.HandleError(args.Data.Message, error);
                else
                    Notify.HandleError(args.Data.Message);
            }

            private void Aggregate_OnProgress(object sender, ProgressChangeEventArgs args)
            {
                // Relays values the source has already clamped; the repeat check in SetProgress
                // still compares them with this provider's last pair.
                Notify.SetProgress(args.Data.Current, args.Data.Maximum);
            }

            private void Aggregate_OnStatusMessage(object sender, StatusMessageEventArgs args)
            {
                Notify.SetStatusMessage(args.Data);
            }

            public event StatusMessageEventHandler OnStatusMessage
            {
                // Synchronized on an instance accessor locks on the provider itself, so concurrent
                // adds and removes do not lose each other's delegate.
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { _onStatusMessage += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { _onStatusMessage -= value; }
            }

            public event EventHandler OnClearStatus
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { _onClearStatus += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { _onClearStatus -= value; }
            }

            public event ProgressChangeEventHandler OnProgress
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { _onProgress += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { _onProgress -= value; }
            }

            public event EventHandler OnCompleted
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { _onCompleted += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { _onCompleted -= value; }
            }

            public event ErrorDetailEventHandler OnError
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { _onError += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { _onError -= value; }
            }
        }
    }
}
