/*
 * Guild simple runtime component adding an update from GuildSimpleRuntimeInfo.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompSimpleRuntimeBase : IGuildSimpleRuntimeBase
    {
        void UpdateGuildSimpleRuntimeInfo(GuildSimpleRuntimeInfo info);
    }
}
