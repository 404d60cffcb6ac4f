/*
 * PvP status flags with nullable timeouts and two runtime-only uint times.
 */
using System;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class PlayerPVPInfo {

    public bool m_isJustCrime;
    public DateTime? m_justCrimeTimeOut;

    public float m_criminalLevel;

    public bool m_isCriminalHunter;
    public DateTime? m_criminalHunterTimeOut;

    /// <summary>
    /// Both [NonSerialized] fields come back as 0 after deserialization.
    /// </summary>
    [NonSerialized]
    public uint m_lastAidLeaveSolarSystemLimitTargetTime;
    [NonSerialized]
    public uint m_lastPVPFireTime;
  }

}
