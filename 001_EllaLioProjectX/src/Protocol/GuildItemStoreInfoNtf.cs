using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Blocks of the guild store, each replacing the block that starts at its index.
    /// </summary>
    [ProtoContract]
    public class GuildItemStoreInfoNtf
    {
        [ProtoMember(1)]
        public List<ProGuildStoreItemListInfo> ItemList { get; set; } = new List<ProGuildStoreItemListInfo>();
    }
}
