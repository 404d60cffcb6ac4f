/*
 * Describes a PVP invade rescue: the source signal, a manual quest with its solar system and scene
 * instance, the invade start time, and the invading and source players. Hired captain data comes
 * in static, dynamic and destroyed lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPVPInvadeRescueInfo
    {
        [ProtoMember(1)]
        public ProPVPSignalInfo SourceSignalInfo { get; set; }

        [ProtoMember(2)]
        public int ManualQuestId { get; set; }

        [ProtoMember(3)]
        public int ManualQuestSolarsystemId { get; set; }

        [ProtoMember(4)]
        public uint ManualQuestSceneInstanceId { get; set; }

        [ProtoMember(5)]
        public long InvadeStartTime { get; set; }

        [ProtoMember(6)]
        public List<ProHiredCaptainStaticInfo> CaptainStaticList { get; set; } = new List<ProHiredCaptainStaticInfo>();

        [ProtoMember(7)]
        public List<ProHiredCaptainSimpleDynamicInfo> CaptainDynamicList { get; set; } = new List<ProHiredCaptainSimpleDynamicInfo>();

        /// <summary>
        /// Destroyed captains are listed by ulong instance id only, separately from the static and
        /// dynamic captain lists.
        /// </summary>
        [ProtoMember(8)]
        public List<ulong> DestroyCaptainInstanceIdList { get; set; } = new List<ulong>();

        [ProtoMember(9)]
        public ProPlayerSimpleInfo InvadePlayerInfo { get; set; }

        [ProtoMember(10)]
        public ProPlayerSimpleInfo SourcePlayerInfo { get; set; }
    }
}
