/*
 * Protobuf request carrying the CodeName and Name strings, integer JoinPllicy and LanguageType
 * values, and a guild logo info object, under tags 1 to 5 in that field order.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCreateReq
    {
        [ProtoMember(1)]
        public string CodeName { get; set; }

        [ProtoMember(2)]
        public int JoinPllicy { get; set; }

        [ProtoMember(3)]
        public int LanguageType { get; set; }

        [ProtoMember(4)]
        public ProGuildLogoInfo LogoInfo { get; set; }

        [ProtoMember(5)]
        public string Name { get; set; }
    }
}
