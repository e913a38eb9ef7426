/*
 * Base class of the connection state machine, in which each event method returns the state to move
 * to. The defaults keep the current state for sign-in, sign-off, errors and network changes, throw
 * InvalidOperationException for sign-in outcomes a state does not expect, and cancel invocations.
 * Transition swaps the stored state under the manager's TransitionSync lock. When the state
 * changed, it runs the new state's Process, which publishes its ConnectionDetails.
 */
using System;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Implementation.Commands;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Web.Implementation.StateManagement
{
    abstract class State
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        // ReSharper disable once InconsistentNaming
        private ConnectionManager _connectionManager;

        internal State(ConnectionManager manager)
        {
            _connectionManager = manager;
        }

        /// <summary>
        /// Default report for states that do not override it: network Connected, user SignedOff.
        /// </summary>
        internal virtual ConnectionDetails ConnectionDetails => new ConnectionDetails(NetworkStatus.Connected, SignInStatus.SignedOff, ConnectionManager.Url);

        protected ConnectionManager ConnectionManager => _connectionManager;

        protected virtual void Process()
        {
            ConnectionChangedEventArgs.Publish(this, ConnectionDetails);
        }

        internal void Transition(ref State store, State newState)
        {
            State oldState;

            // The swap and Process run under one lock, so concurrent transitions publish one at a
            // time, in the order they store.
            lock (ConnectionManager.TransitionSync)
            {
                oldState = store;
                store = newState;

                // The comparison is by reference. A handler that returns this causes no log or
                // publish, while a new instance of the same state type does.
                if ((oldState == null) || (oldState != newState))
                {
                    Logger.InfoFormat("Network state changed from {0} to {1}{2}{3}",
                                      oldState == null ? string.Empty : oldState.GetType().Name, newState.GetType().Name,
                                      Environment.NewLine, string.Empty);

                    store.Process();
                }
            }
        }

        internal virtual State SignIn()
        {
            return this;
        }

        internal virtual State SignOff()
        {
            return this;
        }

        /// <summary>
        /// Sign-in outcomes are rejected unless a derived state overrides them.
        /// </summary>
        internal virtual State SignInFailed(Exception error)
        {
            throw new InvalidOperationException();
        }

        internal virtual State SignInCancelled()
        {
            throw new InvalidOperationException();
        }

        internal virtual State ConnectionError(Exception error)
        {
            return this;
        }

        internal virtual void OnConnectionIdle()
        {
            //No Op
        }

        internal virtual State NetworkAvailable()
        {
            return this;
        }

        internal virtual State SignInComplete()
        {
            throw new InvalidOperationException();
        }

        internal virtual State Enqueue(WebInvocation invocation)
        {
            // Invocations are not run here; each completes with OperationCanceledException.
            invocation.Status.ReportComplete(new CompleteDetailWithResult(new OperationCanceledException()));

            return this;
        }

        internal void Execute(WebInvocation invocation)
        {
            // Execute throws unconditionally at this level.
            throw new InvalidOperationException();
        }
    }
}
