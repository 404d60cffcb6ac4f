using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
