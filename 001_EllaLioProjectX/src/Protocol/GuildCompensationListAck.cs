using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
