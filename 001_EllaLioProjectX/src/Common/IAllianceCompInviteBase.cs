namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The alliance's invite component as the alliance owner hands it out.
    /// </summary>
    public interface IAllianceCompInviteBase : IAllianceInviteBase
    {
    }
}
