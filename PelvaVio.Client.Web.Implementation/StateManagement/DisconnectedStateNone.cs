/*
 * Defines the connection states for sign-in and network status. Each transition method returns the
 * state to move to, and returning this means no change. From StartState, queuing work or signing
 * in moves to SigningInState, which holds queued invocations until sign-in completes and then
 * hands them to SignInState to run. Signing off goes through SignOffState, which clears
 * outstanding requests and credentials. Connection errors lead to one of three disconnected
 * states, each keeping the sign-in status it left. NetworkAvailable builds the matching connected
 * state once the web service is reachable again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Implementation;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using BelnoRen;

namespace PelvaVio.Client.Web.Implementation.StateManagement
{
    internal class DisconnectedStateNone : DisconnectedStateBase
    {
        internal DisconnectedStateNone(ConnectionManager manager, Exception error) : base(manager, SignInStatus.None, error) { }

        internal override State NetworkAvailable()
        {
            // If the web service is not accessible, stay disconnected.
            // Otherwise, we're probably connected to the web but not yet signed in.
            if (!this.IsWebServiceAccessible())
                return this;

            // Going back to StartState means the next queued invocation starts a fresh sign-in
            // rather than assuming one exists.
            return new StartState(this.ConnectionManager);
        }
    }

    internal class DisconnectedStateSignedIn : DisconnectedStateBase
    {
        internal DisconnectedStateSignedIn(ConnectionManager manager, Exception error) : base(manager, SignInStatus.SignedIn, error) { }

        internal override State NetworkAvailable() 
        {
            // If the web service is not accessible, stay disconnected.
            // Otherwise, this really indicates the goofy case where we have a web exception 
            // immediately after signing in but before we actually say that we're signed in.
            // This can occur in situations where the network is flaky due to cherrily picked 
            // packetloss scenarios.  For now just treat it  as a connection error (back to 
            // disconnected), but we really should do something more graceful in the future.
            if (!this.IsWebServiceAccessible())
                return this;

            // The list is empty, so nothing is replayed, but the SignInState constructor still
            // calls RunAll on the connection manager.
            return new SignInState(this.ConnectionManager, new List<WebInvocation>());
        }
    }

    internal class DisconnectedStateSignedOff : DisconnectedStateBase
    {
        internal DisconnectedStateSignedOff(ConnectionManager manager, Exception error) : base(manager, SignInStatus.SignedOff, error) { }

        internal override State NetworkAvailable()
        {
            if (!this.IsWebServiceAccessible())
                return this;

            // Re-entering SignOffState clears outstanding requests again in its constructor.
            return new SignOffState(this.ConnectionManager);
        }
    }

    internal class SigningInState : State
    {
        /// <summary>
        /// Holds invocations queued before sign-in finishes; the list is handed whole to
        /// SignInState on success and is not carried into the state chosen on failure,
        /// cancellation, sign-off or connection error.
        /// </summary>
        private List<WebInvocation> _invocations = new List<WebInvocation>();

        internal SigningInState(ConnectionManager manager) : base(manager) { }
        /// <summary>
        /// Used by StartState.Enqueue so the invocation that triggered sign-in is kept and runs
        /// once sign-in succeeds.
        /// </summary>
        internal SigningInState(ConnectionManager manager, WebInvocation invocation) : base(manager) { _invocations.Add(invocation); }

        internal override State SignIn()
        {
            // A sign-in is already pending, so a repeated request is absorbed.
            return this;
        }

        internal override State SignOff()
        {
            return new SignOffState(this.ConnectionManager);
        }

        internal override State SignInComplete()
        {
            return new SignInState(this.ConnectionManager, _invocations);
        }

        /// <summary>
        /// Returns to StartState, and the invocations queued so far are not passed on.
        /// </summary>
        internal override State SignInFailed(Exception error)
        {
            return new StartState(this.ConnectionManager);
        }

        internal override State SignInCancelled()
        {
            return new SignOffState(this.ConnectionManager);
        }

        internal override State ConnectionError(Exception error)
        {
            // Sign-in never completed, so the disconnected state records SignedOff, and recovery
            // later goes through SignOffState.
            return new DisconnectedStateSignedOff(this.ConnectionManager, error);
        }

        internal override State Enqueue(WebInvocation invocation)
        {
            _invocations.Add(invocation);
            return this;
        }

        internal override ConnectionDetails ConnectionDetails
        {
            // The network is reported as Connected while sign-in is still under way.
            get { return new ConnectionDetails(NetworkStatus.Connected, SignInStatus.SigningIn, ConnectionManager.Url); }
        }

        protected override void Process()
        {
            base.Process();
            // The sign-in request is generated only after the base processing has run.
            this.ConnectionManager.GenerateSignInRequest();
        }
    }

    internal class SignInState : State
    {
        internal SignInState(ConnectionManager manager, List<WebInvocation> invocations)
            : base(manager)
        {
            // Enqueue here is this class's own override, so each carried-over invocation runs at
            // once through RunNow before RunAll is called.
            foreach (WebInvocation i in invocations)
                this.Enqueue(i);
            this.ConnectionManager.RunAll();
        }

        internal override void OnConnectionIdle()
        {
            ConnectionIdleEventArgs.Publish(this.ConnectionManager);
        }

        internal override State SignOff()
        {
            return new SignOffState(this.ConnectionManager);
        }

        internal override State Enqueue(WebInvocation invocation)
        {
            // Once signed in, work is not held back; each invocation runs immediately.
            this.ConnectionManager.RunNow(invocation);
            return this;
        }

        internal override State ConnectionError(Exception error)
        {
            // The checks run in this order, so an error matching an earlier type never reaches a
            // later one. AccessDenied and any unlisted error leave the state unchanged,
            // MaintenanceException enters maintenance, and WebException disconnects while
            // remembering the signed-in status.
            if (error is AccessDenied)
                return this;
            if (error is MaintenanceException)
                return new MaintenanceState(this.ConnectionManager, error);
            if (error is WebException)
                return new DisconnectedStateSignedIn(this.ConnectionManager, error);
            return this;
        }

        internal override ConnectionDetails ConnectionDetails
        {
            get { return new ConnectionDetails(NetworkStatus.Connected, SignInStatus.SignedIn, ConnectionManager.Url); }
        }
    }

    internal class SignOffState : State
    {
        /// <summary>
        /// Outstanding requests are cleared as soon as this state is built, before Process runs.
        /// </summary>
        internal SignOffState(ConnectionManager manager) : base(manager) { this.ConnectionManager.ClearOustandingRequests(); }

        internal override ConnectionDetails ConnectionDetails
        {
            get { return new ConnectionDetails(NetworkStatus.Connected, SignInStatus.SignedOff, ConnectionManager.Url); }
         }

        internal override State SignIn()
        {
            return new SigningInState(this.ConnectionManager);
        }

        internal override State ConnectionError(Exception error)
        {
            return new DisconnectedStateSignedOff(this.ConnectionManager, error);
        }

        #region State Overrides

        protected override void Process()
        {
            base.Process();
            // Credentials are cleared only after the base processing has run.
            this.ConnectionManager.ClearCredentials();
        }

        #endregion
    }

    internal class StartState : State
    {
        internal StartState(ConnectionManager manager)
            : base(manager) { }

        internal override State SignIn()
        {
            return new SigningInState(this.ConnectionManager);
        }

        internal override State SignOff()
        {
            // Signing off before any sign-in has begun is treated as an invalid call.
            throw new InvalidOperationException();
        }

        internal override State ConnectionError(Exception error)
        {
            return new DisconnectedStateSignedOff(this.ConnectionManager, error);
        }

        internal override State Enqueue(WebInvocation invocation)
        {
            // The first queued invocation starts a sign-in and is carried into SigningInState.
            return new SigningInState(this.ConnectionManager, invocation);
        }
    }
}
