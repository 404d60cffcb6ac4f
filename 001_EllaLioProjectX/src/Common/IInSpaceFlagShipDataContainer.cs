namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A flagship's data while it flies in space: a player ship's data together with the
    /// flagship's fuel, its flagship config and the solar system it belongs to.
    /// </summary>
    public interface IInSpaceFlagShipDataContainer : IInSpacePlayerShipDataContainer, IFlagShipDataContainer
    {
    }
}
