/*
 * Protobuf-net message sending a ulong line id, an int produce count and an int ProduceTempleteId
 * at tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineStartReq
    {
        [ProtoMember(1)]
        public ulong LineId { get; set; }

        [ProtoMember(2)]
        public int ProduceCount { get; set; }

        [ProtoMember(3)]
        public int ProduceTempleteId { get; set; }
    }
}
