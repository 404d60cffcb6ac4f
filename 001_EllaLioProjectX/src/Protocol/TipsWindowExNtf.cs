/*
 * Protobuf message with an int Id and a list of ProFormatStringParamInfo; the list starts empty,
 * never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TipsWindowExNtf
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public List<ProFormatStringParamInfo> FormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();
    }
}
