namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// One of the player's ships in the context's ship list (ProjectXPlayerContext.m_shipList);
    /// the list is made at init and nothing reads an entry's members yet.
    /// </summary>
    public class ClientPlayerShipInfo
    {
    }
}
