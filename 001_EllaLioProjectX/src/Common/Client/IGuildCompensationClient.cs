/*
 * Extends the shared compensation interface with a client refresh that takes a list of loss
 * compensations and an int version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildCompensationClient : IGuildCompensationBase
    {
        /// <summary>
        /// 刷新被神物的补偿列表
        /// </summary>
        /// <param name="compensations"></param>
        void RefreshCompensationList(List<LossCompensation> compensations, int version);
    }
}
