/*
 * Delegate mission state: a Version and two lists of the same ProDelegateMissionInfo type, one for
 * current missions and one for history.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSDelegateMissionInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public List<ProDelegateMissionInfo> MissionList { get; set; } = new List<ProDelegateMissionInfo>();

        [ProtoMember(3)]
        public List<ProDelegateMissionInfo> HistoryMissionList { get; set; } = new List<ProDelegateMissionInfo>();
    }
}
