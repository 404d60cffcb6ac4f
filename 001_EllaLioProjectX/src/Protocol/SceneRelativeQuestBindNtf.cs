/*
 * Protobuf-net message pairing two int quest identifiers under field tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SceneRelativeQuestBindNtf
    {
        [ProtoMember(1)]
        public int RelativeQuestId { get; set; }

        [ProtoMember(2)]
        public int RelativeQuestInstanceId { get; set; }
    }
}
