/*
 * Declares a storage-side get and set pair for GuildDynamicInfo, with the same signatures as
 * IGuildDynamicBase.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildDynamicDataContainer
    {
        GuildDynamicInfo GetGuildDynamicInfo();

        void SetGuildDynamicInfo(GuildDynamicInfo info);
    }
}
