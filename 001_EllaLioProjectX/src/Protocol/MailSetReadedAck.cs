/*
 * Protobuf-net message carrying an int Result at tag 1 and an int StoredIndex at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailSetReadedAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int StoredIndex { get; set; }
    }
}
