/*
 * Declares access to the guild moments entries, as the full list and as a brief list.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMomentsBase
    {
        List<GuildMomentsInfo> GetGuildMomentsInfoList();
        List<GuildMomentsInfo> GetGuildMomentsBriefInfoList();
    }
}
