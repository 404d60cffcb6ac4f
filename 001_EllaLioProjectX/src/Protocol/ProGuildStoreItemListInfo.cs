using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// One block of the guild store: the store index it starts at, its version, and its items.
    /// </summary>
    [ProtoContract]
    public class ProGuildStoreItemListInfo
    {
        [ProtoMember(1)]
        public int StartIndex { get; set; }

        [ProtoMember(2)]
        public uint Version { get; set; }

        [ProtoMember(3)]
        public List<ProGuildStoreItemInfo> ItemList { get; set; } = new List<ProGuildStoreItemInfo>();
    }
}
