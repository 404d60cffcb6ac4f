/*
 * Protobuf-net reply with an int result and a list of dynamic NPC talker state entries,
 * initialised empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StationDynamicNpcTalkerStateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProStationDynamicNpcTalkerStateInfo> StateList { get; set; } = new List<ProStationDynamicNpcTalkerStateInfo>();
    }
}
