/*
 * Carries a single QuestId as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChapterQuestCutsceneStartNtf
    {
        [ProtoMember(1)]
        public int QuestId { get; set; }
    }
}
