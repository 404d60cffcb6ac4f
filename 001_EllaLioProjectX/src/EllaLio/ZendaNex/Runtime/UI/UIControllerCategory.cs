using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// What kind of view a controller is; a controller may be several at once.
    /// </summary>
    [Flags]
    public enum UIControllerCategory
    {
        Panel = 1 << 0,
        Popup = 1 << 1,
    }
}
