using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// SetToUIStateExtra with the option names some controllers call it with. Being an extension
    /// it is picked only when the state controller's own SetToUIStateExtra does not take the names
    /// of the call.
    /// </summary>
    public static class CommonUIStateControllerOptionOverloads
    {
        /// <summary>
        /// forceRefill, forceRefreshSameState, force and isForce play the state again when the
        /// controller is in it already; isPlayTween false finishes the state at once; logWarning
        /// false sets nothing and logs nothing for a state the controller has not;
        /// containInactiveChild false leaves an inactive controller as it is.
        /// </summary>
        public static void SetToUIStateExtra(this CommonUIStateController ctrl, string stateName,
            bool forceRefill = false, bool forceRefreshSameState = false, bool force = false, bool isForce = false,
            bool isPlayTween = true, bool logWarning = true, bool containInactiveChild = true, Action<bool> onEnd = null)
        {
            if (!logWarning && ctrl.GetUIStateDescByName(stateName) == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            if (!containInactiveChild && !ctrl.isActiveAndEnabled)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            bool allowToRefreshSameState = forceRefill || forceRefreshSameState || force || isForce;
            ctrl.SetToUIStateExtra(stateName, !isPlayTween, allowToRefreshSameState, onEnd);
        }
    }
}
