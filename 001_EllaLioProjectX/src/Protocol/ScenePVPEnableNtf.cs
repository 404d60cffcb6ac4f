using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ScenePVPEnableNtf
    {
        [ProtoMember(1)]
        public int SceneInstanceId { get; set; }
    }
}
