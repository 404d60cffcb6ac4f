/*
 * Same layout as NpcDialogQuestCommitItemReq: an int QuestInstanceId at tag 1 and an int
 * QuestCondIndex at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcDialogQuestCondDialogCompleteReq
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(2)]
        public int QuestCondIndex { get; set; }
    }
}
