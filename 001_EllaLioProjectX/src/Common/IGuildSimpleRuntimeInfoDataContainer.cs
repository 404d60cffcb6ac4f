/*
 * Declares storage of the guild's GuildSimpleRuntimeInfo as a plain get and set pair.
 */
using EllaLio.ConfigData;
using ProtoBuf;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildSimpleRuntimeInfoDataContainer
    {
        GuildSimpleRuntimeInfo GetGuildSimpleRuntimeInfo();
        void UpdateGuildSimpleRuntimeInfo(GuildSimpleRuntimeInfo info);
    }
}
