/*
 * Notice carrying a single QuestId, keyed by quest id, not instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestGMSetUnaccept2CompleteNtf
    {
        [ProtoMember(1)]
        public int QuestId { get; set; }
    }
}
