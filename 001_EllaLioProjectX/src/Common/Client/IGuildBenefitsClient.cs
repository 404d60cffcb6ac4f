using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 军团收益结算客户端逻辑接口
    /// </summary>
    public interface IGuildBenefitsClient : IGuildBenefitsBase
    {
        /// <summary>
        /// 获得目标对象领取的最终收益列表数据版本
        /// </summary>
        /// <param name="gameUserId"></param>
        /// <returns></returns>
        int GetFinalBenefitsListVersion(string gameUserId);

        /// <summary>
        /// 刷新目标对象的最终收益列表数据
        /// </summary>
        /// <param name="benefitsList"></param>
        /// <param name="listVersion"></param>
        void RefreshBenefitsList(List<GuildBenefitsInfoBase> benefitsList, int listVersion);

        /// <summary>
        /// 请求领取对应的收益
        /// </summary>
        /// <param name="benefitsInstanceId">收益条目实例Id</param>
        /// <param name="gameUserId">来自哪个账号</param>
        void BenefitsReceive(ulong benefitsInstanceId, string gameUserId);

        /// <summary>
        /// 获取最终收益列表内容
        /// </summary>
        /// <param name="commonBenefitsList"></param>
        /// <param name="sovereigntyBenefits"></param>
        /// <param name="benefitsListVersion"></param>
        void GetBenefitsList(out List<GuildCommonBenefitsInfo> commonBenefitsList,
            out GuildSovereigntyBenefitsInfo sovereigntyBenefits,
            out List<GuildInformationPointBenefitsInfo> informationPointBenefitsList,
            DateTime selfJoinTime, out int benefitsListVersion);

        /// <summary>
        /// Both this check and GetBenefitsList take the player's own join time. Per-user list
        /// versions come from GetFinalBenefitsListVersion and match the version passed to
        /// RefreshBenefitsList.
        /// </summary>
        bool HasBenefitsAvailable(DateTime currServerTime, DateTime selfJoinTime);
    }
}
