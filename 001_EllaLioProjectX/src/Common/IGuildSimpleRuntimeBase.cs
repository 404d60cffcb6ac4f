/*
 * Declares access to the guild's simple runtime info and simplest info, plus a call that refreshes
 * the simplest info.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildSimpleRuntimeBase
    {
        GuildSimpleRuntimeInfo GetGuildSimpleRuntimeInfo();

        GuildSimplestInfo GetSimplestInfo();

        void UpdateSimplestInfo();
    }
}
