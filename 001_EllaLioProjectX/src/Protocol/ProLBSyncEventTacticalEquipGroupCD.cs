/*
 * Carries one uint end time, TacticalEquipGroupCDEndTime, for this group CD event.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventTacticalEquipGroupCD
    {
        [ProtoMember(1)]
        public uint TacticalEquipGroupCDEndTime { get; set; }
    }
}
