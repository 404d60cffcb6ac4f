/*
 * Changing occupation data for one star field: a 16-bit Version and per-solar-system dynamic
 * entries, the list empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStarMapGuildOccupyDynamicInfo
    {
        [ProtoMember(1)]
        public int StarFieldId { get; set; }

        [ProtoMember(2)]
        public ushort Version { get; set; }

        [ProtoMember(3)]
        public List<ProSolarSystemDynamicInfo> SolarSystemInfo { get; set; } = new List<ProSolarSystemDynamicInfo>();
    }
}
