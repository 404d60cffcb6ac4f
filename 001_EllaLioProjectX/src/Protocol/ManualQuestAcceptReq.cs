/*
 * Protobuf-net message carrying one ulong QuestInstanceId under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ManualQuestAcceptReq
    {
        [ProtoMember(1)]
        public ulong QuestInstanceId { get; set; }
    }
}
