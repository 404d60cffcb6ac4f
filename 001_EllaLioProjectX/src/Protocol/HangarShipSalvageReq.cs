/*
 * Protobuf-net contract carrying a hangar index and the IsSalvageShip bool flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipSalvageReq
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }

        [ProtoMember(2)]
        public bool IsSalvageShip { get; set; }
    }
}
