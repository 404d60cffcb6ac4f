/*
 * Protobuf-net message with two bool flags, EnemyList and FriendlyList, and an int Version at tags
 * 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerDiplomacyDetailInfoReq
    {
        [ProtoMember(1)]
        public bool EnemyList { get; set; }

        [ProtoMember(2)]
        public bool FriendlyList { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
