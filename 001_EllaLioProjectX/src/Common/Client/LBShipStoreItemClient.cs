namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// An item of a ship's cargo hold as the client lists it; its store index is its place in the
    /// hold.
    /// </summary>
    public class LBShipStoreItemClient : LBShipStoreItemBase, ILBStoreItemClient
    {
        public LBShipStoreItemClient(ShipStoreItemInfo info)
            : base(info)
        {
        }

        public T GetConfigInfo<T>() where T : class
        {
            return GetItemConf<T>();
        }

        public int GetStoreItemIndex()
        {
            return GetStoreIndex();
        }
    }
}
