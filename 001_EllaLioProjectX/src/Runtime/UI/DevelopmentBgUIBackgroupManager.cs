/*
 * Stores the development background task's intent. It pauses that task by name when another UI
 * leaves the background, and restarts it from the stored intent on return.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.UI;
    using System.Runtime.CompilerServices;

    public class DevelopmentBGUIBackgroupManager : IUIBackgroundManager
    {
        private UIIntent m_bgIntent;

        public UIIntent GetManagerIntent()
        {
            return this.m_bgIntent;
        }

        public void OnLeaveBackground(string popUITaskName)
        {
            UIManager.Instance.PauseUITask("DevelopmentBgUITask");
        }

        public void OnReEnterBackground(string popUITaskName)
        {
            // Restarts from whatever intent SetManagerIntent last stored.
            UIManager.Instance.StartUITask(this.m_bgIntent, false, false, null, null);
        }

        public void SetManagerIntent(UIIntent intent)
        {
            this.m_bgIntent = intent;
        }
    }
}
