using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A saved fitting for one ship config: the high slots with their weapon and ammo, and the
    /// config ids fitted in the middle and low slots. m_index is the template's place in the
    /// owner's list.
    /// </summary>
    [Serializable]
    public class ShipCustomTemplateInfo
    {
        public int m_index;
        public int m_shipConfId;
        public string m_name;
        public bool m_canBeDelete;
        public List<ConfHighSlotInfo> m_highSlot = new List<ConfHighSlotInfo>();
        public List<int> m_middleSlot = new List<int>();
        public List<int> m_lowSlot = new List<int>();
    }
}
