/*
 * For one probe type, the current probe count and the start time of its cooldown.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProScanProbeInfo
    {
        [ProtoMember(1)]
        public long CDStartTime { get; set; }

        [ProtoMember(2)]
        public int CurrCount { get; set; }

        [ProtoMember(3)]
        public int ScanProbeType { get; set; }
    }
}
