/*
 * Keeps the UI intent for the ship hangar background and reacts when a pop-up UI task covers or
 * uncovers it. The task named ShipHangarBGUITask is paused on leave and restarted from the stored
 * intent on return. The exception is a return from WeaponEquipSetUITask, which is instead told to
 * set up the hangar background model.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    [HotFix]
    public class ShipHangarBGUIBackgroundManager : IUIBackgroundManager 
    {
        private UIIntent m_bgIntent;

        public ShipHangarBGUIBackgroundManager()
        {
        }


        public UIIntent GetManagerIntent()
        {
            return m_bgIntent;
        }

        public void SetManagerIntent(UIIntent intent)
        {
            m_bgIntent = intent;
        }

        public void OnLeaveBackground(string popUITaskName)
        {
            UIManager.Instance.PauseUITask("ShipHangarBGUITask");
        }

        public void OnReEnterBackground(string popUITaskName)
        {
            if (popUITaskName == "WeaponEquipSetUITask")
            {
                var currWeaponEquipSetUITask = UIManager.Instance.FindUITaskWithName(popUITaskName, true) as WeaponEquipSetUITask;
                if (currWeaponEquipSetUITask != null)
                {
                    currWeaponEquipSetUITask.SetCurrShipHangarBGModel();
                }

                // Returning early skips restarting the background task from m_bgIntent.
                return;
            }

            UIManager.Instance.StartUITask(m_bgIntent, false, false, null, null);
        }
    }
}
