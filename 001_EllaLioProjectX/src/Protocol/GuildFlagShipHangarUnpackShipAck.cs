/*
 * Protobuf reply for unpacking a hangar ship: hangar index, instance id and result code, plus the
 * source item's instance id and the unpacked item's instance id and store index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarUnpackShipAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public ulong ShipSrcItemInsId { get; set; }

        [ProtoMember(5)]
        public ulong ShipUnpackedItemInsId { get; set; }

        [ProtoMember(6)]
        public int UnpackedItemIndex { get; set; }
    }
}
