/*
 * Describes one hangar entry: a Deleted flag, Index and StoreIndex ints, a long UnpackTime, a
 * Version, and a nested ProShipInstanceData that is null when omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDSShipHangarInfo
    {
        [ProtoMember(1)]
        public bool Deleted { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public int StoreIndex { get; set; }

        [ProtoMember(4)]
        public long UnpackTime { get; set; }

        [ProtoMember(5)]
        public int Version { get; set; }

        [ProtoMember(6)]
        public ProShipInstanceData ShipInfo { get; set; }
    }
}
