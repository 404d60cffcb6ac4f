namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's battle component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompBattleClient : IGuildCompBattleBase, IGuildBattleClient
    {
    }
}
