/*
 * Protobuf-net contract with a DailogId, an IsClear flag, a notice type and a list of string extra
 * parameters that is initialized empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceSceneTextNoticeNtf
    {
        [ProtoMember(1)]
        public int DailogId { get; set; }

        [ProtoMember(2)]
        public bool IsClear { get; set; }

        [ProtoMember(3)]
        public int NoticeType { get; set; }

        [ProtoMember(4)]
        public List<string> ExtraParam { get; set; } = new List<string>();
    }
}
