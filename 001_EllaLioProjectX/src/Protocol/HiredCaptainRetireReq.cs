/*
 * Protobuf-net contract with a captain instance id, a selected feats id and an extra item count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainRetireReq
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int SelectedFeatsId { get; set; }

        [ProtoMember(3)]
        public int UseExtraItemCount { get; set; }
    }
}
