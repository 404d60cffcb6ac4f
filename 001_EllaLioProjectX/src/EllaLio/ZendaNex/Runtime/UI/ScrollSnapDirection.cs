/*
 * Defines the two axes a scroll snap can follow: horizontal or vertical.
 */
namespace EllaLio.ZendaNex.Runtime.UI
{
    public enum ScrollSnapDirection
    {
        Horizontal,
        Vertical,
    }
}
