namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The player flying a ship in space, as the ship's other parts ask about them: who they
    /// are, their level and team, and their own settings.
    /// </summary>
    public interface ILogicBlockShipCompPlayerInfo : IPlayerInfoProvider
    {
    }
}
