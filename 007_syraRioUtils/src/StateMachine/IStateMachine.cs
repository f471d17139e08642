/*
 * Machine contract: states registered by ID, the current state, and switching to another state by
 * ID.
 */
using System.Collections.Generic;

namespace syraRio.Utils.StateMachine
{
    public interface IStateMachine<M> where M : IStateMachine<M>
    {
        Dictionary<object, IState<M>> States { get; }
        IState<M> CurrentState { get; }

        void RegisterState(IState<M> state);
        void SwitchToState(object newStateID);
    }
}
