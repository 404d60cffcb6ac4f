/*
 * Changing state of one solar system: its flourish value and whether it is in battle.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSolarSystemDynamicInfo
    {
        [ProtoMember(1)]
        public int FlourishValue { get; set; }

        [ProtoMember(2)]
        public bool IsInBattle { get; set; }

        [ProtoMember(3)]
        public int SolarSystemID { get; set; }
    }
}
