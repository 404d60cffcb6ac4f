namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's benefits component as the other components reach it.
    /// </summary>
    public interface IGuildCompBenefitsBase : IGuildBenefitsBase
    {
    }
}
