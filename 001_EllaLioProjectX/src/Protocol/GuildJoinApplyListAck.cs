using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinApplyListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
