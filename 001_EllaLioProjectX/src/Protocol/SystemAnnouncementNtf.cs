/*
 * Protobuf-net notice with an int id, a content string that is null if unset, and a list of format
 * string parameters.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SystemAnnouncementNtf
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public List<ProFormatStringParamInfo> FormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();
    }
}
