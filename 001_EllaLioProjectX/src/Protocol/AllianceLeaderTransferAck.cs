/*
 * Protobuf message with a Result code and a uint NewLeaderGuildId in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceLeaderTransferAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public uint NewLeaderGuildId { get; set; }
    }
}
