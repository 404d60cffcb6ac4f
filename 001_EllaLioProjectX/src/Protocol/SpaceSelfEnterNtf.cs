/*
 * Protobuf-net notice with an unsigned object id, a solar system time and a ship move snapshot
 * that may be null.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceSelfEnterNtf
    {
        [ProtoMember(1)]
        public uint ObjectId { get; set; }

        [ProtoMember(2)]
        public uint SolarSystemTime { get; set; }

        [ProtoMember(3)]
        public ProShipMoveStateSnapshot ShipSnapshot { get; set; }
    }
}
