/*
 * Protobuf-net reply with an int result and a list of id-value entries pairing item indexes with
 * counts.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemBatchSaleAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProIdValueInfo> StoreItemIndexCountList { get; set; } = new List<ProIdValueInfo>();
    }
}
