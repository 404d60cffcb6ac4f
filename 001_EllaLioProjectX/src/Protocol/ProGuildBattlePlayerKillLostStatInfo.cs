/*
 * Holds one player's battle figures: a Group, a KillingCount, KillingLostBindMoney and
 * SelfLostBindMoney as doubles, and the player's ProPlayerSimplestInfo, which is null when
 * omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattlePlayerKillLostStatInfo
    {
        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public int KillingCount { get; set; }

        [ProtoMember(3)]
        public double KillingLostBindMoney { get; set; }

        [ProtoMember(4)]
        public ProPlayerSimplestInfo PlayerInfo { get; set; }

        [ProtoMember(5)]
        public double SelfLostBindMoney { get; set; }
    }
}
