/*
 * Reply to a cancel that holds both the QuestInstanceId and the QuestId beside the Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCancelAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(3)]
        public int QuestId { get; set; }
    }
}
