/*
 * Pairs a Result code with a SkillId at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharSkillForgetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SkillId { get; set; }
    }
}
