/*
 * Reply to a player cancel: an int Result, the signal instance id, and two item lists, the
 * complete rewards and the process rewards.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DelegateMissionCancelByPlayerAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong SignalInstanceId { get; set; }

        [ProtoMember(3)]
        public List<ProItemInfo> CompleteRewardList { get; set; } = new List<ProItemInfo>();

        /// <summary>
        /// The same pair of reward lists as DelegateMissionStateNtf, under the same tags.
        /// </summary>
        [ProtoMember(4)]
        public List<ProItemInfo> ProcessRewardList { get; set; } = new List<ProItemInfo>();
    }
}
