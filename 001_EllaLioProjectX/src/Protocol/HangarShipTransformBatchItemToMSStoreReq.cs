/*
 * Protobuf-net contract with a hangar ship index and a list of int store item indexes that is
 * empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformBatchItemToMSStoreReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public List<int> StoreItemIndex { get; set; } = new List<int>();
    }
}
