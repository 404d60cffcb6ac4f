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
    

        /// <summary>
        /// The page the log entries start at, and how many pages the filtered log has.
        /// </summary>
        [ProtoMember(3)]
        public int StartIndex { get; set; }

        [ProtoMember(4)]
        public int TotalPages { get; set; }
    }
}
