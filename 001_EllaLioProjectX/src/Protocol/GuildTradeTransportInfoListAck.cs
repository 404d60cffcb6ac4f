/*
 * Protobuf-net message returning a ulong list of transport instance ids at tag 1, an int result
 * and a ProGuildTradeTransportInfo list at tag 3. Both lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradeTransportInfoListAck
    {
        [ProtoMember(1)]
        public List<ulong> NeedRemoveTransportInstanceIdList { get; set; } = new List<ulong>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProGuildTradeTransportInfo> GuildTradeTransportInfos { get; set; } = new List<ProGuildTradeTransportInfo>();
    }
}
