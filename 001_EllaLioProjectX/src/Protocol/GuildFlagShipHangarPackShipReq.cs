/*
 * Protobuf request naming a hangar ship by index and instance id, plus the ship item's store index
 * and item info.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarPackShipReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public int HangarShipItemIndex { get; set; }

        [ProtoMember(3)]
        public ProItemInfo HangarShipItemInfo { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }
    }
}
