/*
 * Protobuf-net request naming a ship and a signal by 64-bit ids, plus the solar system id and
 * scene instance id of a manual quest.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForPVPInvadeRescueReq
    {
        [ProtoMember(1)]
        public uint ManualQuestSceneInstanceId { get; set; }

        [ProtoMember(2)]
        public int ManualQuestSolarSystemId { get; set; }

        [ProtoMember(3)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(4)]
        public ulong SignalInstanceId { get; set; }
    }
}
