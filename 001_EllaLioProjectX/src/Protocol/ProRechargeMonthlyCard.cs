/*
 * State of one monthly card: expiry time, id, and three flags recording whether the daily reward
 * was received and whether the expiry and near-expiry events were fired.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRechargeMonthlyCard
    {
        [ProtoMember(1)]
        public long ExpireTime { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public bool IsDailyRewardReceived { get; set; }

        [ProtoMember(4)]
        public bool IsExpireEventFired { get; set; }

        [ProtoMember(5)]
        public bool IsNearExpireEventFired { get; set; }
    }
}
