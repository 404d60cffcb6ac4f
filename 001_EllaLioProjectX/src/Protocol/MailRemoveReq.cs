/*
 * Protobuf-net message carrying an int StoredIndexList under tag 1, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailRemoveReq
    {
        [ProtoMember(1)]
        public List<int> StoredIndexList { get; set; } = new List<int>();
    }
}
