/*
 * Keeps the application context's current state and moves it through a chain of state objects.
 * Each public operation asks the current state for a successor through its On* method and passes
 * that successor to TransitionState. TransitionState follows each state's OnTransition redirects
 * until one settles, then reports the final state to the context. Except for Open and Close, the
 * public operations first call Verify. Verify brings an open state's connection state in line with
 * the connection manager.
 */
using System;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using ConnectionDetails = PelvaVio.Client.Common.Interfaces.Events.ConnectionDetails;

namespace PelvaVio.Client.SDK.UI.States
{
    /// <summary>
    /// Tracks the state of the application context
    /// </summary>
    /// <remarks>
    /// See this wikipedia article regarding the State Pattern:
    /// 
    /// http://en.wikipedia.org/wiki/State_pattern
    /// </remarks>
    internal class StateManager
    {
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly ApplicationContext _context;
        /// <summary>
        /// The current state. Only TransitionState replaces it, and every public operation asks it
        /// for the next state.
        /// </summary>
        private BaseState _state;
        /// <summary>
        /// Counts the TransitionState loops in progress, so that only the outermost one notifies
        /// the context.
        /// </summary>
        private int _callDepth;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts closed and hands that same ClosedState object back to the caller through
        /// initialState.
        /// </summary>
        public StateManager(ApplicationContext context, out IContextState initialState)
        {
            _callDepth = 0;
            _context = context;
            initialState = _state = new ClosedState();
        }

        #endregion

        #region Properties

        public bool IsOpen
        {
            get { return _state.IsOpen;}
        }

        #endregion

        #region Public Methods

        public void Open()
        {
            // Closing first makes reopening an already open context pass through the closed state
            // before OnOpen builds the new one.
            Close();
            TransitionState(_state.OnOpen(_context.ApplicationId, _context.Title));
        }

        /// <summary>
        /// Only an open state is checked against the connection manager's current details.
        /// </summary>
        internal void Verify()
        {
            if (_state.IsOpen)
            {
                SetConnectionStatus(ServiceManager.Get<IConnectionManager>().ConnectionDetails);
            }
        }

        /// <summary>
        /// Makes at most one correction per call, checking the network before sign-in. For example,
        /// if the network is connected but the state is NetworkDown, and the user is signed in but
        /// the state is SignedOut, only OnNetworkUp runs now; the sign-in mismatch waits for a
        /// later Verify.
        /// </summary>
        private void SetConnectionStatus(ConnectionDetails details)
        {
            if ((details.NetworkStatus == NetworkStatus.AvailableConnected) && (_state.ConnectionState == Interop.PelvaVio.Client.SDK.ClientConnectionState.NetworkDown))
            {
                Logger.Warn("Forcing transition to Network-Up");
                TransitionState(_state.OnNetworkUp());
                return;
            }

            if ((details.NetworkStatus != NetworkStatus.AvailableConnected) && _state.ConnectionState != Interop.PelvaVio.Client.SDK.ClientConnectionState.NetworkDown)
            {
                Logger.Warn("Forcing transition to Network-Down");
                TransitionState(_state.OnNetworkDown());
                return;
            }

            if ((details.SignInStatus == SignInStatus.SignedIn)
                && _state.ConnectionState == Interop.PelvaVio.Client.SDK.ClientConnectionState.SignedOut)
            {
                Logger.Warn("Forcing transition to Signed-In");
                TransitionState(_state.OnSignIn());
                return;
            }

            if ((details.SignInStatus != SignInStatus.SignedIn)
                && _state.ConnectionState != Interop.PelvaVio.Client.SDK.ClientConnectionState.SignedOut)
            {
                Logger.Warn("Forcing transition to Signed-Out");
                TransitionState(_state.OnSignOut());
                return;
            }
        }

        public BaseState None()
        {
            Verify();
            return TransitionState(_state.OnNone());
        }

        public BaseState New(SDKItemDetails sdkItemDetails)
        {
            Verify();
            return TransitionState(_state.OnNew(sdkItemDetails));
        }

        public BaseState Item(SDKItemDetails sdkItemDetails)
        {
            Verify();
            return TransitionState(_state.OnItem(sdkItemDetails));
        }

        #region Close()

        /// <summary>
        /// Fire the Closed event
        /// </summary>
        /// <remarks>
        /// This will transition to the Closed state.
        /// </remarks>
        public void Close()
        {
            TransitionState(_state.OnClosed());
        }
        #endregion

        /// <summary>
        /// Check to ensure that all properties are properly provisioned.
        /// </summary>
        public void Provision()
        {
            // Reconciles the connection state first, then lets the current state run its own
            // provisioning check; no transition is made here.
            Verify();
            _state.OnProvision();
        }

        #endregion

        #region Private methods

        private BaseState TransitionState(BaseState state)
        {
            try
            {
                // This is true only for the outermost call. Calls reached again while the loop
                // below runs skip the context notification.
                bool wasInCall = _callDepth == 0;
                // A null target, or the current state itself, does nothing: no log entry and no
                // notification.
                if (state != null && !ReferenceEquals(state, _state))
                {
                    _callDepth++;
                    try
                    {
                        BaseState transitionTo = state;
                        // ReSharper disable RedundantAssignment
                        state = _state;
                        // ReSharper restore RedundantAssignment
                        while (!ReferenceEquals(state, transitionTo))
                        {
                            Logger.DebugFormat("Transition: {0} -> {1}", state == null ? "" : state.GetType().Name, transitionTo.GetType().Name);
                            _state = state = transitionTo;

                            // Each state entered may redirect onward, and returning null or itself
                            // ends the chain. Example: current state A, target B, B returns C, C
                            // returns null, so _state ends as C.
                            transitionTo = transitionTo.OnTransition(_context) ?? transitionTo;
                        }
                    }
                    finally
                    {
                        _callDepth--;
                    }

                    //If this is the top call to TransitionState and it has resulted in a state transition,
                    //then notify the context
                    if (wasInCall)
                        _context.SetContextState(_state);
                }
            }
            catch (Exception ex)
            {
               // Errors are reported rather than thrown, and the caller gets whatever state was
               // reached before the failure.
               ExceptionHandling.Instance.OnError(ex);
            }

            return _state;
        }
        #endregion
    }
}
