/*
 * Records one guild currency log entry: a Type, a Time, the GameUserId and OperatorName, a signed
 * ChangeCount, an unsigned CurrBalance and an int Param.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildCurrencyLogInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }

        // DateTime.Ticks
        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public string GameUserId { get; set; }

        [ProtoMember(4)]
        public string OperatorName { get; set; }

        /// <summary>
        /// This is signed, so a decrease such as -200 fits, while CurrBalance, a ulong, stays
        /// non-negative.
        /// </summary>
        [ProtoMember(5)]
        public long ChangeCount { get; set; }

        [ProtoMember(6)]
        public ulong CurrBalance { get; set; }

        [ProtoMember(7)]
        public int Param { get; set; }
    }
}
