namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's benefits (daily rewards for members) as the shared code reaches them; what a
    /// member can receive is read on the client through IGuildBenefitsClient.
    /// </summary>
    public interface IGuildBenefitsBase
    {
    }
}
