/*
 * Protobuf contract for one indexed store slot: a nested ProItemInfo plus Deleted, Flag and
 * Version values, each under its own fixed tag number.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStoreItemInfo
    {
        [ProtoMember(1)]
        public bool Deleted { get; set; }

        [ProtoMember(2)]
        public uint Flag { get; set; }

        [ProtoMember(3)]
        public int Index { get; set; }

        [ProtoMember(4)]
        public ProItemInfo ItemInfo { get; set; }

        [ProtoMember(5)]
        public uint Version { get; set; }
    }
}
