using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderModifyAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
