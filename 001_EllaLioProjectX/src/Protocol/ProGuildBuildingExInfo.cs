/*
 * Adds extra data to a building by InstanceId: a ShowBuildingDetailInfo flag and optional mineral
 * and produce sub-messages, each null when omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBuildingExInfo
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public bool ShowBuildingDetailInfo { get; set; }

        [ProtoMember(3)]
        public ProGuildBuildingMineralInfo MineralInfo { get; set; }

        [ProtoMember(4)]
        public ProGuildBuildingProduceInfo ProduceInfo { get; set; }
    }
}
