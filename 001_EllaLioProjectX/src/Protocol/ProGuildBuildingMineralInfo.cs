/*
 * Holds a building's int MiningStatus with the start and end times of that status as longs.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBuildingMineralInfo
    {
        [ProtoMember(1)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(2)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(3)]
        public int MiningStatus { get; set; }
    }
}
