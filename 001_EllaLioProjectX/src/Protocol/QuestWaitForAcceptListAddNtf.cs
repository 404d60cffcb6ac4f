/*
 * Notice adding one QuestId, with its ProQuestEnvirmentInfo, to the waiting-for-accept list.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestWaitForAcceptListAddNtf
    {
        [ProtoMember(1)]
        public int QuestId { get; set; }

        [ProtoMember(2)]
        public ProQuestEnvirmentInfo EnvInfo { get; set; }
    }
}
