/*
 * Protobuf notification carrying an alliance's unsigned id, its name string and its logo info,
 * under tags 1 to 3 respectively.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAllianceInfoChangeNtf
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public ProAllianceLogoInfo AllianceLogo { get; set; }
    }
}
