/*
 * Protobuf-net request naming a ship by 64-bit instance id and a quest by int instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForQuestReq
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public int QuestInstanceId { get; set; }
    }
}
