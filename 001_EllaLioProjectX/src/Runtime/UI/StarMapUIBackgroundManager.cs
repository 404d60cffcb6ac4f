/*
 * Stores the star map background's UI intent, pauses the star map task when it leaves the
 * background and restarts it from that intent on re-entry, so SetManagerIntent must run before
 * OnReEnterBackground.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 星图UIBackgound管理器
    /// </summary>
    public class StarMapUIBackgroundManager : IUIBackgroundManager
    {
        UIIntent m_bgIntent = null;

        public UIIntent GetManagerIntent()
        {
            return m_bgIntent;
        }

        public void SetManagerIntent(UIIntent intent)
        {
            this.m_bgIntent = intent;
        }

        public void OnLeaveBackground(string popUITaskName)
        {
            // The task is paused by this fixed name, whatever popUITaskName holds.
            UIManager.Instance.PauseUITask("StarMapManagerUITask");
        }

        public void OnReEnterBackground(string popUITaskName)
        {
            // Restarts from the intent last passed to SetManagerIntent.
            UIManager.Instance.StartUITask(m_bgIntent, false, false, null, null);
        }
    }
}
