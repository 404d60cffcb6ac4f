using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// LanguageType is the alliance's region, as AllianceSetRegionAndAnnouncementReq sets it.
    /// </summary>
    [ProtoContract]
    public class AllianceCreateReq
    {
        [ProtoMember(1)]
        public string AllianceName { get; set; }

        [ProtoMember(2)]
        public int LanguageType { get; set; }

        [ProtoMember(3)]
        public ProAllianceLogoInfo LogoInfo { get; set; }
    }
}
