using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// A simple object of the scene (its config, scale and placement).
    /// </summary>
    [ProtoContract]
    public class ProSimpleObjectViewInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public float Scale { get; set; }

        [ProtoMember(3)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble Rotation { get; set; }
    }
}
