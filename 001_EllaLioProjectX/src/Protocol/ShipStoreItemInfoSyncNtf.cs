/*
 * Protobuf-net notice carrying a list of ship store item updates, initialised empty so never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipStoreItemInfoSyncNtf
    {
        [ProtoMember(1)]
        public List<ProShipStoreItemUpdateInfo> ShipItemUpdateList { get; set; } = new List<ProShipStoreItemUpdateInfo>();
    }
}
