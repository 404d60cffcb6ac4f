/*
 * Protobuf-net message returning an int result, an int version and a ProGuildTradePortExtraInfo
 * list. The list is empty rather than null when none arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePortExtraInfoListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }

        [ProtoMember(3)]
        public List<ProGuildTradePortExtraInfo> GuildTradePortExtraInfoList { get; set; } = new List<ProGuildTradePortExtraInfo>();
    }
}
