/*
 * Joins the shared moments component interface with the client moments callbacks, and adds a
 * refresh of brief moment entries that carry an unsigned version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildCompMomentsClient : IGuildCompMomentsBase, IGuildMomentsClient
    {
        /// <summary>
        /// 刷新简要的动态信息
        /// </summary>
        /// <param name="momentsBriefInfoList"></param>
        /// <param name="momentsBriefInfoVersion"></param>
        void UpdateGuildMomentsBriefInfoList(List<GuildMomentsInfo> momentsBriefInfoList, uint momentsBriefInfoVersion);
    }
}
