/*
 * Protobuf-net contract with a result code, an NPC id and a nested ProNpcDialogInfo that is null
 * when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceNpcDialogNextAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int NpcId { get; set; }

        [ProtoMember(3)]
        public ProNpcDialogInfo DialogInfo { get; set; }
    }
}
