/*
 * While idle, each received line is parsed as an unsolicited command and handed to the controller,
 * and a newly queued request moves control to RefreshTrackerState.
 */
using syraRio.Utils.StateMachine;
using Sprache;
using System;

namespace syraRio.Protocol.ProtocolControllerState
{
    [StateID(ProtocolController.ConnectionState.Idle)]
    class Idle : RequestCapableState
    {

        public override void Receive(ProtocolController ctr, string cmd)
        {
            Action<object> a = RequestCapableState.Unsolicited.Parse(cmd);
            if (a != null) ctr.RaiseCommandPosted(a);
        }

        protected override void OnRequestQueued(ProtocolController ctr)
        {
            ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);
        }

    }
}
