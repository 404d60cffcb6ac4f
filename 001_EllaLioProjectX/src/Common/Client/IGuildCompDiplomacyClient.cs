namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's diplomacy component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompDiplomacyClient : IGuildCompDiplomacyBase, IGuildDiplomacyClient
    {
    }
}
