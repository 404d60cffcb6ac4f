using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildItemStoreInfoNtf
    {
        [ProtoMember(1)]
        public List<ProItemInfo> ItemList { get; set; } = new List<ProItemInfo>();
    }
}
