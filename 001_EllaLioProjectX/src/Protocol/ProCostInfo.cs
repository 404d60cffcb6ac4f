using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCostInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }
    }
}
