/*
 * Protobuf reply with a result code, an unsigned version and a list of join apply view infos,
 * initialized empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinApplyListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
        [ProtoMember(2)]
        public uint Version { get; set; }
        [ProtoMember(3)]
        public List<ProGuildJoinApplyViewInfo> ApplyList { get; set; } = new List<ProGuildJoinApplyViewInfo>();
    }
}
