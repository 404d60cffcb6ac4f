using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceObjectEnterInfo
    {
        [ProtoMember(1)]
        public int GDBSolarSystemObjectId { get; set; }

        [ProtoMember(2)]
        public int ObjectId { get; set; }

        [ProtoMember(3)]
        public ProShipMoveStateSnapshot ShipSnapshot { get; set; }

        [ProtoMember(4)]
        public int SpaceObjectType { get; set; }
    }
}
