/*
 * Notice carrying a single ProQuestEnvirmentInfo; a null one is not written.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestEnvOpenNtf
    {
        [ProtoMember(1)]
        public ProQuestEnvirmentInfo EnvInfo { get; set; }
    }
}
