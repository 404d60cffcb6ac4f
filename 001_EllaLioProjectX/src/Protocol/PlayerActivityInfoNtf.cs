using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerActivityInfoNtf
    {
        [ProtoMember(1)]
        public int ActivityPoint { get; set; }
    }
}
