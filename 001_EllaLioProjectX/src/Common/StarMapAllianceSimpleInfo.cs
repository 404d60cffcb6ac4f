using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The little the star map shows of an alliance: its name and logo.
    /// </summary>
    [Serializable]
    public class StarMapAllianceSimpleInfo
    {
        public uint m_allianceId;
        public string m_name;
        public AllianceLogoInfo m_logoInfo;

        /// <summary>
        /// Takes every value of source; the logo is shared, not copied.
        /// </summary>
        public void CopyForm(StarMapAllianceSimpleInfo source)
        {
            m_allianceId = source.m_allianceId;
            m_name = source.m_name;
            m_logoInfo = source.m_logoInfo;
        }
    }
}
