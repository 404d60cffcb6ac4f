/*
 * Same shape as the delegate scan reply: an int result plus a signal list that is empty by
 * default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SignalManualScanAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProSignalInfo> SignalList { get; set; } = new List<ProSignalInfo>();
    }
}
