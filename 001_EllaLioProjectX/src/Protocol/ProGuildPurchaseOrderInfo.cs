using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildPurchaseOrderInfo
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
