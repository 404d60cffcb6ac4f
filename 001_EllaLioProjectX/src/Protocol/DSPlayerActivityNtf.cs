/*
 * Player activity state: activity points, vitality and a list of vitality rewards, a Version, and
 * two record lists, one of activities and one of the player's activity entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerActivityNtf
    {
        [ProtoMember(1)]
        public int ActivityPoint { get; set; }

        /// <summary>
        /// A plain List&lt;int&gt;, unlike the two lists at tags 5 and 6, which hold message
        /// records.
        /// </summary>
        [ProtoMember(2)]
        public List<int> PlayerVitalityRewardList { get; set; } = new List<int>();

        [ProtoMember(3)]
        public int Version { get; set; }

        [ProtoMember(4)]
        public int Vitality { get; set; }

        [ProtoMember(5)]
        public List<ProActivityInfo> ActivityList { get; set; } = new List<ProActivityInfo>();

        [ProtoMember(6)]
        public List<ProPlayerActivityInfo> PlayerActivityList { get; set; } = new List<ProPlayerActivityInfo>();
    }
}
