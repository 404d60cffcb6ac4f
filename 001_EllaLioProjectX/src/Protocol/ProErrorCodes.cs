using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProErrorCodes
    {
        ERR_Success = 0,
        ErrorSystemSuccess = 1,
        ErrSuccess = 2,
        ERR_GuildFlagShipsBuildingLockAlreadyActived = 3,
        ErrTradeMoneyNotEnough = 4,
    }
}
