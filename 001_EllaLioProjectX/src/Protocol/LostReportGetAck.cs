/*
 * Protobuf-net contract with a result code, a LostReportType int and two nested reports, building
 * and sovereign, each of which stays null unless sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LostReportGetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int LostReportType { get; set; }

        [ProtoMember(3)]
        public ProBuildingLostReport BuildingLostReport { get; set; }

        [ProtoMember(4)]
        public ProSovereignLostReport SovereignLostReport { get; set; }
    }
}
