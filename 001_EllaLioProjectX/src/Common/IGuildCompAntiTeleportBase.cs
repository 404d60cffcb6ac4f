namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's anti teleport component as the other components reach it.
    /// </summary>
    public interface IGuildCompAntiTeleportBase : IGuildAntiTeleportBase
    {
    }
}
