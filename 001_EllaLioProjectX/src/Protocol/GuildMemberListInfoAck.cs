using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberListInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
