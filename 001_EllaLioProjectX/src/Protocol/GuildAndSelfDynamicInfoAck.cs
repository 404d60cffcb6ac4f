using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAndSelfDynamicInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
