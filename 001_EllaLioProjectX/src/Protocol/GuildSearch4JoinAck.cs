using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSearch4JoinAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
