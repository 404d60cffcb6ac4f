/*
 * Notice describing one scene camera animation: its ConfgId and Type, follow and look-at flags for
 * TargetObjId, three camera vectors, and two lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SceneCameraAnimationInfoNtf
    {
        [ProtoMember(1)]
        public int ConfgId { get; set; }

        [ProtoMember(2)]
        public bool IsFollowTarget { get; set; }

        [ProtoMember(3)]
        public bool IsLookAtTarget { get; set; }

        [ProtoMember(4)]
        public uint TargetObjId { get; set; }

        [ProtoMember(5)]
        public int Type { get; set; }

        /// <summary>
        /// The three vectors are separate messages; any left unset reads back as null, not as a
        /// zero vector.
        /// </summary>
        [ProtoMember(6)]
        public ProVectorDouble CameraLocation { get; set; }

        [ProtoMember(7)]
        public ProVectorDouble CameraRotation { get; set; }

        [ProtoMember(8)]
        public ProVectorDouble LookAtLocation { get; set; }

        [ProtoMember(9)]
        public bool InitRotationWithTarget { get; set; }

        /// <summary>
        /// NpcChatList and ObjPairList both start empty, so readers can iterate them without null
        /// checks.
        /// </summary>
        [ProtoMember(10)]
        public List<int> NpcChatList { get; set; } = new List<int>();

        [ProtoMember(11)]
        public List<ProSceneCameraNameObjIdPair> ObjPairList { get; set; } = new List<ProSceneCameraNameObjIdPair>();
    }
}
