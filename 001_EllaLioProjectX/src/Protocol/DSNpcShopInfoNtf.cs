/*
 * NPC shop sale count limit records as id/value pairs, plus a Version number for this state.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSNpcShopInfoNtf
    {
        [ProtoMember(1)]
        public List<ProIdValueInfo> SaleCountLimitRecordList { get; set; } = new List<ProIdValueInfo>();

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
