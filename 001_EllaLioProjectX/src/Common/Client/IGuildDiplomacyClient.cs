/*
 * Passes a guild diplomacy update notification from the protocol layer to the client.
 */
using EllaLio.ProjectX.Protocol;
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildDiplomacyClient : IGuildDiplomacyBase
    {
        void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf);
    }
}
