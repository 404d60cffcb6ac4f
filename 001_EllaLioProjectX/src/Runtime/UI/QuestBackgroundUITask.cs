/*
 * Runs as a view-less UI task that, on every tick, asks the quest logic block for the first quest
 * waiting for automatic acceptance and queues an accept dialog for it in the UI action queue. The
 * dialog is hosted by the first suitable UI in a fixed order: the space station task, then the
 * in-space notice and NPC chat task, then this task itself. The three action names serve both to
 * register dialogs and to detect one already queued, so only one dialog is pending at a time. A
 * quest whose dialog reports false goes on a don't-care list that suppresses it until an accept
 * acknowledgement for it succeeds.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestBackgroundUITask : UITaskBase
    {
        /// <summary>
        /// Quest ids skipped by the auto-accept filter. Ids are added from a dialog's final false
        /// result and removed in OnQuestAcceptAck, and never repeat in the list.
        /// </summary>
        protected List<int> m_dontCareUnaccpetQuestList;
        /// <summary>
        /// Built once in the constructor so each tick passes the same delegate to the quest logic
        /// block instead of creating a new one.
        /// </summary>
        protected Func<QuestWaitForAcceptInfo, bool> m_isQuestWaitForAutoAcceptFunc;
        /// <summary>
        /// Left empty, like the controller array below, so the task loads no layers or controllers
        /// and has no view of its own.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Mode name registered with no extra entries in InitlizeBeforeManagerStartIt.
        /// </summary>
        public static string m_questBackgroundUITaskDefault = "QuestBackgroundUITask_Default";
        /// <summary>
        /// These three names tag the queued dialog for each host, and the suitability checks and
        /// the auto-accept filter look them up in the UI manager's queue.
        /// </summary>
        public const string UIActionNameForQuestAcceptDialogSpaceStationUI = "QuestAcceptDialogForSpaceStationUI";
        public const string UIActionNameForQuestAcceptDialogInSpaceUI = "QuestAcceptDialogForInSpaceUI";
        public const string UIActionNameForQuestAcceptDialogBackgroundUI = "QuestAcceptDialogForBackgroundUI";
        public const string TaskName = "QuestBackgroundUITask";
        public const string UIActionNameForSailReportUI = "SailReportUI";
        /// <summary>
        /// Looked up with false as the second lookup argument, unlike the other task lookups here,
        /// which pass true.
        /// </summary>
        private const string RebirthUITaskName = "RebirthUITask";

        public QuestBackgroundUITask(string name)
            : base(name)
        {
            this.m_dontCareUnaccpetQuestList = new List<int>();
            this.m_layerDescArray = new UITaskBase.LayerDesc[0];
            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[0];
            this.m_isQuestWaitForAutoAcceptFunc = new Func<QuestWaitForAcceptInfo, bool>(this.IsQuestWaitForAutoAccept);
        }

        /// <summary>
        /// Returns null when the logic block finds no quest that passes IsQuestWaitForAutoAccept.
        /// </summary>
        public QuestWaitForAcceptInfo GetFirstAutoAcceptQuestForQuestAcceptDialog()
        {
            return this.LbQuest.GetFirstWaitingAutoAcceptQuest(this.m_isQuestWaitForAutoAcceptFunc);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Subscribes to accept acknowledgements before the base start runs, and OnStop undoes
            // it, so the don't-care list is updated only while the task is started.
            this.RegisterEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            this.UnregisterEvent();
            base.OnStop();
        }

        /// <summary>
        /// Nothing to refresh, since the task has no layers or controllers.
        /// </summary>
        protected override void UpdateView()
        {
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            base.RegisterModesDefine(m_questBackgroundUITaskDefault, new string[0]);
        }

        protected override void CheckLayerDescArray(List<UITaskBase.LayerDesc> layerDescArray)
        {
        }

        protected override void OnTick()
        {
            // The dialog check runs before the base tick on every tick, which makes this the
            // task's polling loop.
            this.TickForQuestAcceptDialog();
            base.OnTick();
        }

        private void TickForQuestAcceptDialog()
        {
            if (!this.CheckQuestAcceptDialogTickable())
            {
                return;
            }
            this.QuestAcceptDialogHandleIter();
        }

        /// <summary>
        /// Blocks dialogs at moments when one should not appear. In space it blocks only when the
        /// own ship exists and is dead, and a null ship does not block. Outside space it blocks
        /// while the rebirth task is running.
        /// </summary>
        private bool CheckQuestAcceptDialogTickable()
        {
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                if (this.PlayerCtx.SelfShip != null && this.PlayerCtx.SelfShip.IsDead())
                {
                    return false;
                }
            }
            else
            {
                UITaskBase rebirthTask = UIManager.Instance.FindUITaskWithName(RebirthUITaskName, false);
                if (rebirthTask != null && rebirthTask.State == Task.TaskState.Running)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each suitability check returns 0 (this host does not apply, try the next), 1 (applies
        /// but must wait: a dialog is already queued or the host disallows one, so stop for this
        /// tick) or 2 (queue here). For example, docked with the station task running, nothing
        /// queued and the station allowing it gives 2, so the station host gets the dialog and the
        /// later checks are skipped. Any nonzero value other than 1 is treated like 2.
        /// </summary>
        private void QuestAcceptDialogHandleIter()
        {
            // Null means no quest passed the filter, which includes the case where any of the
            // three dialog actions is already queued.
            QuestWaitForAcceptInfo waitAcceptQuestInfo = this.GetFirstAutoAcceptQuestForQuestAcceptDialog();
            if (waitAcceptQuestInfo == null)
            {
                return;
            }

            int suitable = this.IsSpaceStationUISuitableToDealWithQuestAcceptDialog();
            if (suitable == 1)
            {
                return;
            }
            if (suitable != 0)
            {
                this.CreateQuestAcceptDialogUIActionForSpaceStationUI(waitAcceptQuestInfo);
                return;
            }

            suitable = this.IsInSpaceUISuitableToDealWithQuestAcceptDialog();
            if (suitable == 1)
            {
                return;
            }
            if (suitable != 0)
            {
                this.CreateQuestAcceptDialogUIActionForSolarSystemUI(waitAcceptQuestInfo);
                return;
            }

            // Reached only when the station check returned 0 and, in space, the chat task is
            // missing or not running, or the player is outside space.
            suitable = this.IsBackgroundUISuitableToDealWithQuestAcceptDialog();
            if (suitable == 1)
            {
                return;
            }
            if (suitable != 0)
            {
                this.CreateQuestAcceptDialogUIActionForSelf(waitAcceptQuestInfo);
            }
        }

        /// <summary>
        /// Queues a dialog hosted by the space station task. It returns without queuing if that
        /// task is not found, and the item may start only while that task is running.
        /// </summary>
        private void CreateQuestAcceptDialogUIActionForSpaceStationUI(QuestWaitForAcceptInfo waitAcceptQuestInfo)
        {
            UnAcceptedQuestUIInfo questUIInfo = new UnAcceptedQuestUIInfo(waitAcceptQuestInfo);
            SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
            if (spaceStationUITask == null)
            {
                return;
            }
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.QuestAcceptDialogPriority,
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_name = UIActionNameForQuestAcceptDialogSpaceStationUI,
                m_cbOnEnd = () =>
                {
                    // Logs the current tick when the queued dialog ends, tagged for the station
                    // host.
                    Debug.LogWarning("<color=yellow>[弹窗]</color>-空间站-Tick中产生的任务接受对话结束, Ticks: " + Timer.m_currTick);
                },
                m_cbCanStart = () => spaceStationUITask.State == Task.TaskState.Running
            };
            // Assigned after the initializer because the lambda captures item itself, and a local
            // cannot be read inside its own initializer.
            item.m_cbOnStart = () =>
            {
                Debug.LogWarning("<color=yellow>[弹窗]</color>-空间站-Tick中产生的任务接受对话开始, Ticks: " + Timer.m_currTick);
                // Passes a callback that pauses the station task and two that resume it, plus a
                // final bool callback. A false result puts the quest's config id on the don't-care
                // list so the next tick does not offer it again.
                QuestUtilHelper.StartQuestAccpetDilaog(item, questUIInfo,
                    () => spaceStationUITask.Pause(),
                    (int rst, int qid) => spaceStationUITask.Resume(null, null),
                    () => spaceStationUITask.Resume(null, null),
                    (bool res) =>
                    {
                        if (!res)
                        {
                            this.SetDontCareUnacceptQuest(questUIInfo.ConfigId);
                        }
                    });
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        /// <summary>
        /// Same pattern for the in-space host, without pausing it. A result code of 0 in the second
        /// callback fires the accept-quest user guide trigger and makes the chat task show the
        /// related quest message.
        /// </summary>
        private void CreateQuestAcceptDialogUIActionForSolarSystemUI(QuestWaitForAcceptInfo waitAcceptQuestInfo)
        {
            UnAcceptedQuestUIInfo questUIInfo = new UnAcceptedQuestUIInfo(waitAcceptQuestInfo);
            SolarSystemNoticeAndNPCChatUITask solarSystemNoticeAndNpcChatUITask = UIManager.Instance.FindUITaskWithName("SolarSystemNoticeAndNPCChatUITask", true) as SolarSystemNoticeAndNPCChatUITask;
            if (solarSystemNoticeAndNpcChatUITask == null)
            {
                return;
            }
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.QuestAcceptDialogPriority,
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_name = UIActionNameForQuestAcceptDialogInSpaceUI,
                m_cbOnEnd = () =>
                {
                    Debug.LogWarning("[弹窗]-太空-Tick中产生的任务接受对话结束, Ticks: " + Timer.m_currTick);
                },
                m_cbCanStart = () => solarSystemNoticeAndNpcChatUITask.State == Task.TaskState.Running
            };
            item.m_cbOnStart = () =>
            {
                Debug.LogWarning("[弹窗]-太空-Tick中产生的任务接受对话开始, Ticks: " + Timer.m_currTick);
                QuestUtilHelper.StartQuestAccpetDilaog(item, questUIInfo, null,
                    (int rst, int qid) =>
                    {
                        if (rst == 0)
                        {
                            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_AcceptQuest, new object[0]);
                            solarSystemNoticeAndNpcChatUITask.ShowRelativeQuestMsg();
                        }
                    },
                    null,
                    (bool res) =>
                    {
                        if (!res)
                        {
                            this.SetDontCareUnacceptQuest(questUIInfo.ConfigId);
                        }
                    });
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        /// <summary>
        /// Fallback host: this task itself, gated on its own running state, passing only the final
        /// bool callback.
        /// </summary>
        private void CreateQuestAcceptDialogUIActionForSelf(QuestWaitForAcceptInfo waitForAcceptInfo)
        {
            UnAcceptedQuestUIInfo questUIInfo = new UnAcceptedQuestUIInfo(waitForAcceptInfo);
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.QuestAcceptDialogPriority,
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_name = UIActionNameForQuestAcceptDialogBackgroundUI,
                m_cbOnEnd = () =>
                {
                    Debug.LogWarning("[弹窗]-BGWatchingUITask-Tick中产生的任务接受对话结束, Ticks: " + Timer.m_currTick);
                },
                m_cbCanStart = () => this.State == Task.TaskState.Running
            };
            item.m_cbOnStart = () =>
            {
                Debug.LogWarning("[弹窗]-BGWatchingUITask-Tick中产生的任务接受对话开始, Ticks: " + Timer.m_currTick);
                QuestUtilHelper.StartQuestAccpetDilaog(item, questUIInfo, null, null, null,
                    (bool res) =>
                    {
                        if (!res)
                        {
                            this.SetDontCareUnacceptQuest(questUIInfo.ConfigId);
                        }
                    });
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        protected void RegisterEvent()
        {
            // Subscribes unconditionally, so PlayerCtx must be available when the task starts.
            this.PlayerCtx.EventOnQuestAcceptAck += new Action<int, int>(this.OnQuestAcceptAck);
        }

        protected void UnregisterEvent()
        {
            if (this.PlayerCtx != null)
            {
                // Removal with a new delegate works because delegate equality compares target and
                // method.
                this.PlayerCtx.EventOnQuestAcceptAck -= new Action<int, int>(this.OnQuestAcceptAck);
            }
        }

        /// <summary>
        /// Adds the id only if it is absent, so the list never holds duplicates.
        /// </summary>
        private void SetDontCareUnacceptQuest(int questId)
        {
            if (!this.m_dontCareUnaccpetQuestList.Contains(questId))
            {
                this.m_dontCareUnaccpetQuestList.Add(questId);
            }
        }

        /// <summary>
        /// Does nothing when the id is absent.
        /// </summary>
        private void RemoveQuestFromDontCareUnacceptQuest(int questId)
        {
            this.m_dontCareUnaccpetQuestList.Remove(questId);
        }

        private bool IsDontCareUnacceptQuest(int questId)
        {
            return this.m_dontCareUnaccpetQuestList.Contains(questId);
        }

        /// <summary>
        /// Returns 0 if the station task is missing or not running. Otherwise returns 1 when a
        /// station dialog is already queued or the station disallows one, and 2 when the station
        /// allows one.
        /// </summary>
        private int IsSpaceStationUISuitableToDealWithQuestAcceptDialog()
        {
            SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
            if (spaceStationUITask != null && spaceStationUITask.State == Task.TaskState.Running)
            {
                if (UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogSpaceStationUI))
                {
                    return 1;
                }
                return spaceStationUITask.IsAllowToTriggerQuestAcceptDialog() ? 2 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 outside space or when the chat task is missing or not running. Otherwise it
        /// applies the same already-queued and allow checks as the station version.
        /// </summary>
        private int IsInSpaceUISuitableToDealWithQuestAcceptDialog()
        {
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SolarSystemNoticeAndNPCChatUITask chatUITask = UIManager.Instance.FindUITaskWithName("SolarSystemNoticeAndNPCChatUITask", true) as SolarSystemNoticeAndNPCChatUITask;
                if (chatUITask != null && chatUITask.State == Task.TaskState.Running)
                {
                    if (UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogInSpaceUI))
                    {
                        return 1;
                    }
                    return chatUITask.IsAllowToTriggerQuestAcceptDialog() ? 2 : 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// In space this always returns 2. Outside space a running rebirth task or a missing
        /// station task gives 1. A running station task repeats the station checks, and a station
        /// task that exists but is not running falls through to 2.
        /// </summary>
        private int IsBackgroundUISuitableToDealWithQuestAcceptDialog()
        {
            if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                RebirthUITask rebirthUITask = UIManager.Instance.FindUITaskWithName(RebirthUITaskName, false) as RebirthUITask;
                if (rebirthUITask != null && rebirthUITask.State == Task.TaskState.Running)
                {
                    return 1;
                }
                SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
                if (spaceStationUITask == null)
                {
                    return 1;
                }
                if (spaceStationUITask.State == Task.TaskState.Running)
                {
                    if (UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogSpaceStationUI))
                    {
                        return 1;
                    }
                    return spaceStationUITask.IsAllowToTriggerQuestAcceptDialog() ? 2 : 1;
                }
            }
            return 2;
        }

        /// <summary>
        /// A quest qualifies only if it is not on the don't-care list, the logic block reports it
        /// acceptable, and none of the three dialog actions is queued. The single-accept check is
        /// requested only for quests whose config does not allow multiple accepts.
        /// </summary>
        private bool IsQuestWaitForAutoAccept(QuestWaitForAcceptInfo questInfo)
        {
            if (this.IsDontCareUnacceptQuest(questInfo.m_questId))
            {
                return false;
            }
            // The error code is ignored; only the boolean result decides.
            int errCode;
            bool checkSingleAccept = !this.IsQuestCanMultyAccept(questInfo.m_questId);
            if (!this.LbQuest.IsQuestAcceptable(questInfo.m_questId, out errCode, true, true, checkSingleAccept, questInfo.m_level, questInfo.m_sceneSolarSystemId))
            {
                return false;
            }
            return !UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogBackgroundUI)
                && !UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogInSpaceUI)
                && !UIManager.Instance.IsUIActionQueueItemExist(UIActionNameForQuestAcceptDialogSpaceStationUI);
        }

        private bool IsQuestCanMultyAccept(int questId)
        {
            // Reads the multi-accept flag from the quest's config entry, which is dereferenced
            // directly.
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId).MultiAccept;
        }

        /// <summary>
        /// A nonzero result leaves the list unchanged. On 0 the processing quest is found by
        /// instance id, and its quest id is removed from the don't-care list so it can be offered
        /// again later.
        /// </summary>
        private void OnQuestAcceptAck(int result, int instanceId)
        {
            if (result != 0)
            {
                return;
            }
            LBProcessingQuestBase processingQuest = this.PlayerCtx.GetLBQuest().GetProcessingQuestByInstanceId(instanceId);
            if (processingQuest != null)
            {
                this.RemoveQuestFromDontCareUnacceptQuest(processingQuest.GetQuestId());
            }
        }

        /// <summary>
        /// Resolved from GameManager on every access. It yields null when the context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LogicBlockQuestClient LbQuest
        {
            get
            {
                return this.PlayerCtx.GetLBQuest();
            }
        }

        /// <summary>
        /// Looks the task up by TaskName in the UI manager each time, and is null if no task with
        /// that name is found or it is not of this type.
        /// </summary>
        public static QuestBackgroundUITask Instance
        {
            get
            {
                return UIManager.Instance.FindUITaskWithName(TaskName, true) as QuestBackgroundUITask;
            }
        }

        /// <summary>
        /// Returns the empty array built in the constructor, and UICtrlDescArray below does the
        /// same for controllers.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }
    }
}
