using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client 客户端显示数据的基础联盟传送隧道数据容器接口
    /// </summary>
    public interface IGuildAllianceTeleportTunnelInfoDataContainerClient
    {
        /// <summary>
        /// 更新当前可提供的联盟传送信息
        /// </summary>
        /// <param name="list">联盟传送隧道效果列表</param>
        void UpdateCurrAvailableTeleportTunnelInfo(List<GuildTeleportTunnelEffectInfoClient> list);

        /// <summary>
        /// 获取当前可提供的联盟传送信息
        /// </summary>
        /// <returns></returns>
        List<GuildTeleportTunnelEffectInfoClient> GetCurrAvailableTeleportTunnelInfo();
    }
}
