/*
 * Reports only whether a blink finished successfully, as one bool.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventBlinkEnd
    {
        [ProtoMember(1)]
        public bool BlinkSuccessful { get; set; }
    }
}
