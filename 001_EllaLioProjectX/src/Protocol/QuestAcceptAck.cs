/*
 * Reply to a quest accept: an int Result plus the quest's processing info and its
 * ProQuestEnvirmentInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestAcceptAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProQuestProcessingInfo QuestInfo { get; set; }

        [ProtoMember(3)]
        public ProQuestEnvirmentInfo EnvInfo { get; set; }
    }
}
