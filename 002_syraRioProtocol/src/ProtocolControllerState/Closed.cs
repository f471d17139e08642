/*
 * Closed connection state; it overrides nothing, so BaseState supplies all behavior.
 */
using syraRio.Utils.StateMachine;

namespace syraRio.Protocol.ProtocolControllerState
{
    [StateID(ProtocolController.ConnectionState.Closed)]
    class Closed : BaseState
    {

    }
}
