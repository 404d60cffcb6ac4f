/*
 * Holds three guild balances, TradeMoney, InformationPoint and TacticalPoint, as unsigned 64-bit
 * values that cannot go negative.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildCurrencyInfo
    {
        [ProtoMember(1)]
        public ulong TradeMoney { get; set; }

        [ProtoMember(2)]
        public ulong InformationPoint { get; set; }

        [ProtoMember(3)]
        public ulong TacticalPoint { get; set; }
    }
}
