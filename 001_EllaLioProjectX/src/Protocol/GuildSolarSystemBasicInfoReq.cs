/*
 * Protobuf-net message sending an int dynamic data version, a NeedStaticData flag and an int solar
 * system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBasicInfoReq
    {
        [ProtoMember(1)]
        public int DynamicDataVersion { get; set; }

        [ProtoMember(2)]
        public bool NeedStaticData { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
