/*
 * Describes a PVP signal. It holds the destination solar system, dynamic scene instance and player
 * ship id, expiry time, location, the player, a related quest, rewards, the source signal, a type,
 * an instance id, a fake NPC, and a list of hired captain ship config ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPVPSignalInfo
    {
        [ProtoMember(1)]
        public int DestSolarSystemId { get; set; }

        [ProtoMember(2)]
        public uint DynamicSceneInstanceId { get; set; }

        [ProtoMember(3)]
        public int DynamicScenePlayerShipId { get; set; }

        /// <summary>
        /// ExpiryTime is a long, as InvadeStartTime is in the rescue message.
        /// </summary>
        [ProtoMember(4)]
        public long ExpiryTime { get; set; }

        [ProtoMember(5)]
        public ProFakeNpcInfo FakeNpcInfo { get; set; }

        [ProtoMember(6)]
        public ulong InstanceId { get; set; }

        [ProtoMember(7)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(8)]
        public ProPlayerSimpleInfo PlayerInfo { get; set; }

        [ProtoMember(9)]
        public int RelativeQuestId { get; set; }

        [ProtoMember(10)]
        public List<ProItemInfo> RewardList { get; set; } = new List<ProItemInfo>();

        [ProtoMember(11)]
        public ProSignalInfo SourceSignal { get; set; }

        [ProtoMember(12)]
        public int Type { get; set; }

        [ProtoMember(13)]
        public List<int> HiredCaptainShipConfigIdList { get; set; } = new List<int>();
    }
}
