/*
 * Carries one guild join application: the applicant's user id, a long time value and a player
 * summary.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildJoinApplyViewInfo
    {
        /// <summary>
        /// Sent beside the nested summary, so the id can be read without PlayerInfo.
        /// </summary>
        [ProtoMember(1)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public ProPlayerSimplestInfo PlayerInfo { get; set; }
    }
}
