/*
 * Records a jump: whether it enters view, where it started, and a uint timespan.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProJumpCtxSnapshot
    {
        [ProtoMember(1)]
        public bool IsEnterView { get; set; }

        /// <summary>
        /// Nested ProVectorDouble; stays null when field 2 is absent.
        /// </summary>
        [ProtoMember(2)]
        public ProVectorDouble JumpStartLocation { get; set; }

        /// <summary>
        /// Unsigned, so the timespan is never negative.
        /// </summary>
        [ProtoMember(3)]
        public uint JumpTimespan { get; set; }
    }
}
