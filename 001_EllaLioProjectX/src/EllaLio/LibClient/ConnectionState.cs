/*
 * Client connection states, implicitly numbered 0 to 4; None is the default.
 */
namespace EllaLio.LibClient
{
    public enum ConnectionState
    {
        None,
        Connecting,
        Established,
        Disconnecting,
        Closed,
    }
}
