/*
 * Carries a single BranchStoryId as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BranchStoryQuestListStartReq
    {
        [ProtoMember(1)]
        public int BranchStoryId { get; set; }
    }
}
