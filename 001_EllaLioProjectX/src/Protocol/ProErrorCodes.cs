using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProErrorCodes
    {
        // The client compares an ack's int Result, 0 on success, with each of these names.
        ERR_Success = 0,
        ErrorSystemSuccess = 0,
        ErrSuccess = 0,
        ERR_GuildFlagShipsBuildingLockAlreadyActived = -3024,
        ErrTradeMoneyNotEnough = 4,
    }
}
