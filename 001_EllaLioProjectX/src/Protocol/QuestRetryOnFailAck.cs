/*
 * Reply to a retry request, returning Result with the QuestInstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestRetryOnFailAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int QuestInstanceId { get; set; }
    }
}
