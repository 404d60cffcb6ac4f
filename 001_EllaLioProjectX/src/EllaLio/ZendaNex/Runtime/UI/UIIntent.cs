/*
 * Holds a target UI task name, fixed once constructed, and an optional target mode that defaults
 * to null and stays settable afterwards.
 */
namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// UIIntent     
    /// </summary>
    public class UIIntent
    {
        public UIIntent(string targetTaskName, string targetMode = null)
        {
            this.TargetTaskName = targetTaskName;
            this.TargetMode = targetMode;
        }
        public string TargetTaskName { get; private set; }// 跳转的目标UITask
        public string TargetMode { get; set; } // 跳转的目标Mode  
    }
}
