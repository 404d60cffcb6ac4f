/*
 * Records, for one recharge item id, whether it was bought before.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRechargeItem
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public bool IsBoughtBefore { get; set; }
    }
}
