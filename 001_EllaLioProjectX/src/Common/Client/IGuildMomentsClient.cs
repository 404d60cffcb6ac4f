/*
 * Extends the shared moments interface with a client update that takes moment entries and an
 * isOlder flag.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildMomentsClient : IGuildMomentsBase
    {
        /// <summary>
        /// 刷新军团基础数据
        /// </summary>
        void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder);
    }
}
