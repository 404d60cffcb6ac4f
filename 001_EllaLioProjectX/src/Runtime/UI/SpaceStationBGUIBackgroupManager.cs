/*
 * Stores the intent for the space station background and, when another UI takes over, pauses the
 * background task by name, then restarts it from the stored intent when the background is shown
 * again.
 */
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationBGUIBackgroupManager : IUIBackgroundManager
    {
        UIIntent m_bgIntent;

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
            UIManager.Instance.PauseUITask(SpaceStationBGTask.TaskName);
        }

        public void OnReEnterBackground(string popUITaskName)
        {
            // Restarts from whatever intent SetManagerIntent last stored, passed as is.
            UIManager.Instance.StartUITask(m_bgIntent, false, false, null, null);
        }
    }
}
