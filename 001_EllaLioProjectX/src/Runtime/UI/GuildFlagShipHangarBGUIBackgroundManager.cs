/*
 * Stores the intent for the flagship hangar background UI and reacts to background events. When
 * another UI covers it, the hangar task is paused by its fixed name; when the UI returns, the
 * stored intent is started again, so SetManagerIntent must be called before re-entry.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipHangarBGUIBackgroundManager : IUIBackgroundManager
    {
        private UIIntent m_bgIntent;

        public GuildFlagShipHangarBGUIBackgroundManager()
        {
        }

        //IUIBackgroundManager
        public UIIntent GetManagerIntent()
        {
            return m_bgIntent;
        }

        //IUIBackgroundManager
        public void SetManagerIntent(UIIntent intent)
        {
            m_bgIntent = intent;
        }

        //IUIBackgroundManager
        public void OnLeaveBackground(string popUITaskName)
        {
            UIManager.Instance.PauseUITask("GuildFlagShipHangarBGUITask");
        }

        //IUIBackgroundManager
        public void OnReEnterBackground(string popUITaskName)
        {
            //重新创建背景界面
            UIManager.Instance.StartUITask(m_bgIntent);
        }
    }
}
