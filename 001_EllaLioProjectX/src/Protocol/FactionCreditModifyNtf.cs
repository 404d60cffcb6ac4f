/*
 * A credit change for one faction id, sent as a float amount.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FactionCreditModifyNtf
    {
        [ProtoMember(1)]
        public float AddCreditValue { get; set; }

        [ProtoMember(2)]
        public int FactionId { get; set; }
    }
}
