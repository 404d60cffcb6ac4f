/*
 * Protobuf-net contract pairing a hangar ship index with a new ship name string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipChangeNameReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public string NewShipName { get; set; }
    }
}
