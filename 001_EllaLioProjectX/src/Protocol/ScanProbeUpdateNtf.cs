/*
 * Notice with an int ProbeType and a long UseTime for it.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ScanProbeUpdateNtf
    {
        [ProtoMember(1)]
        public int ProbeType { get; set; }

        [ProtoMember(2)]
        public long UseTime { get; set; }
    }
}
