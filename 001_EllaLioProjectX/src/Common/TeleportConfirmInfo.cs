/*
 * Teleport confirmation data: a kind, plus optional wormhole gate info that is null when none is
 * given.
 */
namespace EllaLio.ProjectX.Common
{
    public enum TeleportConfirmInfoType
    {
        WormholeGate = 0x1,
        WormholeBackPoint = 0x2,
        WormholeDarkRoom = 0x3
    }

    public struct TeleportConfirmInfo
    {
        public TeleportConfirmInfoType m_type;
        public WormholeGateInfo? m_wormholeGateInfo;
    }
}
