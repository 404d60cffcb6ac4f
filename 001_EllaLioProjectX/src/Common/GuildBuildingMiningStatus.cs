namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A mining building's state, as its mineral info's MiningStatus holds it (an int).
    /// </summary>
    public enum GuildBuildingMiningStatus
    {
        Mining,
        Unload,
    }
}
