using System;
using System.Collections.Generic;

namespace syraRio.Utils.StateMachine
{
    /// <summary>
    /// Requests made from inside Enter or Leave are queued, not nested; the loop in SwitchToState
    /// runs them after the current target's Enter returns.
    /// </summary>
    public abstract class AbstractStateMachine<M> : IStateMachine<M> where M : class, IStateMachine<M>
    {
        object m_requsetedStateID;
        bool m_stateIsChanging;
        bool m_newStateIdRequested;

        public virtual IState<M> CurrentState { get; protected set; }

        public virtual Dictionary<object, IState<M>> States { get; protected set; }

        public AbstractStateMachine()
        {
            States = new Dictionary<object, IState<M>>();
            // A placeholder state, so the first switch has something to call Leave on.
            CurrentState = new BaseState<M>();
        }

        public virtual void RegisterState(IState<M> state)
        {
            var key = state.ID;
            // A duplicate ID throws ArgumentException and a null ID throws ArgumentNullException.
            States.Add(key, state);
        }

        public virtual void SwitchToState(object newStateID)
        {
            if (m_stateIsChanging)
            {
                // Only one pending request is kept per transition; a second one throws rather than
                // replacing the first.
                if (m_newStateIdRequested)
                {
                    throw new InvalidOperationException(
                        string.Format("Overriding requested state change is not allowed. Current: {0}, pending: {1}, requested: {2}",
                        CurrentState.ID, m_requsetedStateID, newStateID)
                    );
                }

                m_requsetedStateID = newStateID;
                m_newStateIdRequested = true;
                return;
            }

            m_stateIsChanging = true;
            m_requsetedStateID = newStateID;

            try
            {
                do
                {
                    // The target is read and the flag cleared before Leave, so a request made
                    // inside Leave or Enter runs the loop again once this target is entered.
                    var targetStateID = m_requsetedStateID;
                    m_newStateIdRequested = false;

                    CurrentState.Leave(this as M);

                    // An unregistered ID throws KeyNotFoundException.
                    CurrentState = States[targetStateID];

                    CurrentState.Enter(this as M);
                } while (m_newStateIdRequested);
            }
            finally
            {
                // Also after a throw, so later switches run instead of only being queued.
                m_stateIsChanging = false;
            }
        }
    }
}
