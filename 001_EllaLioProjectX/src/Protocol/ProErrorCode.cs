using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProErrorCode
    {
        eSuccess = 0,
        ProErrorCode_Success = 1,
        ProErrorCodeSuccess = 2,
        Success = 3,
        GuildSolarSystemIsInBattle = 4,
    }
}
