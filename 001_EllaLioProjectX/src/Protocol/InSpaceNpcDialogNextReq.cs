/*
 * Protobuf-net contract naming a uint scene instance id and an int dialog id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceNpcDialogNextReq
    {
        [ProtoMember(1)]
        public uint SceneInstanceId { get; set; }

        [ProtoMember(2)]
        public int DialogId { get; set; }
    }
}
