/*
 * Protobuf request carrying AllienceId, GuildId and PlayerGameUserId as ids plus an integer
 * OptType, under tags 1 to 4.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDiplomacyUpdateReq
    {
        [ProtoMember(1)]
        public uint AllienceId { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }

        [ProtoMember(3)]
        public int OptType { get; set; }

        [ProtoMember(4)]
        public string PlayerGameUserId { get; set; }
    }
}
