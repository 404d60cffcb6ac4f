/*
 * Extends the flagship operation log container with a client call that updates it from a list of
 * log entries.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端显示飞船操作日志数据容器
    /// </summary>
    public interface IGuildFlagShipOptLogDataContainerClient : IGuildFlagShipOptLogDataContainer
    {
        void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList);
    }
}
