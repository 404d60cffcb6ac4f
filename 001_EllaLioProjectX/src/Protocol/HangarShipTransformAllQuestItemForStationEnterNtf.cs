/*
 * Protobuf-net contract tying a ship, identified by ulong instance id rather than hangar index, to
 * a list of item transform entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformAllQuestItemForStationEnterNtf
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public List<ProStoreItemTransformInfo> ItemTransformInfo { get; set; } = new List<ProStoreItemTransformInfo>();
    }
}
