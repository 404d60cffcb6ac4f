/*
 * Protobuf-net message returning an int result, a list of ProGuildMemberInfo, and three uint
 * versions at tags 3 to 5. The three versions have the same names that GuildMemberListInfoReq
 * sends.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberListInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
        /// <summary>
        /// The list starts empty, so a reply without members deserializes to an empty list rather
        /// than null.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildMemberInfo> MemberList { get; set; } = new List<ProGuildMemberInfo>();
        [ProtoMember(3)]
        public uint BasicVersion { get; set; }
        [ProtoMember(4)]
        public uint DynamicVersion { get; set; }
        [ProtoMember(5)]
        public uint RuntimeVersion { get; set; }
    }
}
