/*
 * Links an NpcId to a QuestId with a long NextRefreshTime. All three read back as 0 when unset.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFactionCreditNpcQuestInfo
    {
        [ProtoMember(1)]
        public long NextRefreshTime { get; set; }

        [ProtoMember(2)]
        public int NpcId { get; set; }

        [ProtoMember(3)]
        public int QuestId { get; set; }
    }
}
