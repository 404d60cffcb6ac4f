/*
 * Holds the parameter keys, helper types and enums of the user guide task, plus two helpers. One
 * produces a UI process that focuses the star map on the emergency quest solar system. The other
 * wraps a guide trigger point as an item for the UI action queue, which runs the trigger point
 * when the queue starts it and then ends itself at once.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// The new modifier hides the base class static fields of the same names; code that names
        /// UserGuideUITaskBase still reaches the base values.
        /// </summary>
        public new static string ParamKey_UserGuideStepInfo = "UserGuideStepInfo";
        public new static string ParamKey_UserGuideStepId = "UserGuideStepId";
        public new static string ParamKey_OnEndAction = "OnEndAction";
        private static bool m_enableUIInputByUserGuide = true;
        protected UIProcess FocusOnNearestnEmergencySolarSystem()
        {
            var starMap = UIManager.Instance.FindUITaskWithName("StarMapForStarfieldUITask", true)
                          as StarMapForStarfieldUITask;
            // Returns null when no task named StarMapForStarfieldUITask is found, so callers must
            // handle a missing process.
            if (starMap == null)
            {
                return null;
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                    new CustomUIProcess.UIProcessExecutor(starMap.FocusOnEmergencyQuestSolarSystem)
            );
        }

        public static UIManager.UIActionQueueItem CreateUIActionQueueItem(UITaskBase targetTask,
            UserGuideTriggerPoint triggerPoint,params object[] param)
        {
            UIActionQueueItem4UserGuide actionItem = new UIActionQueueItem4UserGuide();
            actionItem.m_userGuideTriggerPoint = triggerPoint;
            actionItem.m_name = "UserGuideActionItem";
            actionItem.m_priority = UIActionQueueItemPriority.UserGuidePriorty;
            // Global UI input stays blocked while the item waits in the queue, but not while it is
            // being processed.
            actionItem.m_blockGlobalUIInputForWaiting = true;
            actionItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            actionItem.m_cbCanStart = () =>
            {
                return true;
            };
            // The trigger point runs synchronously and OnEnd is called right after, so the queue
            // moves on as soon as the call returns; the lambda captures actionItem so that it ends
            // this same item.
            actionItem.m_cbOnStart = () =>
            {
                ExecuteUserGuideTriggerPoint(targetTask, triggerPoint, param);
                actionItem.OnEnd();
            };
            return actionItem;
        }
        public class UserGuideStepFuncInfo
        {
            public Func<UITaskBase, int, UserGuidePrepare4StepResultType> Prepare4Step;

            public Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo> Prepare4StepExec;

            public Action<UITaskBase, UserGuideStepInfo> OnUserGuideStepEnd;
        }

        public class UserGuidePrepare4StepResult
        {
            /// <summary>
            /// Defaults to Execute with m_delayTime at 0, so a result object left untouched lets
            /// the step run.
            /// </summary>
            public UserGuidePrepare4StepResultType m_resultType =
                UserGuidePrepare4StepResultType.Execute;
            public float m_delayTime;
        }

        /// <summary>
        /// Supplies the NPC dialog data a guide page needs by returning each field unchanged
        /// through the interface.
        /// </summary>
        public class PageInfo : UserGuideStepInfo.IPageInfo
        {
            public bool m_isShowNPCDialog;
            public string m_npcIconPath;
            public string m_npcName;
            public string m_dialogStr;
            public bool m_isRemoteNPC;
            public string m_dialogChooseAnswerStr;
            public string m_dialogAudioPath;

            public bool IsShowNPCDialog()
            {
                return m_isShowNPCDialog;
            }

            public string GetNPCIconPath()
            {
                return m_npcIconPath;
            }

            public string GetNPCName()
            {
                return m_npcName;
            }

            public string GetDialogStr()
            {
                return m_dialogStr;
            }

            public bool IsRemoteNPC()
            {
                return m_isRemoteNPC;
            }

            public string GetDialogChooseAnswerStr()
            {
                return m_dialogChooseAnswerStr;
            }

            public string GetDialogAudioPath()
            {
                return m_dialogAudioPath;
            }
        }

        public class CachedUserGuideTriggerPoint
        {
            public UserGuideTriggerPoint m_triggerPointType;

            public UITaskBase m_targetUITask;
        }

        public class UIActionQueueItem4UserGuide : UIManager.UIActionQueueItem
        {
            public UserGuideTriggerPoint m_userGuideTriggerPoint;

            public void OnUserGuideGroupEnd()
            {
                // Unsubscribing from the static event before OnEnd makes the item end only once
                // per subscription and stops the static event from keeping it referenced.
                UserGuideUITask.EventOnGroupEnd -= OnUserGuideGroupEnd;
                OnEnd();
            }
        }

        public enum DragFlagType
        {
            /// <summary>
            /// Values are powers of two so they can be combined with |, e.g. DragLeft | DragUp = 5;
            /// NoneDrag is the empty set.
            /// </summary>
            NoneDrag = 0,
            DragLeft = 1,
            DragRight = 2,
            DragUp = 4,
            DragDown = 8
        }

        public enum UserGuidePrepare4StepResultType
        {
            None,
            CannotExecute,
            Execute,
            ExecuteOnEvent,
            SkipStep,
            SkipGroup
        }
    }
}
