/*
 * Protobuf-net message sending a ulong line id at tag 1 and an int speed-up level at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineSpeedUpByGuildBindMoneyReq
    {
        [ProtoMember(1)]
        public ulong LineId { get; set; }

        [ProtoMember(2)]
        public int SpeedUpLevel { get; set; }
    }
}
