using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A named set of colours for the UI states. Only the hotfix delegate registration
    /// (AutoIL.ILRegType) names this type; no code reads a member yet.
    /// </summary>
    [Serializable]
    public class ColorSetDesc
    {
    }
}
