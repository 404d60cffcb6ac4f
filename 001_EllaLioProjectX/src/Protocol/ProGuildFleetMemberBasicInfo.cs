/*
 * Carries one fleet member's identity string, a uint position and two int substitute sequence
 * values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFleetMemberBasicInfo
    {
        [ProtoMember(1)]
        public string GameUserId { get; set; }

        /// <summary>
        /// Unsigned, so the position is never negative on the wire.
        /// </summary>
        [ProtoMember(2)]
        public uint Position { get; set; }

        [ProtoMember(3)]
        public int NavigatorSubstituteSeq { get; set; }

        [ProtoMember(4)]
        public int FireControllerSubstituteSeq { get; set; }
    }
}
