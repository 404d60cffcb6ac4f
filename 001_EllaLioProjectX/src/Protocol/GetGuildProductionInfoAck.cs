/*
 * Protobuf acknowledgement returning an integer result, an unsigned data version and the list of
 * guild production lines, the list starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GetGuildProductionInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public uint DataVersion { get; set; }

        [ProtoMember(3)]
        public List<ProGuildProductionLineInfo> ProductionLineList { get; set; } = new List<ProGuildProductionLineInfo>();
    }
}
