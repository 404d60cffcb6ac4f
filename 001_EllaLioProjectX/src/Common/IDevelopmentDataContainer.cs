namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The player's stored development data, as the development logic block receives it from
    /// the player context.
    /// </summary>
    public interface IDevelopmentDataContainer
    {
    }
}
