namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's fleets: checks on what a member may do with a fleet before it is asked of
    /// the server.
    /// </summary>
    public interface IGuildFleetBase
    {
        bool CheckForFleetCreating(string gameUserId, out int errCode);
        bool CheckForFleetKickOut(string srcGameUserId, ulong fleetId, string destGameUserId, out int errCode);
        bool CheckForGuildFleetSetInternalPositions(string gameUserId, ulong fleetId, GuildFleetMemberInfo member, bool needCheckPermission, out int errCode);
    }
}
