/*
 * Protobuf-net contract with a hangar index, a result code, the packed and unpacked items' ulong
 * instance ids, and the unpacked item's int index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarUnpackShipAck
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public ulong ShipPackedItemInsId { get; set; }

        [ProtoMember(4)]
        public ulong ShipUnpackedItemInsId { get; set; }

        [ProtoMember(5)]
        public int UnpackedItemIndex { get; set; }
    }
}
