/*
 * Free skill points and passive skills as id/level pairs plus a Version; DSPlayerTechNtf uses the
 * same pair type for techs.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerSkillNtf
    {
        [ProtoMember(1)]
        public int FreeSkillPoint { get; set; }

        [ProtoMember(2)]
        public List<ProIdLevelInfo> PassiveSkillList { get; set; } = new List<ProIdLevelInfo>();

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
