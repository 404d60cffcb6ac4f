using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TipsWindowExNtf
    {
        [ProtoMember(1)]
        public int Id { get; set; }
    }
}
