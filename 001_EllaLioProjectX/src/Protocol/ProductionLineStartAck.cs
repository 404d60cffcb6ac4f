/*
 * Reply to a line start: Result, the BlueprintIndexId, and the started line's state as a
 * ProProductionLineInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineStartAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int BlueprintIndexId { get; set; }

        [ProtoMember(3)]
        public ProProductionLineInfo LineInfo { get; set; }
    }
}
