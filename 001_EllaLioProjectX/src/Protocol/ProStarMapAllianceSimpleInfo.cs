/*
 * An alliance as shown on the star map: id, name and a logo message that is null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStarMapAllianceSimpleInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public ProAllianceLogoInfo LogoInfo { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }
    }
}
