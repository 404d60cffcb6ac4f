namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Life of an auction item: on the shelf, taken down by its owner, or expired unsold.
    /// </summary>
    public enum AuctionItemState
    {
        OnShelve,
        UnShelve,
        Expire,
    }
}
