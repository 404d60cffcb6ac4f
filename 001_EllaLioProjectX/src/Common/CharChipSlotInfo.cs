using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One chip slot of a character chip scheme: the chip set in it (0 for none) and the random buf
    /// rolled for it.
    /// </summary>
    [Serializable]
    public class CharChipSlotInfo
    {
        public int m_index;
        public int m_chipId;
        public int m_randomBuf;
    }
}
