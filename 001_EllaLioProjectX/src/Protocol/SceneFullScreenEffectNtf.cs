using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice turning the full-screen effect EffectType on or off through IsStart.
    /// </summary>
    [ProtoContract]
    public class SceneFullScreenEffectNtf
    {
        [ProtoMember(1)]
        public int EffectType { get; set; }

        [ProtoMember(2)]
        public bool IsStart { get; set; }
    }
}
