using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The normal attack button, as a tap on it: the selected target's object (0 for none,
        /// where the solar system takes the first attackable enemy) goes to the normal attack's
        /// handler; a second tap within the retry interval is ignored.
        /// </summary>
        public void ClickNormalAttackButton()
        {
            if ((DateTime.Now - m_lastNormalAttackButtonClickTime).TotalSeconds < m_retryNormalAttackButtonClickInterval)
            {
                return;
            }
            m_lastNormalAttackButtonClickTime = DateTime.Now;
            if (EventOnNormalAttackWeaponAutoAttack != null)
            {
                EventOnNormalAttackWeaponAutoAttack(m_currentSelectTarget != null && m_currentSelectTarget.SpaceObj != null ? m_currentSelectTarget.SpaceObj.ObjId : 0);
            }
        }
    }
}
