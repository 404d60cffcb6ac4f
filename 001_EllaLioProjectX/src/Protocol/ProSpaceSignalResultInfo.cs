/*
 * One signal type's scan result: an expiry time and the list of signals found, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceSignalResultInfo
    {
        [ProtoMember(1)]
        public long ExpiryTime { get; set; }

        [ProtoMember(2)]
        public List<ProSignalInfo> SignalInfoList { get; set; } = new List<ProSignalInfo>();

        [ProtoMember(3)]
        public int SignalType { get; set; }
    }
}
