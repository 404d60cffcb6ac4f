/*
 * Protobuf-net message pairing an int Result at tag 1 with an int StoredIndexList at tag 2; the
 * list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<int> StoredIndexList { get; set; } = new List<int>();
    }
}
