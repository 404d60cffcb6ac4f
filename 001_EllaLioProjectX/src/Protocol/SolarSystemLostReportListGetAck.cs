/*
 * Protobuf-net reply with an int result and a list of sovereign lost reports that starts empty,
 * never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemLostReportListGetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProSovereignLostReport> SovereignLostReportList { get; set; } = new List<ProSovereignLostReport>();
    }
}
