/*
 * Protobuf-net message with a ProGuildSimplestInfo list at tag 1 and an int result at tag 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSimpleInfoGetAck
    {
        [ProtoMember(1)]
        public List<ProGuildSimplestInfo> GuildSimpleInfoList { get; set; } = new List<ProGuildSimplestInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
