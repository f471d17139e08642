/*
 * On entry it queues an ID-map read and hands control to RefreshTrackerState, which sends it. The
 * response handler stores the parsed configuration and queues a value request for each tracker
 * parameter. For each channel instance it also queues the mandatory and channel-specific
 * parameters, and it ends with an end marker.
 */
using syraRio.Utils.StateMachine;
using Sprache;
using System.Linq;

namespace syraRio.Protocol.ProtocolControllerState
{
    [StateID(ProtocolController.ConnectionState.ObtainIdMap)]
    class ObtainIdMap : RequestCapableState
    {

        public override void Enter(ProtocolController ctr)
        {
            ctr.RequestQueue.Enqueue(new Request(Emitter.IDMapRead(), Receive_IdMapValue));
            ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);
        }

        static void Receive_IdMapValue(ProtocolController ctr, string cmd)
        {
            TrackerConfigDescriptor d = Commands_3_3.IdmapValue.Parse(cmd);
            ctr.ConfigDescriptor = d;
            foreach (string t in d.Parameters)
                ctr.RequestParameterValue(t);
            foreach (ChannelConfigDescriptor c in d.Channels)
                for (var i = 1; i <= c.Count; i++)
                    foreach (string t in ProtocolController.MandatoryChannelParameters.Concat(c.Parameters))
                        ctr.RequestChannelParameterValue(c.ID + i, t);
            ctr.RequestQueue.Enqueue(new ProtocolController.ReqIdmapQueueEndMarker());
        }

    }
}
