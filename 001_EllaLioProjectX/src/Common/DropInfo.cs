using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// What a drop box in space holds and where it came from: the drops for each player who may
    /// pick them up, and the ship (a named target, an NPC monster or a hired captain) whose loss
    /// left it.
    /// </summary>
    [Serializable]
    public class DropInfo
    {
        public List<DropInfo4SinglePlayer> m_dorpList = new List<DropInfo4SinglePlayer>();
        public string m_srcTargetName;
        public int m_srcNPCMonsterConfId;
        public int m_srcHiredCaptainFirstNameId;
        public int m_srcHiredCaptainLastNameId;
        public GrandFaction m_srcHiredCaptainGrandFaction;
    }
}
