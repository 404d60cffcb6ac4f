using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice setting PVPEnable for the scene whose id is SceneInstanceId.
    /// </summary>
    [ProtoContract]
    public class ScenePVPEnableNtf
    {
        [ProtoMember(1)]
        public uint SceneInstanceId { get; set; }

        [ProtoMember(2)]
        public bool PVPEnable { get; set; }
    }
}
