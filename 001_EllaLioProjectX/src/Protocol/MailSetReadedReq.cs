/*
 * Protobuf-net message carrying a single int StoredIndex under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailSetReadedReq
    {
        [ProtoMember(1)]
        public int StoredIndex { get; set; }
    }
}
