/*
 * Protobuf-net message with an empty-initialized ProGuildMomentsInfo list at tag 1 and an int
 * result at tag 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMomentsOldListAck
    {
        [ProtoMember(1)]
        public List<ProGuildMomentsInfo> GuildMomentsInfoList { get; set; } = new List<ProGuildMomentsInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
