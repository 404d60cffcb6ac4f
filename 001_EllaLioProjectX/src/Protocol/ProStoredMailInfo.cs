/*
 * Protobuf contract wrapping a ProMailInfo with an Index, a Deleted flag and a Version, the same
 * three fields ProStoreItemInfo keeps beside its item.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStoredMailInfo
    {
        [ProtoMember(1)]
        public bool Deleted { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public ProMailInfo MailInfo { get; set; }

        [ProtoMember(4)]
        public uint Version { get; set; }
    }
}
