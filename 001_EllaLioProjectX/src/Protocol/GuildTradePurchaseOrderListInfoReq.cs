/*
 * Protobuf-net message sending an int config id, an int item type, and an IdVersionList of
 * ProUInt64IdValueInfo entries that is empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderListInfoReq
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int ItemType { get; set; }

        [ProtoMember(3)]
        public List<ProUInt64IdValueInfo> IdVersionList { get; set; } = new List<ProUInt64IdValueInfo>();
    }
}
