/*
 * Notice carrying only the QuestInstanceId it refers to.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCompleteWaitNtf
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }
    }
}
