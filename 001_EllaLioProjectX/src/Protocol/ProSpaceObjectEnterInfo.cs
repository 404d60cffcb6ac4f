/*
 * Announces an object entering space: its ObjectId, SpaceObjectType code, solar system object id,
 * move snapshot, and view-info members for several object kinds. Each view-info member is a
 * separate nested message under its own tag; ones left null are not written, so readers must check
 * for null.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceObjectEnterInfo
    {
        [ProtoMember(1)]
        public int GDBSolarSystemObjectId { get; set; }

        [ProtoMember(2)]
        public uint ObjectId { get; set; }

        [ProtoMember(3)]
        public ProShipMoveStateSnapshot ShipSnapshot { get; set; }

        [ProtoMember(4)]
        public int SpaceObjectType { get; set; }

        [ProtoMember(5)]
        public ProDropBoxViewInfo DropBoxViewInfo { get; set; }

        [ProtoMember(6)]
        public ProHiredCaptainShipViewInfo HiredCaptainShipViewInfo { get; set; }

        [ProtoMember(7)]
        public ProNpcShipViewInfo NpcShipViewInfo { get; set; }

        [ProtoMember(8)]
        public ProPlayerShipViewInfo PlayerShipViewInfo { get; set; }

        [ProtoMember(9)]
        public ProSimpleObjectViewInfo SimpleObjectViewInfo { get; set; }

        [ProtoMember(10)]
        public ProSceneObjectViewInfo SceneObjectViewInfo { get; set; }
    }
}
