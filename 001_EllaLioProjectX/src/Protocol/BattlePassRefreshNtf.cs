/*
 * Carries ChallangeGroupIndex and PeriodId, both as signed ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassRefreshNtf
    {
        [ProtoMember(1)]
        public int ChallangeGroupIndex { get; set; }

        [ProtoMember(2)]
        public int PeriodId { get; set; }
    }
}
