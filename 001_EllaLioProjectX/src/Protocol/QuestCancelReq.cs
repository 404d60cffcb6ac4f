/*
 * Request naming the quest instance, not the quest id, to cancel.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCancelReq
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }
    }
}
