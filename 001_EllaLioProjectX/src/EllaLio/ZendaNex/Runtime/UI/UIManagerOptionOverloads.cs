using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// StartUITask and StartUITaskWithPrepare with the option names some screens call them with
    /// (onPipeLineEnd, onResLoadEnd, fillBackStack, showMask ...). Being extensions, they are
    /// picked only when UIManager's own methods do not take the names of the call, so every call
    /// that fits UIManager's own signature keeps it.
    /// </summary>
    public static class UIManagerOptionOverloads
    {
        public static UITaskBase StartUITask(this UIManager manager, UIIntent intent,
            bool isNeedResume = true, bool isNeedBlurEffect = false, Action loadDynamicResOnBlackScreenMask = null,
            bool destroyPrevUITasks = false, bool fillBackStack = false, bool isContinuePreTaskState = true,
            bool dependencyCheck = true, bool forceRestart = false,
            Action onResLoadEnd = null, Action onLoadAllResCompleted = null, Action<bool> prepareEndCallback = null,
            Action<bool> onPipelineEnd = null, Action<bool> onPipeLineEnd = null, Action<bool> onEnd = null,
            Action<bool> onUIAnimEnd = null)
        {
            return manager.StartUITaskByOptions(intent, isNeedResume, isNeedBlurEffect, loadDynamicResOnBlackScreenMask,
                destroyPrevUITasks, fillBackStack, isContinuePreTaskState, dependencyCheck, forceRestart,
                onResLoadEnd, onLoadAllResCompleted, prepareEndCallback, onPipelineEnd, onPipeLineEnd, onEnd, onUIAnimEnd);
        }

        public static UITaskBase StartUITaskWithPrepare(this UIManager manager, UIIntent intent, Action<bool> onPrepareEnd = null,
            bool showMask = false, bool needPushStack = false,
            Action<bool> onPrepareDone = null, Action<bool> onPrepareComplete = null,
            Action<bool> onPipelineEnd = null, Action<bool> onPipeLineEnd = null, Action onResLoadEnd = null)
        {
            return manager.StartUITaskWithPrepareByOptions(intent, onPrepareEnd, showMask, needPushStack,
                onPrepareDone, onPrepareComplete, onPipelineEnd, onPipeLineEnd, onResLoadEnd);
        }
    }
}
