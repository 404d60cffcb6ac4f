using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The UI layers a task's layer can be shown on; a mask of several says which layers it
    /// covers.
    /// </summary>
    [Flags]
    public enum UILayer
    {
        Normal = 1 << 0,
        HUD = 1 << 1,
        Tips = 1 << 2,
    }
}
