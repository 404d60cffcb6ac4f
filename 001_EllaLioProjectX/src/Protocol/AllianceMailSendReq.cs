/*
 * Protobuf message with two strings; Content is field 1 and Title field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMailSendReq
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public string Title { get; set; }
    }
}
