/*
 * Protobuf-net message of five fields: a uint NpcObjId, an int TeleportConfirmInfoType, and three
 * wormhole values (a rarity bool, an int player count and an int star group id), tags 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcInteractionTeleportConfirmInfoNtf
    {
        [ProtoMember(1)]
        public uint NpcObjId { get; set; }

        [ProtoMember(2)]
        public int TeleportConfirmInfoType { get; set; }

        [ProtoMember(3)]
        public bool WormholeIsRare { get; set; }

        [ProtoMember(4)]
        public int WormholePlayerCount { get; set; }

        [ProtoMember(5)]
        public int WormholeStarGroupId { get; set; }
    }
}
