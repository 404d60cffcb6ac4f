/*
 * Protobuf-net message returning an int result, a ProGuildSimplestInfo list and a uint
 * SelfApplyList. Both lists are empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSearch4JoinAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildSimplestInfo> GuildList { get; set; } = new List<ProGuildSimplestInfo>();

        [ProtoMember(3)]
        public List<uint> SelfApplyList { get; set; } = new List<uint>();
    }
}
