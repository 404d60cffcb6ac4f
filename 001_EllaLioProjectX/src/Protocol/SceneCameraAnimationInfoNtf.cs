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
        public int TargetObjId { get; set; }

        [ProtoMember(5)]
        public int Type { get; set; }
    }
}
