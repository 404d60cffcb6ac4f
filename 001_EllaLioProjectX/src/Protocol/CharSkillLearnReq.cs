/*
 * Names a SkillId and a Level, with the Level at tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharSkillLearnReq
    {
        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public int SkillId { get; set; }
    }
}
