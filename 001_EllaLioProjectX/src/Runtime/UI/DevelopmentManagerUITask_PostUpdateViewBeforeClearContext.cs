/*
 * Starts the transformation-panel user guide after each view update whenever that panel is active.
 * It also exposes guide hooks that press that panel's auto-fill and launch buttons and then report
 * success.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class DevelopmentManagerUITask
    {
        /// <summary>
        /// Runs after the base step, and only for TransformationPanel; the selection panel fires no
        /// guide trigger here.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            switch (m_subPanelType)
            {
                case SubPanelType.TransformationPanel:
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_DevelopmentTransformationPanel);
                    break;
            }
        }

        public void OnBasePanelAutoFillButtonClick_UserGuide(Action<bool> onEnd)
        {
            // Finds the transformation task by name instead of using m_transformationPanelUITask,
            // and passes a null controller to the click handler. onEnd always receives true.
            DevelopmentTransformationUITask mTask = UIManager.Instance.FindUITaskWithName("DevelopmentTransformationUITask", true) as DevelopmentTransformationUITask;
            mTask.OnBasePanelAutoFillButtonClick(null);

            if (onEnd != null)
                onEnd(true);
        }

        public void OnBasePanelLaunchButtonClick_UserGuide(Action<bool> onEnd)
        {
            DevelopmentTransformationUITask mTask = UIManager.Instance.FindUITaskWithName("DevelopmentTransformationUITask", true) as DevelopmentTransformationUITask;
            mTask.OnBasePanelLaunchButtonClick(null);
            
            if (onEnd != null)
                onEnd(true);
        }
    }
}
