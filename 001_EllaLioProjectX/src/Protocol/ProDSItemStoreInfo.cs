/*
 * Holds a list of ProStoreItemInfo with an int StartIndex and a Version. The list is created
 * empty, so a new or deserialized instance has a non-null list even when it holds no items.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDSItemStoreInfo
    {
        [ProtoMember(1)]
        public List<ProStoreItemInfo> ItemList { get; set; } = new List<ProStoreItemInfo>();

        [ProtoMember(2)]
        public int StartIndex { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
