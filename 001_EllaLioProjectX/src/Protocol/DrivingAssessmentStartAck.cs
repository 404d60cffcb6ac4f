/*
 * Assessment start reply with the same Level and SkillId fields as the request, an int Result, the
 * quest info and the quest environment, each of the last two null if omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DrivingAssessmentStartAck
    {
        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public ProQuestProcessingInfo QuestInfo { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int SkillId { get; set; }

        [ProtoMember(5)]
        public ProQuestEnvirmentInfo QuestEnvInfo { get; set; }
    }
}
