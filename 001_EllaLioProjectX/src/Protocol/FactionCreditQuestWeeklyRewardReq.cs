/*
 * Names a weekly reward by grand faction and id, like the level reward request.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FactionCreditQuestWeeklyRewardReq
    {
        [ProtoMember(1)]
        public int GrandFaction { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }
    }
}
