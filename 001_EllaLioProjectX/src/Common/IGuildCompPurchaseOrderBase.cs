namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's purchase order component as the other components reach it.
    /// </summary>
    public interface IGuildCompPurchaseOrderBase : IGuildPurchaseOrderBase
    {
    }
}
