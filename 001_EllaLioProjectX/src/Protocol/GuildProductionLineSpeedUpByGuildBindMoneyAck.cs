/*
 * Protobuf-net message returning an int result, the ulong line id and an int ReduceTime value at
 * tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineSpeedUpByGuildBindMoneyAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong LineId { get; set; }

        [ProtoMember(3)]
        public int ReduceTime { get; set; }
    }
}
