/*
 * Extends the static flagship container with a client update that takes the info of one guild
 * flagship instance.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IStaticFlagShipDataContainerClient : IStaticFlagShipDataContainer
    {
        /// <summary>
        /// 更新飞船实例信息
        /// </summary>
        /// <param name="info"></param>
        void UpdateFlagShipInstanceInfo(GuildStaticFlagShipInstanceInfo info);
    }
}
