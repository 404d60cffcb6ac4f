/*
 * Protobuf-net notice carrying one bool flag under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemTeleportStartNtf
    {
        [ProtoMember(1)]
        public bool ReturnMotherShip { get; set; }
    }
}
