namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's item store on the client: the shared store with the item moves the client
    /// applies when the server reports them.
    /// </summary>
    public interface IGuildItemStoreClient : IGuildItemStoreBase, IGuildItemStoreItemOperationClient
    {
    }
}
