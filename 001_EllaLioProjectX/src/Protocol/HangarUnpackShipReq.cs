/*
 * Protobuf-net contract naming a hangar index and the packed ship item's ulong instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarUnpackShipReq
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }

        [ProtoMember(2)]
        public ulong ShipPackedItemInsId { get; set; }
    }
}
