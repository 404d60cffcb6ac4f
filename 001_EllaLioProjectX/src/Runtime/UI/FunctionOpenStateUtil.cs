/*
 * Gates UI on the player's function unlock state and plays unlock effects. Queries read the
 * function-open logic block from the current player context, and a function counts as available
 * only when it is open and its unlock animation is marked shown. PlayFunctionOpenEffect queues one
 * UI action per newly opened function. When the action starts, an optional unlock animation runs,
 * then a network task tells the server the animation ended; once that task stops, the queue item
 * is ended and a user guide trigger fires. Each queued function is flagged so later calls do not
 * queue it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FunctionOpenStateUtil
    {
        /// <summary>
        /// Describes one UI element tied to a function: m_enableAction receives whether it should
        /// be enabled, and m_unLockAction plays its unlock animation and must invoke the passed
        /// callback when done, or this code never ends the queue item.
        /// </summary>
        public class FunctionOpenStateDisplayInfo
        {
            public SystemFuncType m_funcType;
            public System.Action<bool> m_enableAction;
            public System.Action<System.Action> m_unLockAction;
        }


        /// <summary>
        /// Returns false without a player context; an open function whose unlock animation has not
        /// been marked shown also returns false.
        /// </summary>
        public static bool IsFunctionOpen(SystemFuncType funcType)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {
                return false;
            }

            var lbFuncOpenState = playerCtx.GetLBFunctionOpenState();
            return lbFuncOpenState.IsFunctionOpen(funcType) && lbFuncOpenState.IsFunctionOpenAnimationShow(funcType);
        }

        /// <summary>
        /// Unlike IsFunctionOpen, ignores the animation state, and when the function is closed
        /// shows the not-open tip unless showTip is false.
        /// </summary>
        public static bool CheckFunctionOpenNotIncludeAnim(SystemFuncType funcType, bool showTip = true)
        {
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            if (playerCtx == null)
            {
                return false;
            }

            var lbFuncOpenState = playerCtx.GetLBFunctionOpenState();
            var ret = lbFuncOpenState.IsFunctionOpen(funcType);
            if (!ret && showTip)
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(funcType);
            }
            return ret;
        }

        public static void UpdateFunctionOpenStateInview(List<FunctionOpenStateDisplayInfo> funcStateDisplayInfos)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {
                return;
            }

            var lbFuncOpenState = playerCtx.GetLBFunctionOpenState();
            // Each element is told its state, so a function that is open but still waiting for its
            // unlock animation is shown as disabled; entries without m_enableAction are skipped.
            foreach (FunctionOpenStateDisplayInfo info in funcStateDisplayInfos)
            {
                var isEnable = lbFuncOpenState.IsFunctionOpen(info.m_funcType) &&
                               lbFuncOpenState.IsFunctionOpenAnimationShow(info.m_funcType);
                if (info.m_enableAction != null)
                {
                    info.m_enableAction(isEnable);
                }
            }
        }

        public static void PlayFunctionOpenEffect(UITaskBase task, List<FunctionOpenStateDisplayInfo> funcStateDisplayInfos)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {
                return;
            }

            var lbFuncOpenState = playerCtx.GetLBFunctionOpenState() as LogicBlockFunctionOpenStateClient;

            foreach (FunctionOpenStateDisplayInfo info in funcStateDisplayInfos)
            {
                // Selects functions that are open, not yet animated and not already queued; once
                // this call queues a function, calling again before its animation ends skips it
                // because of the queued flag set in BeginPlayFunctionOpenState.
                if (lbFuncOpenState != null && lbFuncOpenState.IsFunctionOpen(info.m_funcType) &&
                    !lbFuncOpenState.IsFunctionOpenAnimationShow(info.m_funcType) && !lbFuncOpenState.IsFuncOpenAnimAddToQueue(info.m_funcType))
                {
                    BeginPlayFunctionOpenState(task, info); 
                }
            }
        }

        public static void BeginPlayFunctionOpenState(UITaskBase task, FunctionOpenStateDisplayInfo info)
        {
            Debug.Log(string.Format("Task:{0} PlayFunctionOpenEffect Func:{1}", task.Name, info.m_funcType));
            // The lambdas capture the item and info so the chain started later by the UI queue
            // ends this exact item and reports this function.
            var currInfo = info;
            var actionItem = CommonUIUtil.CreateFunctionUnlockActionItem(null);
            actionItem.m_cbOnStart = () =>
                {
                    if (currInfo.m_unLockAction != null)
                    {
                        currInfo.m_unLockAction(
                            () =>
                            {
                                OnUnlockAnimationEnd(currInfo.m_funcType, () =>
                                {
                                    OnSendUnlockAniamtionReqEnd(actionItem, task, currInfo);
                                });
                            });
                    }
                    else
                    {
                        OnUnlockAnimationEnd(currInfo.m_funcType, () =>
                        {
                            OnSendUnlockAniamtionReqEnd(actionItem, task, currInfo);
                        });
                    }
                };
            UIManager.Instance.RegisterUIAction(actionItem);
            var lbFuncOpenState = (((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBFunctionOpenState() as LogicBlockFunctionOpenStateClient);
            if (lbFuncOpenState != null)
            {
                // Marking the function as queued keeps PlayFunctionOpenEffect from queuing it a
                // second time.
                lbFuncOpenState.SetFuncOpenAnimAddToQueue(info.m_funcType);
            }
        }

        protected static void OnUnlockAnimationEnd(SystemFuncType funcType, System.Action onEnd)
        {
            FunctionOpenAnimationEndReqNetTask functionOpenAnimationEndReqNetTask;
            functionOpenAnimationEndReqNetTask = new FunctionOpenAnimationEndReqNetTask(funcType);
            // On a network error onEnd is still called, so the queue item is always ended.
            functionOpenAnimationEndReqNetTask.EventOnStop += (task) =>
                {
                    FunctionOpenAnimationEndReqNetTask stampWallNetTask = task as FunctionOpenAnimationEndReqNetTask;
                    {
                        if (stampWallNetTask.IsNetworkError)
                        {
                            if (onEnd != null)
                            {
                                onEnd();
                            }
                            return;
                        }
                        if (onEnd != null)
                        {
                            onEnd();
                        }
                    };
                };
            functionOpenAnimationEndReqNetTask.Start();
        }

        protected static void OnSendUnlockAniamtionReqEnd(UIManager.UIActionQueueItem actionItem, UITaskBase srcTask, FunctionOpenStateDisplayInfo info)
        {
            // Ending the queue item comes before the guide trigger and only after the request has
            // finished, so the next queued unlock waits for that reply or a network error.
            actionItem.OnEnd();
            UserGuideUITask.ExecuteUserGuideTriggerPoint(srcTask, UserGuideTriggerPoint.UserGuideTriggerPoint_OnFuntionOpenAnimationEnd, new object[] { info.m_funcType });
        }
    }

    public class FunctionOpenAnimationEndReqNetTask : NetWorkTransactionTask
    {
        public FunctionOpenAnimationEndReqNetTask(SystemFuncType funcType):base(10f, true, false, false)
        {
            m_funcType = funcType;
        }

        /// <summary>
        /// The ack handler is attached on register and detached on unregister, so the task reacts
        /// to the context's ack event only between those two calls.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnFunctionOpenAnimationEndAck += OnFunctionOpenAnimationEndAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnFunctionOpenAnimationEndAck -= OnFunctionOpenAnimationEndAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendFunctionOpenAnimationEndReq(m_funcType);
        }

        protected void OnFunctionOpenAnimationEndAck(int result)
        {
            // Any ack ends the task whatever its result code.
            Stop();
        }
        private SystemFuncType m_funcType;
    }
}
