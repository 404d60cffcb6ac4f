/*
 * Move command kinds as a protobuf enum; Jump is 0, the value an unset enum field reads back as.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProShipMoveCmdType
    {
        ShipMoveCmd_Jump = 0,
        ShipMoveCmd_JumpToLocation = 1,
    }
}
