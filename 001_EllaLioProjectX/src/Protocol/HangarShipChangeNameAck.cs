/*
 * Protobuf-net contract holding a hangar ship index and a new ship name string alongside an int
 * result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipChangeNameAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public string NewShipName { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
