namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The alliance's mail component as the alliance owner hands it out; no caller reads more
    /// of it than the component itself.
    /// </summary>
    public interface IAllianceCompMailBase
    {
    }
}
