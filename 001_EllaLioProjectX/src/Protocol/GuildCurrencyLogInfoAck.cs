using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCurrencyLogInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildCurrencyLogInfo> CurrencyLogInfoList { get; set; } = new List<ProGuildCurrencyLogInfo>();
    }
}
