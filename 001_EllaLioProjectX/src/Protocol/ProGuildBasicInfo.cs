using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBasicInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public string CodeName { get; set; }

        [ProtoMember(4)]
        public uint GuildId { get; set; }
    }
}
