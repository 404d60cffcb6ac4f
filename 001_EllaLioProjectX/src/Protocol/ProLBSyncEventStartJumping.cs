/*
 * Reports a jump start, with one bool telling whether the jump was disturbed.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventStartJumping
    {
        [ProtoMember(1)]
        public bool IsJumpingDisturbed { get; set; }
    }
}
