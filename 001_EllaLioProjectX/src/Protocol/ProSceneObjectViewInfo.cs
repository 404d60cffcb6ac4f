using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// An object of a scene config: the scene, the object's index in its object list, and its
    /// placement.
    /// </summary>
    [ProtoContract]
    public class ProSceneObjectViewInfo
    {
        [ProtoMember(1)]
        public int SceneConfigId { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble Rotation { get; set; }
    }
}
