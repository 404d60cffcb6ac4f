/*
 * Provides an OnStart taking a LoginUITask, which logs an error-level message and then forwards
 * the task, intent and callback unchanged to the __Hotfix_OnStart handle, returning its result
 * cast to bool.
 */
using System;
using wxb;
using UnityEngine;
using EllaLio.ProjectX.Runtime.UI;

namespace HotfixProject
{
    [AutoInitAndRelease]
    [ReplaceType(typeof(LoginUITask))]
    public static class HotfixLoginUITask
    {
        public static Hotfix __Hotfix_OnStart;
        public static Hotfix __Hotfix_UpdateView;

        [ReplaceFunction]
        public static bool OnStart(LoginUITask task, EllaLio.ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            Debug.LogError("Used Hot-Fixed LoginUITask OnStart");

            return (bool)__Hotfix_OnStart.Invoke(task, intent, onPipelineEnd);
        }

        static HotfixLoginUITask()
        {
        }
    }
}
