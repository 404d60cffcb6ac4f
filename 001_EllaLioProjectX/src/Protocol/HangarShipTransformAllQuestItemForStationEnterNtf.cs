using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipTransformAllQuestItemForStationEnterNtf
    {
        [ProtoMember(1)]
        public int ShipInstanceId { get; set; }
    }
}
