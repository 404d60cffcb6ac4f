using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice carrying only an int ForbiddenType for a scene jump.
    /// </summary>
    [ProtoContract]
    public class SceneJumpForbiddenNtf
    {
        [ProtoMember(1)]
        public int ForbiddenType { get; set; }
    }
}
