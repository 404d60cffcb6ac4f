/*
 * Request confirming completion of the quest instance at QuestInstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestCompleteConfirmReq
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }
    }
}
