/*
 * Notice for one completion condition of a quest instance: CondIndex picks the condition and Param
 * carries its int value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCompleteCondParamUpdateNtf
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(2)]
        public int CondIndex { get; set; }

        [ProtoMember(3)]
        public int Param { get; set; }
    }
}
