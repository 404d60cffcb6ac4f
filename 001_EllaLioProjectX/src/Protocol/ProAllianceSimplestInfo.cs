/*
 * Protobuf-net message of six fields: a uint AllianceId, the leader guild's string code, uint id
 * and string name, a nested ProAllianceLogoInfo, and a string Name.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceSimplestInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string LeaderGuildCode { get; set; }

        [ProtoMember(3)]
        public uint LeaderGuildId { get; set; }

        [ProtoMember(4)]
        public string LeaderGuildName { get; set; }

        [ProtoMember(5)]
        public ProAllianceLogoInfo LogoInfo { get; set; }

        [ProtoMember(6)]
        public string Name { get; set; }
    }
}
