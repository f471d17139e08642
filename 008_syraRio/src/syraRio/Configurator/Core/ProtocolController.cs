/*
 * Runs the configurator's protocol session as a state machine. Outgoing requests, incoming
 * commands and watchdog timeouts are each passed, under one shared lock, to the current state
 * object. That state decides what to do: it may switch states, arm the one-shot watchdog or raise
 * events. All states are registered in the constructor before the machine enters Closed. Every
 * switch cancels a pending watchdog first, so a tick that arrives after a switch finds the flag
 * cleared and does nothing.
 */
using System;
using System.Collections.Generic;
using syraRio.Protocol;
using System.Threading;
using syraRio.Utils.StateMachine;
using syraRio.Configurator.Core.ProtocolControllerState;

namespace syraRio.Configurator.Core
{
    public class RequestEventArgs : EventArgs
    {
        public IRequest Request { get; protected set; }

        public RequestEventArgs(IRequest request)
        {
            Request = request;
        }
    }

    public class ProtocolController : AbstractStateMachine<ProtocolController>, IDisposable
    {
        public enum ConnectionState
        { Closed, AwaitVersion, AwaitID, ObtainIdMap, RefreshTrackerState, AwaitResponse, Idle, CommunicationError, IrrecoverableError, Unknown };

        internal Queue<IRequest> RequestQueue { get; set; }
        private System.Threading.Timer m_watchdog;
        /// <summary>
        /// True from ArmWatchdog until the tick handles it or CancelWatchdog clears it. The tick
        /// checks this flag because a timer callback that is already queued can still run after
        /// Change has stopped the timer.
        /// </summary>
        private bool m_watchdogActive;
        private object m_syncRoot = new object();

        private IState<ProtocolController> m_currentState;

        public ProtocolController()
        {
            RequestQueue = new Queue<IRequest>();
            // This constructor gives the timer no due time, so nothing fires until ArmWatchdog
            // sets one.
            m_watchdog = new System.Threading.Timer(watchdog_Tick);

            RegisterState(new Closed());
            RegisterState(new AwaitVersion());
            RegisterState(new AwaitID());
            RegisterState(new ObtainIdMap());
            RegisterState(new RefreshTrackerState());
            RegisterState(new AwaitResponse());
            RegisterState(new Idle());
            RegisterState(new CommunicationError());
            RegisterState(new IrrecoverableError());
            // Runs only after every state is registered, so the initial state exists and
            // StateChanged reports Closed.
            SwitchToState(ConnectionState.Closed);
        }

        public override IState<ProtocolController> CurrentState
        {
            get { return m_currentState; }
            protected set
            {
                m_currentState = value;
                // A state whose ID is null is reported to subscribers as Unknown.
                RaiseStateChanged((ConnectionState)(value.ID ?? ConnectionState.Unknown));
            }
        }

        public override void SwitchToState(object newStateID)
        {
            lock (m_syncRoot)
            {
                // Cancelling before the switch keeps a timeout armed by the old state from being
                // delivered to the new one.
                CancelWatchdog();
                base.SwitchToState(newStateID);
            }
        }

        public void ReceiveCommand(ICommand cmd)
        {
            // The cast means every registered state must derive from BaseState, or this throws
            // InvalidCastException.
            lock (m_syncRoot)
                ((BaseState)CurrentState).Receive(this, cmd);
        }

        public void SendRequest(IRequest req)
        {
            lock (m_syncRoot)
                ((BaseState)CurrentState).Send(this, req);
        }

        void watchdog_Tick(object state)
        {
            lock (m_syncRoot)
            {
                if (!m_watchdogActive)
                    return;
                // The flag is cleared before Timeout runs, so the state can arm the watchdog again
                // from inside Timeout without hitting the rearm exception.
                m_watchdogActive = false;
                ((BaseState)CurrentState).Timeout(this);
            }
        }

        internal void ArmWatchdog(int timeout)
        {
            // A second arm while one is pending throws. The state must first let the timer fire or
            // cancel it.
            if (m_watchdogActive)
                throw new InvalidOperationException("Rearming watchdog is not allowed. Current state: " + CurrentState.ID); // we don't want to risk confusion this may cause!

            m_watchdogActive = true;

            // Sets a one-shot timeout: for example, 500 fires once after 500 ms, because the
            // period is Infinite.
            m_watchdog.Change(timeout, Timeout.Infinite);
        }

        internal void CancelWatchdog()
        {
            if (!m_watchdogActive)
                return;

            m_watchdogActive = false;
            m_watchdog.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public event EventHandler<RequestEventArgs> RequestPosted;
        protected internal virtual void RaiseRequestPosted(IRequest req)
        {
            var handler = RequestPosted;
            if (handler != null) handler(this, new RequestEventArgs(req));
        }

        public event EventHandler<CommandEventArgs> CommandAccepted;
        protected internal virtual void RaiseCommandAccepted(ICommand cmd)
        {
            var handler = CommandAccepted;
            if (handler != null) handler(this, new CommandEventArgs(cmd));
        }


        public event EventHandler ConfigurationActualised;
        protected internal virtual void RaiseConfigurationActualised()
        {
            var handler = ConfigurationActualised;
            if (handler != null) handler(this, null);
        }


        public event EventHandler<StateChangedEventArgs> StateChanged;
        protected internal virtual void RaiseStateChanged(ConnectionState newState)
        {
            var handler = StateChanged;
            if (handler != null) handler(this, new StateChangedEventArgs(newState));
        }

        public event EventHandler<ErrorEventArgs> ErrorOccurred;
        protected internal virtual void RaiseErrorOccurred(Exception e)
        {
            var handler = ErrorOccurred;
            if (handler != null) handler(this, new ErrorEventArgs(e, null));
        }

        /// <summary>
        /// Releases only the watchdog timer; the queue and the event subscriptions are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            m_watchdog.Dispose();
        }
    }
}
