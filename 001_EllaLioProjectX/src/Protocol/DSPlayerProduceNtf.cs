/*
 * Production line records plus a Version number; the line list starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerProduceNtf
    {
        [ProtoMember(1)]
        public List<ProProductionLineInfo> ProductionLineList { get; set; } = new List<ProProductionLineInfo>();

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
