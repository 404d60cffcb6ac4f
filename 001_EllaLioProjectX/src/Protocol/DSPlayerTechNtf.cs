/*
 * Tech levels as id/level pairs, tech upgrade records and a Version; an absent list reads back as
 * empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerTechNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public List<ProIdLevelInfo> TechList { get; set; } = new List<ProIdLevelInfo>();

        [ProtoMember(3)]
        public List<ProTechUpgradeInfo> TechUpgradeList { get; set; } = new List<ProTechUpgradeInfo>();
    }
}
