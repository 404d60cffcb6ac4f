using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The gradient colours a UI element takes in one state of a CommonUIStateController. Only the hotfix delegate registration
    /// (AutoIL.ILRegType) names this type; no code reads a member yet.
    /// </summary>
    [Serializable]
    public class UIStateGradientColorDesc
    {
    }
}
