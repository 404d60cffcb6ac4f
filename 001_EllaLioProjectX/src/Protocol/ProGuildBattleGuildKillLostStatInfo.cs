/*
 * Holds one guild's battle figures: a Group int, KillingLostBindMoney and SelfLostBindMoney as
 * doubles, and the guild's ProGuildSimplestInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattleGuildKillLostStatInfo
    {
        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public double KillingLostBindMoney { get; set; }

        [ProtoMember(3)]
        public double SelfLostBindMoney { get; set; }

        [ProtoMember(4)]
        public ProGuildSimplestInfo GuildInfo { get; set; }
    }
}
