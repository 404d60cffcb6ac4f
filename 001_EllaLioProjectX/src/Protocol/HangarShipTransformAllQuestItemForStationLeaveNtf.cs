using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformAllQuestItemForStationLeaveNtf
    {
        [ProtoMember(1)]
        public int ShipInstanceId { get; set; }
    }
}
