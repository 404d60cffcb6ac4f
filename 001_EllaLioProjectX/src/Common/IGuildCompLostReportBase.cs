namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's lost report component as the other components reach it.
    /// </summary>
    public interface IGuildCompLostReportBase : IGuildLostReportBase
    {
    }
}
