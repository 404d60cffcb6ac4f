/*
 * Looks up one fleet member by fleet instance id and game user id.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildFleetClient : IGuildFleetBase
    {
        GuildFleetMemberInfo GetGuildFleetMemberInfo(ulong fleetInsId, string gameUserId);
    }
}
