namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's flag ship component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompFlagShipClient : IGuildCompFlagShipBase, IGuildFlagShipClient
    {
    }
}
