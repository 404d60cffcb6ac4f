using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public enum ScanProbeType
    {
        /// <summary>
        /// Values start at 1, so a default zero value matches no probe type.
        /// </summary>
        DelegateScanProbe = 1,  // 交给系统的探测器
        ManualScanProbe,        // 玩家手动释放的探测器
        PVPScanProbe,           // 纯客户端逻辑的探测器，用于战斗时的扫描

        /// <summary>
        /// The last valid probe type, for range checks.
        /// </summary>
        Max = PVPScanProbe,
    }
}
