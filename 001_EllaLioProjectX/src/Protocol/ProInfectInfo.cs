/*
 * Carries a final-battle flag, a float progress value and a solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProInfectInfo
    {
        [ProtoMember(1)]
        public bool FinalBattleOpen { get; set; }

        /// <summary>
        /// A float; nothing here limits its range.
        /// </summary>
        [ProtoMember(2)]
        public float Progress { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
