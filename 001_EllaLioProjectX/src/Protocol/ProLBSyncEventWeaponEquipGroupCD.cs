/*
 * Carries CD end times for weapon equipment groups as two lists, one for high slots and one for
 * middle slots, each starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventWeaponEquipGroupCD
    {
        [ProtoMember(1)]
        public List<uint> HighSlotGroupCDEndTime { get; set; } = new List<uint>();

        [ProtoMember(2)]
        public List<uint> MiddleSlotGroupCDEndTime { get; set; } = new List<uint>();
    }
}
