/*
 * For one solar system, whether it is in battle and the earliest time the next sovereign battle
 * can start.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSolarSystemGuildBattleStatusInfo
    {
        [ProtoMember(1)]
        public bool InBattleStatus { get; set; }

        [ProtoMember(2)]
        public long NextSovereignBattleStartMinTime { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
