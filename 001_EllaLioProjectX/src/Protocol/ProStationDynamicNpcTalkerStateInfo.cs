/*
 * Protobuf contract carrying one visibility flag for the NPC whose id is NpcId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStationDynamicNpcTalkerStateInfo
    {
        [ProtoMember(1)]
        public bool IsVisiable { get; set; }

        [ProtoMember(2)]
        public int NpcId { get; set; }
    }
}
