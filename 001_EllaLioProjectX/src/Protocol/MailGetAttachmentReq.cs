/*
 * Protobuf-net message carrying one int, StoredIndex, under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailGetAttachmentReq
    {
        [ProtoMember(1)]
        public int StoredIndex { get; set; }
    }
}
