/*
 * Protobuf request naming a hangar ship by index and instance id, with the packed ship's item info
 * and its source store index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarUnpackShipReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public ProItemInfo ShipPackedItemInfo { get; set; }

        [ProtoMember(4)]
        public int ShipSrcItemStoreIndex { get; set; }
    }
}
