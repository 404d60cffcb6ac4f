using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProErrorCode
    {
        // The client compares an ack's int Result, 0 on success, with each of these names.
        eSuccess = 0,
        ProErrorCode_Success = 0,
        ProErrorCodeSuccess = 0,
        Success = 0,
        GuildSolarSystemIsInBattle = 4,
    }
}
