/*
 * Describes a guild logo layer as a color and an id, both ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Also marked System.Serializable, so serializers that honor that attribute can handle it as
    /// well.
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class ProGuildLogoInfo
    {
        [ProtoMember(1)]
        public int LayerColor { get; set; }

        [ProtoMember(2)]
        public int LayerId { get; set; }
    }
}
