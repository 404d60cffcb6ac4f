/*
 * Protobuf-net contract holding a ship index, a result code and a ProStoreItemTransformInfo list
 * that starts empty and stays non-null unless a caller assigns null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformItemToForStationEnterAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProStoreItemTransformInfo> ItemTransformInfo { get; set; } = new List<ProStoreItemTransformInfo>();
    }
}
