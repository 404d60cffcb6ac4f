/*
 * Returns Level, Result and SkillId; SkillId sits at tag 3 here but at tag 2 in CharSkillLearnReq.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharSkillLearnAck
    {
        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int SkillId { get; set; }
    }
}
