/*
 * Protobuf-net reply with an int result and a list of PVP signal info, initialised empty so never
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SignalPVPScanAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProPVPSignalInfo> PvpSignalList { get; set; } = new List<ProPVPSignalInfo>();
    }
}
