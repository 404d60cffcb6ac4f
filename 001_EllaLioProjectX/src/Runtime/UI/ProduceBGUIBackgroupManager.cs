/*
 * Saves the intent of a produce background UI task. It pauses the task named
 * "ProduceThreeDBGUITask" when the background is left, and restarts from the saved intent on
 * re-entry.
 */
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceBGUIBackgroupManager : IUIBackgroundManager
    {
        private UIIntent m_bgIntent;

        public UIIntent GetManagerIntent()
        {
            return m_bgIntent;
        }

        public void SetManagerIntent(UIIntent intent)
        {
            m_bgIntent = intent;
        }

        /// <summary>
        /// The pause goes by a fixed task name rather than by m_bgIntent, and popUITaskName is not
        /// used.
        /// </summary>
        public void OnLeaveBackground(string popUITaskName)
        {
            // 暂停背景ui
            UIManager.Instance.PauseUITask("ProduceThreeDBGUITask");
        }

        public void OnReEnterBackground(string popUITaskName)
        {
            //背景ui重入
            UIManager.Instance.StartUITask(m_bgIntent, false, false, null, null);
        }
    }
}
