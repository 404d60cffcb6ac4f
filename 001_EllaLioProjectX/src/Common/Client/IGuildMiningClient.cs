using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 军团星球采矿客户端数据接口
    /// </summary>
    public interface IGuildMiningClient : IGuildMiningBase
    {
        /// <summary>
        /// 判断当前是否可以进行请求配比更新的操作
        /// </summary>
        /// <param name="currTime"></param>
        /// <returns></returns>
        bool CheckMiningBalanceTimeRefreashCD(DateTime currTime);

        /// <summary>
        /// 更新军团星球请求采矿配比的冷却时间
        /// </summary>
        /// <param name="currTime"></param>
        void UpdateLastMiningBalanceTimeRefreashTime(DateTime currTime);

        /// <summary>
        /// 军团采矿配比刷新时间设置
        /// </summary>
        void GuildMiningBalanceTimeReset(int hour, int minute);
    }
}
