/*
 * Routing state: on entry it moves to AwaitResponse if the request queue is non-empty, otherwise
 * back to Idle.
 */
using syraRio.Utils.StateMachine;

namespace syraRio.Protocol.ProtocolControllerState
{
    [StateID(ProtocolController.ConnectionState.RefreshTrackerState)]
    class RefreshTrackerState : BaseState
    {

        public override void Enter(ProtocolController ctr)
        {
            if (ctr.RequestQueue.Count > 0) ctr.SwitchToState(ProtocolController.ConnectionState.AwaitResponse);
            else ctr.SwitchToState(ProtocolController.ConnectionState.Idle);
        }

    }
}
