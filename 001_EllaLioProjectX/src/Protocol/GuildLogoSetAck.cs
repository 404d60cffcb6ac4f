using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildLogoSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
