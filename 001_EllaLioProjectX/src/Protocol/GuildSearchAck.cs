/*
 * Protobuf-net message holding only a ProGuildSimplestInfo list at tag 1, with no result field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSearchAck
    {
        [ProtoMember(1)]
        public List<ProGuildSimplestInfo> GuildList { get; set; } = new List<ProGuildSimplestInfo>();
    }
}
