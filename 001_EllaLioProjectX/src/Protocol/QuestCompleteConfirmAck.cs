/*
 * Reply to a completion confirm with Result, both the instance and quest ids, a reward list and a
 * notice flag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCompleteConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(3)]
        public int QuestId { get; set; }

        /// <summary>
        /// RewardList starts empty, so an ack without rewards reads back as an empty list, not
        /// null.
        /// </summary>
        [ProtoMember(4)]
        public List<ProQuestRewardInfo> RewardList { get; set; } = new List<ProQuestRewardInfo>();

        [ProtoMember(5)]
        public bool DisableReturnStationNotice { get; set; }
    }
}
