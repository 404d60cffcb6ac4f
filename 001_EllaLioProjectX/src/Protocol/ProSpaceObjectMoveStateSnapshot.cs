/*
 * Ties a ship move snapshot to the space object with the given ObjectId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceObjectMoveStateSnapshot
    {
        [ProtoMember(1)]
        public uint ObjectId { get; set; }

        [ProtoMember(2)]
        public ProShipMoveStateSnapshot ShipSnapshot { get; set; }
    }
}
