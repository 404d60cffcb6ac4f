/*
 * Protobuf-net message that repeats PlayerDiplomacyUpdateReq's four fields at the same tags 1 to
 * 4, then adds an int Result at tag 5 and an int Version at tag 6.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerDiplomacyUpdateAck
    {
        [ProtoMember(1)]
        public uint AllienceId { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }

        [ProtoMember(3)]
        public int OptType { get; set; }

        [ProtoMember(4)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(5)]
        public int Result { get; set; }

        [ProtoMember(6)]
        public int Version { get; set; }
    }
}
