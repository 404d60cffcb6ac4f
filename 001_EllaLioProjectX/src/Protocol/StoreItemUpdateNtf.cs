/*
 * Protobuf-net notice carrying a list of store item updates, initialised empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemUpdateNtf
    {
        [ProtoMember(1)]
        public List<ProStoreItemUpdateInfo> UpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
