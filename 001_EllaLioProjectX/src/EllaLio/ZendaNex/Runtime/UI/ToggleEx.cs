using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The project's toggle component; the controllers bind and hook it as a Toggle.
    /// </summary>
    public class ToggleEx : Toggle
    {
    }
}
