/*
 * Reports why a blink was interrupted, as a single int reason code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventBlinkInterrupted
    {
        [ProtoMember(1)]
        public int Reason { get; set; }
    }
}
