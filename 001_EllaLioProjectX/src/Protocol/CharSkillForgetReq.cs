/*
 * Carries a single SkillId as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharSkillForgetReq
    {
        [ProtoMember(1)]
        public int SkillId { get; set; }
    }
}
