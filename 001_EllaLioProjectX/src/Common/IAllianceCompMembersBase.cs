namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The alliance's member component as the alliance owner hands it out.
    /// </summary>
    public interface IAllianceCompMembersBase : IAllianceMembersBase
    {
    }
}
