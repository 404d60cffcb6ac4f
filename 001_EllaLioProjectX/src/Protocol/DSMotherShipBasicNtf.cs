/*
 * Mother ship base station and solar system ids, a Version, and a redeploy info message that stays
 * null when tag 2 is absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSMotherShipBasicNtf
    {
        [ProtoMember(1)]
        public int BasedSpaceStationId { get; set; }

        [ProtoMember(2)]
        public ProMSRedeployInfo MSRedeployInfo { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }

        [ProtoMember(4)]
        public int Version { get; set; }
    }
}
