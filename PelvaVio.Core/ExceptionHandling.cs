/*
 * Routes reported exceptions to a list of error handlers, with logging as the built-in one.
 * Callers use the shared Instance: OnError and OnErrorAsync wrap the exception in
 * ExceptionEventArgs and hand it to Dispatch, which skips cancellations and thread aborts and
 * calls every subscribed handler. The list in _errorHandler starts with LogHandler and is reset to
 * LogHandler alone when the Loader raises UnloadStarted.
 */
namespace PelvaVio.Core
{
    using System;
    using System.Diagnostics;
    using System.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using BelnoRen;
    using BelnoRen.Exceptions;
    using PelvaVio.Core.Log;
    using PelvaVio.Core.Utils;

    public class ExceptionHandling
    {
        private static ExceptionHandling _instance = new ExceptionHandling();
        private ErrorHandler _errorHandler;

        private static ILog Logger = LogManager.GetLogger();

        private ExceptionHandling()
        {
            OnErrors += LogHandler;

            Loader.Instance.UnloadStarted += Instance_UnloadStarted;
        }

        private void Instance_UnloadStarted(object sender, EventArgs e)
        {
            // This replaces the whole list instead of removing entries. Handlers added by other
            // code stop receiving errors once unloading begins, while logging continues.
            _errorHandler = LogHandler;
        }

        public static ExceptionHandling Instance
        {
            get { return _instance; }
        }

        public event ErrorHandler OnErrors
        {
            add
            {
                ErrorHandler oldHandler;
                ErrorHandler comparand;
                ErrorHandler newHandler;
                oldHandler = _errorHandler;
                // Lock-free subscribe builds the combined delegate from the value just read and
                // swaps it in only if no other thread changed the field in between. Otherwise it
                // retries with the value CompareExchange returned, so concurrent adds are not
                // lost.
                do
                {
                    comparand = oldHandler;
                    newHandler = (ErrorHandler) Delegate.Combine(comparand, value);
                    oldHandler = Interlocked.CompareExchange(ref _errorHandler, newHandler, comparand);
                } while (oldHandler != comparand);
            }
            remove
            {
                ErrorHandler oldHandler;
                ErrorHandler comparand;
                ErrorHandler newHandler;
                oldHandler = _errorHandler;
                do
                {
                    comparand = oldHandler;
                    // Delegate.Remove takes out the last matching occurrence. The same
                    // compare-and-retry loop used by add keeps concurrent removals from
                    // overwriting each other.
                    newHandler = (ErrorHandler) Delegate.Remove(comparand, value);
                    oldHandler = Interlocked.CompareExchange(ref _errorHandler, newHandler, comparand);
                } while (oldHandler != comparand);
            }
        }

        public void OnErrorAsync(Exception e)
        {
            // The Async overloads differ from OnError only by passing true as the first
            // ExceptionEventArgs argument. Dispatch still calls the handlers on the current
            // thread.
            Dispatch(new ExceptionEventArgs(true, e));
        }

        public void OnErrorAsync(string message, Exception e)
        {
            Dispatch(new ExceptionEventArgs(true, message, e));
        }

        public void OnError(Exception e)
        {
            Dispatch(new ExceptionEventArgs(false, e));
        }

        public void OnError(string message, Exception e)
        {
            Dispatch(new ExceptionEventArgs(false, message, e));
        }

        /// <summary>
        /// The message is logged when one is present, and the exception is always logged. The
        /// exception is then also written to the event log, wrapped as UnknownException unless it
        /// is already an BelnoRenException.
        /// </summary>
        private void LogHandler(Object sender, ExceptionEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.Message))
            {
                Logger.Error(args.Message, args.Exception);
            }
            else
            {
                Logger.Error(args.Exception);
            }
            if (args.Exception != null)
            {
                // Only a null Message falls back to the exception's own text, so an empty Message
                // is passed through as it is.
                var exception = args.Exception as BelnoRenException ??
                                new UnknownException((args.Message ?? args.Exception.Message), args.Exception);

                try
                {
                    exception.LogToEventLog(EventSources.All);
                }
                catch (Exception e)
                {
                    // A failure to write the event log is logged at debug level so that it does
                    // not escape into Dispatch.
                    Logger.Debug("{0}", e);
                }
            }


        }

        private void Dispatch(ExceptionEventArgs args)
        {
            //Don't log cancelled operations
            if (args.Exception is OperationCanceledException) return;

            if (args.Exception is System.Threading.ThreadAbortException) return;

            // Each handler is called separately through the invocation list, so a handler that
            // throws is logged and the remaining handlers still run.
            foreach (var d in _errorHandler.GetInvocationList())
            {
                var handler = (ErrorHandler) d;
                try
                {
                    handler(this, args);
                }
                catch (Exception e)
                {
                    Logger.Error("Dispatch to error handler raised exception", e);
                }
            }
        }
    }
}
