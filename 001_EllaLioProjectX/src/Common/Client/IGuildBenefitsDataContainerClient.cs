/*
 * Client container call that refreshes the benefits list along with an int list version; it
 * extends no base interface.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildBenefitsDataContainerClient
    {
        /// <summary>
        /// 刷新收益列表数据
        /// </summary>
        /// <param name="benefitsList"></param>
        /// <param name="listVersion"></param>
        void RefreshBenefitsList(List<GuildBenefitsInfoBase> benefitsList, int listVersion);
    }
}
