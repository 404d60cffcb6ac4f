/*
 * Carries a single float ship shield value to synchronise.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventShipShieldSync
    {
        [ProtoMember(1)]
        public float ShipShield { get; set; }
    }
}
