/*
 * Maps an int Id to a Value. Value is an unsigned 64-bit number, so it cannot be negative.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCreditCurrencyInfo
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public ulong Value { get; set; }
    }
}
