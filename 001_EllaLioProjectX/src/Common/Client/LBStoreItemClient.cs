namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// An item of the mother ship's item store as the client lists it.
    /// </summary>
    public class LBStoreItemClient : LBStoreItem, ILBStoreItemClient
    {
        public LBStoreItemClient(StoreItemInfo info)
            : base(info)
        {
        }
    }
}
