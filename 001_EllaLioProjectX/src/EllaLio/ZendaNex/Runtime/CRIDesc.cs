using System;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The CRI sound data described for the audio manager, one SheetDesc a cue sheet. Only the hotfix
    /// delegate registration (AutoIL.ILRegType) names these types; no code reads a member yet.
    /// </summary>
    [Serializable]
    public class CRIDesc
    {
        [Serializable]
        public class SheetDesc
        {
        }
    }
}
