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
    }
}
