/*
 * Carries member, online member and occupied solar system counts plus a uint version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildSimpleRuntimeInfo
    {
        [ProtoMember(1)]
        public int MemberCount { get; set; }

        /// <summary>
        /// An independent int; nothing here keeps it at or below MemberCount.
        /// </summary>
        [ProtoMember(2)]
        public int OnlineMemberCount { get; set; }

        [ProtoMember(3)]
        public int OccupySolarSystemCount { get; set; }

        [ProtoMember(4)]
        public uint Version { get; set; }
    }
}
