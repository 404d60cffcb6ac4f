/*
 * Status of one guild building scene object, by ObjectId: its Status and BattleStatus codes and
 * the start and end times of its current status.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSceneGuildBuildingExtraDataInfo
    {
        [ProtoMember(1)]
        public int BattleStatus { get; set; }

        [ProtoMember(2)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(3)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(4)]
        public uint ObjectId { get; set; }

        [ProtoMember(5)]
        public int Status { get; set; }
    }
}
