using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemBatchSaleAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
