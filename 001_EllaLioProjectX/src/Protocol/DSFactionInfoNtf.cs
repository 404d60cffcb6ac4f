using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSFactionInfoNtf
    {
        [ProtoMember(1)]
        public int CreditQuestCompleteTimes { get; set; }

        [ProtoMember(2)]
        public List<int> CreditQuestWeeklyRewardGetList { get; set; } = new List<int>();

        [ProtoMember(3)]
        public long NextCancelableTime { get; set; }

        [ProtoMember(4)]
        public int Version { get; set; }
    }
}
