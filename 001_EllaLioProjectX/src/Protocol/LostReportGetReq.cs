/*
 * Protobuf-net contract naming a lost report by a ulong id and an int type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LostReportGetReq
    {
        [ProtoMember(1)]
        public ulong LostReportId { get; set; }

        [ProtoMember(2)]
        public int LostReportType { get; set; }
    }
}
