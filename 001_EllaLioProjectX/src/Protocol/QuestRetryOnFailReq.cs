/*
 * Request naming the failed quest instance to retry.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestRetryOnFailReq
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }
    }
}
