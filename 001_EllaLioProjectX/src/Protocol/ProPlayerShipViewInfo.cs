using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerShipViewInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public bool IsInvisible { get; set; }

        [ProtoMember(3)]
        public ProPlayerPVPInfo PlayerPVPInfo { get; set; }

        [ProtoMember(4)]
        public ProLBSyncEventInteractionInfo InteractionInfo { get; set; }

        [ProtoMember(5)]
        public ProPlayerSimpleInfo PlayerCaptain { get; set; }
    }
}
