/*
 * Guild fleet component adding a getter for the guild's fleet list.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompFleetBase : IGuildFleetBase
    {
        GuildFleetListInfo GetGuildFleetlist();
    }
}
