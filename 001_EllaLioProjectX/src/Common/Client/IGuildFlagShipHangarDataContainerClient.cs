/*
 * Client container for one guild flagship hangar, which gets its basic info and its ship list
 * through separate update calls. Each of these two data sets has its own version setter.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端显示的飞船仓库数据容器
    /// </summary>
    public interface IGuildFlagShipHangarDataContainerClient : IGuildFlagShipHangarDataContainer
    {
        /// <summary>
        /// 更新基础信息
        /// </summary>
        /// <param name="basicInfo"></param>
        void UpdateGuildFlagShipHangarBasicInfo(GuildFlagShipHangarBasicInfo basicInfo);

        /// <summary>
        /// 更新飞船列表信息
        /// </summary>
        /// <param name="shipListInfo"></param>
        void UpdateGuildFlagShipHangarShipList(List<GuildStaticFlagShipInstanceInfo> shipListInfo);

        /// <summary>
        /// This version covers the basic info only; the ship list version is set separately.
        /// </summary>
        void SetBasicInfoVersion(int version);

        void SetShipListVersion(int version);
    }
}
