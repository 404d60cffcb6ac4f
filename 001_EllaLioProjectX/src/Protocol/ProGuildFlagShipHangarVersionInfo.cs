/*
 * Carries only the hangar's version counters and solar system id, with no ship data.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFlagShipHangarVersionInfo
    {
        [ProtoMember(1)]
        public int BasicInfoVersion { get; set; }

        /// <summary>
        /// Has a different name from ProGuildFlagShipHangarDetailInfo.ShipListVersion.
        /// </summary>
        [ProtoMember(2)]
        public int ShipHangarSlotListVersion { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
