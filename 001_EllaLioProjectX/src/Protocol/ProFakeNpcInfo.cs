/*
 * Describes a character entirely through int values: avatar, gender, level, profession, grand
 * faction and name ids. It has no strings, so names appear only as FirstNameId, LastNameId and
 * GuildNameId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFakeNpcInfo
    {
        [ProtoMember(1)]
        public int CharAvatarId { get; set; }

        [ProtoMember(2)]
        public int CharGender { get; set; }

        [ProtoMember(3)]
        public int CharLevel { get; set; }

        [ProtoMember(4)]
        public int CharProfession { get; set; }

        [ProtoMember(5)]
        public int FirstNameId { get; set; }

        [ProtoMember(6)]
        public int GrandFaction { get; set; }

        [ProtoMember(7)]
        public int GuildNameId { get; set; }

        [ProtoMember(8)]
        public int LastNameId { get; set; }
    }
}
