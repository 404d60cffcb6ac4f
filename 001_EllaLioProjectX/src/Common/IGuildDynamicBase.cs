/*
 * Declares a paired setter and getter for a guild's GuildDynamicInfo value.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildDynamicBase
    {
        void SetGuildDynamicInfo(GuildDynamicInfo info);

        GuildDynamicInfo GetGuildDynamicInfo();
    }
}
