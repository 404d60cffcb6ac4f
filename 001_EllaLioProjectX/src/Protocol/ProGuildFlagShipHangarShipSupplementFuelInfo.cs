/*
 * Carries one fuel supplement request for a hangar ship: a hangar index, a count, a fuel index and
 * a fuel item instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFlagShipHangarShipSupplementFuelInfo
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        /// <summary>
        /// An int, so nothing here prevents a zero or negative count.
        /// </summary>
        [ProtoMember(2)]
        public int SupplementCount { get; set; }

        [ProtoMember(3)]
        public int FuelIndex { get; set; }

        /// <summary>
        /// Unsigned 64-bit, matching the ulong instance ids used by the other messages here.
        /// </summary>
        [ProtoMember(4)]
        public ulong FuelInstanceId { get; set; }
    }
}
