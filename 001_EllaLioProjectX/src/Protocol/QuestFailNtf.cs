/*
 * Notice carrying only the QuestInstanceId of the quest it refers to.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestFailNtf
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }
    }
}
