using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice with a LookAtStar flag and a LookAtTargetObjId for the scene camera.
    /// </summary>
    [ProtoContract]
    public class SceneCameraControlNtf
    {
        [ProtoMember(1)]
        public bool LookAtStar { get; set; }

        [ProtoMember(2)]
        public uint LookAtTargetObjId { get; set; }
    }
}
