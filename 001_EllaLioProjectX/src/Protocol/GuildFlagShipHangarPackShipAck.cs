/*
 * Protobuf reply naming a hangar ship by index and instance id, with a result code, the ship
 * item's store index and instance id, and a list of equipment transform infos that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarPackShipAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int ShipItemIndex { get; set; }

        [ProtoMember(5)]
        public ulong ShipItemInsId { get; set; }

        [ProtoMember(6)]
        public List<ProStoreItemTransformInfo> ShipEquips { get; set; } = new List<ProStoreItemTransformInfo>();
    }
}
