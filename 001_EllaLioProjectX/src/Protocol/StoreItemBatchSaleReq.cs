/*
 * Protobuf-net request carrying id-value entries under tag 1, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StoreItemBatchSaleReq
    {
        [ProtoMember(1)]
        public List<ProIdValueInfo> StoreItemIndexCountList { get; set; } = new List<ProIdValueInfo>();
    }
}
