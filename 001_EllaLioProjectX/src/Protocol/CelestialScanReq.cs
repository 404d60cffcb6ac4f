/*
 * Holds two scan flags and the player ship's location as a ProVectorDouble.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CelestialScanReq
    {
        [ProtoMember(1)]
        public bool IsInfected { get; set; }

        [ProtoMember(2)]
        public bool IsSolarSystemScan { get; set; }

        [ProtoMember(3)]
        public ProVectorDouble PlayerShipLocation { get; set; }
    }
}
