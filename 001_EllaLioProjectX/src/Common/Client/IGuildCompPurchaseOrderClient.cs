namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's purchase order component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompPurchaseOrderClient : IGuildCompPurchaseOrderBase, IGuildPurchaseOrderClient
    {
    }
}
