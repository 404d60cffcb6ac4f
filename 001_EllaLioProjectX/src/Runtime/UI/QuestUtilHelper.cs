/*
 * Runs the client side of quest acceptance and completion dialogs. It checks the player's location
 * against a quest's NPC, sends accept, random-quest accept, faction-credit accept and
 * completion-confirm requests as network tasks, and opens NPC dialogs once replies arrive. Every
 * request starts with Start(null, null), and every result reaches the caller later through the
 * Action callbacks they pass in. Each EventOnStop handler returns early on a network error without
 * calling the caller's callback, and shows an error-code tip window when the server result is
 * nonzero. Player state is read from the global GameManager player context on each call.
 */
using System;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Static helpers with no fields, so every method works only from its arguments and the current
    /// player context.
    /// </summary>
    public class QuestUtilHelper
    {    
        /// <summary>
        /// 空间站内, 当前条件满足, 直接弹完成任务对话
        /// </summary>
        static public bool TryStartAutoCompleteQuestDialogInStation(int questInstanceId, Action<bool> onDlgEndAction=null)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Completion dialogs are offered only while docked. In space the method returns false
            // before any NPC lookup, because IsQuestCanPopDlgCompleteInCurrStation does not check
            // this itself.
            if (playerCtx.GetLBCharacter().IsInSpace())
            {
                return false;
            }
            if (!IsQuestCanPopDlgCompleteInCurrStation(questInstanceId))
            {
                return false;
            }

            // The quest is fetched again because the check above returns only a bool. That check
            // already found it non-null, so StartQuestTalkDialogTask receives an existing
            // processing quest.
            var proQuest = playerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
            // Returns true once the request is started, not when the dialog ends; the dialog
            // outcome arrives later through onDlgEndAction.
            StartQuestTalkDialogTask(proQuest, onDlgEndAction);
            return true;
        }

        /// <summary>
        /// 当前任务是否条件满足直接弹完成对话
        /// </summary>
        static public bool IsQuestCanPopDlgCompleteInCurrStation(int questInstanceId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            //任务是否在身上
            var proQuest = playerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
            if (proQuest == null)
            {
                return false;
            }
            // Quests that do not need an automatically launched NPC dialog to complete return
            // false here.
            if (proQuest.CheckNeedAutoLaunchNpcDialogToComplete() == false)
            {
                return false;
            }
            var completeNpcDNId = proQuest.GetCompleteCondNpcDNId();
            if (completeNpcDNId == null)
            {
                return false;
            }

            // Both the solar system ID and the station ID must match the character's location.
            // Being in the same system but at another station returns false.
            if (completeNpcDNId.SolarSystemId == playerCtx.GetLBCharacter().GetSolarSystemId() &&
                completeNpcDNId.SpaceStationId == playerCtx.GetLBCharacter().GetSpaceStationId())
            {
                var npc = playerCtx.GetLBStationContext().GetNpcTalker(completeNpcDNId.NpcId);
                if (npc != null)
                {
                    return true;
                }
                else
                {
                    // The location matches, but the station context has no talker with that NPC
                    // ID. This is logged and the method still returns false.
                    Debug.LogError($"当前空间站不存在ID为{completeNpcDNId.NpcId}的NPC 太阳系id:{completeNpcDNId.SolarSystemId},空间站id:{completeNpcDNId.SpaceStationId}");
                }                                
            }
            return false;
        }

        static public void StartQuestTalkDialogTask(LBProcessingQuestBase proQuest, Action<bool> onDlgEndAction)
        {
            // Captured before the request so the stop handler can match dialog options to this
            // quest and log against its config ID.
            var proQuestInstanceId = proQuest.GetInstanceId();
            var completeNpcDNId = proQuest.GetCompleteCondNpcDNId();
            if (completeNpcDNId == null)
            {
                // Without a completion NPC no request is sent, and the caller is told false at
                // once.
                if (onDlgEndAction != null)
                {
                    onDlgEndAction(false);
                }
                return;
            }
            var npcId = completeNpcDNId.NpcId;
            var questConfId = proQuest.GetConfInfo().ID;
            var stationTask = new InStationNpcDialogStartReqNetTask(npcId);
            stationTask.EventOnStop += (Task task) =>
            {
                var dlgReq = task as InStationNpcDialogStartReqNetTask;
                if (dlgReq.IsNetworkError)
                {
                    return;
                }
                // Zero means the server opened the dialog; any other value is an error code shown
                // to the player.
                if (dlgReq.StartNpcDialogReqResult == 0)
                {
                    // The option list is scanned for the quest-condition option whose P1 equals
                    // this quest's instance ID, and its P2 is handed to the completion dialog. If
                    // no option matches, no dialog opens and onDlgEndAction is never called.
                    foreach (var optItem in dlgReq.DialogInfo.OptList)
                    {
                        if (optItem.OptType == NpcDialogOptType.QuestCondDialog)
                        {
                            if (optItem.P1 == proQuestInstanceId)
                            {
                                SimpleNpcDialogUITask.ShowQuestTalkToCompleteDialog(
                                    proQuestInstanceId,
                                    optItem.P2,
                                    (result) =>
                                    {
                                        if (onDlgEndAction != null)
                                        {
                                            // Reports true whenever the completion dialog closes,
                                            // ignoring the result value the dialog passes.
                                            onDlgEndAction(true);
                                        }
                                    });
                                // Only the first matching option opens a dialog.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(dlgReq.StartNpcDialogReqResult, true);
                    Debug.LogError($"[任务]-{questConfId}: 任务完成对话, NpcId: {npcId}, 错误码: {dlgReq.StartNpcDialogReqResult}");
                    if (onDlgEndAction != null)
                    {
                        onDlgEndAction(false);
                    }
                }
            };
            stationTask.Start(null, null);
        }

        /// <summary>
        /// Accept request reduced to a success flag. The callback gets true only when
        /// AcceptQuestResult is 0; a nonzero code shows a tip and passes false, and a network error
        /// calls nothing.
        /// </summary>
        static public void SendQuestAcceptNetReq(UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, Action<bool> onEndAction)
        {
            var task = new QuestAcceptReqNetTask(unAcceptedQuestUIInfo.ConfigId, unAcceptedQuestUIInfo.FactionId, unAcceptedQuestUIInfo.SceneSolarSystemId, unAcceptedQuestUIInfo.Level);
            task.EventOnStop += (Task tsk) =>
            {
                var acceptTask = tsk as QuestAcceptReqNetTask;
                if (acceptTask.IsNetworkError)
                {
                    return;
                }
                if (acceptTask.AcceptQuestResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(acceptTask.AcceptQuestResult, true);
                }
                if (onEndAction != null)
                {
                    onEndAction(acceptTask.AcceptQuestResult == 0);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Same request as the bool overload, but the callback receives the raw result code and the
        /// quest instance ID, so callers can test the code themselves.
        /// </summary>
        static public void SendQuestAcceptNetReq(UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, Action<int, int> onEndAction)
        {
            var task = new QuestAcceptReqNetTask(unAcceptedQuestUIInfo.ConfigId, unAcceptedQuestUIInfo.FactionId, unAcceptedQuestUIInfo.SceneSolarSystemId, unAcceptedQuestUIInfo.Level);
            task.EventOnStop += (Task tsk) =>
            {
                var acceptTask = tsk as QuestAcceptReqNetTask;
                if (acceptTask.IsNetworkError)
                {
                    return;
                }
                if (acceptTask.AcceptQuestResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(acceptTask.AcceptQuestResult, true);
                }
                if (onEndAction != null)
                {
                    onEndAction(acceptTask.AcceptQuestResult, acceptTask.QuestInstanceId);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Same flow as the int overload, but it sends a FactionCreditQuestAcceptReqNetTask built
        /// from the same four fields.
        /// </summary>
        static public void SendFactionCreditQuestAcceptReq(UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, Action<int, int> onEndAction)
        {
            var task = new FactionCreditQuestAcceptReqNetTask(
                unAcceptedQuestUIInfo.ConfigId, unAcceptedQuestUIInfo.FactionId, unAcceptedQuestUIInfo.SceneSolarSystemId, unAcceptedQuestUIInfo.Level);
            task.EventOnStop += (Task tsk) =>
            {
                var acceptTask = tsk as FactionCreditQuestAcceptReqNetTask;
                if (acceptTask.IsNetworkError)
                {
                    return;
                }
                if (acceptTask.AcceptQuestResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(acceptTask.AcceptQuestResult, true);
                }
                if (onEndAction != null)
                {
                    onEndAction(acceptTask.AcceptQuestResult, acceptTask.QuestInstanceId);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Decides whether the quest's accept NPC can be reached from the player's position. It
        /// writes that NPC, possibly null, to npc on every path.
        /// </summary>
        static public bool IsCanAcceptQuestByNpc(int questId, out NpcDNId npc)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var questConfInfo = ConfigDataLoader.GetConfigDataQuestInfo(questId);
            npc = QuestUIHelper.GetQuestAcceptNpcDNId(questConfInfo);
            // No NPC, a global link, or a non-positive solar system or station ID means there is
            // no location limit, so the quest counts as acceptable.
            if (npc == null || npc.IsGlobalLink || npc.SolarSystemId <= 0 || npc.SpaceStationId <= 0)
            {
                return true;
            }
            // Otherwise the player must be docked at that exact station. For example, an NPC at
            // system 3, station 7 is acceptable only when docked with CurrSolarSystemId 3 and
            // station ID 7.
            if (!playerCtx.GetLBCharacter().IsInSpace() &&
                npc.SolarSystemId == playerCtx.CurrSolarSystemId &&
                npc.SpaceStationId == playerCtx.CurrClentSpaceStationContext.SpaceStationID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Quests whose AcceptNpcDialogStart is 0 are accepted straight away with no dialog, between
        /// onStart and onAcceptAction as a dialog's accept is (the action plan's list takes the
        /// accepted quest from onAcceptAction). Otherwise the AcceptDialogDelay flag picks the
        /// order: without it, the dialog is shown first and does the accepting; with it, the quest
        /// is accepted first and the dialog comes after. uiActionItem.OnEnd is called on every path
        /// that completes, so the UI queue moves on.
        /// </summary>
        static public void StartQuestAccpetDilaog(UIManager.UIActionQueueItem uiActionItem, UnAcceptedQuestUIInfo unAcceptQuestInfo, 
            Action onStart, Action<int, int> onAcceptAction, Action onRefuseAction, Action<bool> onProcessNormalEnd = null)
        {
            var unAcceptedQuestConfInfo = unAcceptQuestInfo.ConfigInfo;
            if (unAcceptedQuestConfInfo.AcceptNpcDialogStart == 0)
            {
                if (onStart != null)
                {
                    onStart();
                }
                // The accept request is sent directly, and the result code and instance ID from
                // the int overload pass straight through to the callbacks.
                SendQuestAcceptNetReq(unAcceptQuestInfo, (int rst, int questInsId) =>
                {
                    if (onProcessNormalEnd != null)
                    {
                        onProcessNormalEnd(rst == 0);
                    }
                    if (onAcceptAction != null)
                    {
                        onAcceptAction(rst, questInsId);
                    }
                    if (uiActionItem != null)
                    {
                        uiActionItem.OnEnd();
                    }
                });
            }
            else
            {
                var isAcceptDialogDelay = LBProcessingQuestBase.CheckQuestFlag(unAcceptedQuestConfInfo, QuestFlag.QuestFlag_AcceptDialogDelay);
                if (!isAcceptDialogDelay)
                {
                    if (onStart != null)
                    {
                        onStart();
                    }
                    // Here the dialog performs the accept. Its result goes to the first callback,
                    // and a refusal goes to the second.
                    QuestAcceptDialogUITask.ShowNormalQuestAcceptDialog(
                        null,
                        unAcceptQuestInfo,
                        (rst, questInsId) =>
                        {
                            if (onProcessNormalEnd != null)
                            {
                                onProcessNormalEnd(rst == 0);
                            }
                            if (onAcceptAction != null)
                            {
                                onAcceptAction(rst, questInsId);
                            }
                            if (uiActionItem != null)
                            {
                                uiActionItem.OnEnd();
                            }
                        },
                        () =>
                        {
                            if (onProcessNormalEnd != null)
                            {
                                // A refusal counts as an unsuccessful end for onProcessNormalEnd.
                                onProcessNormalEnd(false);
                            }
                            if (onRefuseAction != null)
                            {
                                onRefuseAction();
                            }
                            if (uiActionItem != null)
                            {
                                uiActionItem.OnEnd();
                            }
                        },
                    isNeedGreetingAudio: true);
                }
                else
                {
                    // onStart runs only after the accept reply arrives, and the dialog opens
                    // whether or not the accept succeeded. On a network error neither happens, and
                    // OnEnd is not reached.
                    SendQuestAcceptNetReq(unAcceptQuestInfo, (bool result) =>
                    {
                        if (onStart != null)
                        {
                            onStart();
                        }
                        // The refuse callback is null here, so onRefuseAction is not called on
                        // this path.
                        QuestAcceptDialogUITask.ShowNormalQuestAcceptDialog(
                            null,
                            unAcceptQuestInfo,
                            (rst, questInsId) =>
                            {
                                if (onProcessNormalEnd != null)
                                {
                                    // Passes the accept request's success flag, not the dialog's
                                    // rst.
                                    onProcessNormalEnd(result);
                                }
                                if (onAcceptAction != null)
                                {
                                    onAcceptAction(rst, questInsId);
                                }
                                if (uiActionItem != null)
                                {
                                    uiActionItem.OnEnd();
                                }
                            },
                            null,
                            isNeedGreetingAudio: true);
                    });
                }
            }
        }
        /// <summary>
        /// Random-quest version of the accept flow. It reports through onEnd(success, instance ID),
        /// with the ID set to 0 on failure or refusal.
        /// </summary>
        static public void StartRandomQuestAcceptDialog(int questId, Action onDialogStart=null, Action<bool,int> onEnd=null)
        {
            var unAcceptedQuestConfInfo = ConfigDataLoader.GetConfigDataQuestInfo(questId);
            if (unAcceptedQuestConfInfo.AcceptNpcDialogStart == 0)
            {
                // With no accept dialog the quest is accepted directly, and onDialogStart is never
                // called.
                SendRandomQuestAcceptNetReq(unAcceptedQuestConfInfo.ID, onEnd);
            }
            else
            {
                // The signal entry shown in the dialog is looked up once, before either branch.
                var lbQuestSignal = GetRandomQuestLBInfo(unAcceptedQuestConfInfo);
                var isAcceptDialogDelay = LBProcessingQuestBase.CheckQuestFlag(unAcceptedQuestConfInfo, QuestFlag.QuestFlag_AcceptDialogDelay);
                if (isAcceptDialogDelay)
                {
                    // With the delay flag the quest is accepted first. The dialog opens only if
                    // the accept succeeded; otherwise onEnd(false, 0) is called.
                    SendRandomQuestAcceptNetReq(unAcceptedQuestConfInfo.ID, (result, questInsId) =>
                    {
                        if (result)
                        {
                            if (onDialogStart != null)
                            {
                                onDialogStart();
                            }
                            QuestAcceptDialogUITask.ShowRandomQuestAcceptDialog(
                                null,
                                lbQuestSignal,
                                (rst, insId) =>
                                {
                                    // Reports true with the dialog's instance ID and ignores rst,
                                    // since the accept has already succeeded.
                                    onEnd?.Invoke(true,insId);
                                },
                                () =>
                                {
                                    onEnd?.Invoke(false,0);
                                },
                                isNeedGreetingAudio: true);
                        }
                        else
                        {
                            onEnd?.Invoke(false,0);
                        }
                    });

                }
                else
                {
                    if (onDialogStart != null)
                    {
                        onDialogStart();
                    }
                    QuestAcceptDialogUITask.ShowRandomQuestAcceptDialog(
                        null,
                        lbQuestSignal,
                        (rst, insId) =>
                        {
                            // Here the dialog performs the accept, so success means rst == 0. For
                            // example, rst 5 gives onEnd(false, 0) and drops the ID.
                            onEnd?.Invoke(rst == 0, rst == 0 ? insId : 0);
                        },
                        () =>
                        {
                            onEnd?.Invoke(false,0);
                        },
                        isNeedGreetingAudio: true);
                }
            }
        }
        /// <summary>
        /// Finds the signal entry for a random quest. Emergency signals are searched by quest
        /// config ID first, then the manual signal lookup is tried; a null config returns null.
        /// </summary>
        static public LBSignalManualQuest GetRandomQuestLBInfo(ConfigDataQuestInfo questConfInfo)
        {
            if (questConfInfo == null)
            {
                return null;
            }
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;            
            var lbSignalList = playerCtx.GetLBSignal().GetEmergencySignalList();
            var lbQuestSignalInfo = lbSignalList.Cast<LBSignalManualQuest>().FirstOrDefault(emergencySingal =>
            {
                return emergencySingal.GetQuestInfo().ID == questConfInfo.ID;
            });
            if (lbQuestSignalInfo == null)
            {
                // The as cast yields null if the manual signal is not an LBSignalManualQuest, so
                // callers can still receive null.
                lbQuestSignalInfo = playerCtx.GetLBSignal().GetManualSignalByQuestId(questConfInfo.ID) as LBSignalManualQuest;
            }
            return lbQuestSignalInfo;
        }

        static public void SendRandomQuestAcceptNetReq(int questId, Action<bool,int> onEndAction)
        {
            // The quest ID is sent to the request as a ulong.
            var task = new RandomQuestAcceptReqNetTask((ulong)questId);
            task.EventOnStop += (Task tsk) =>
            {
                var acceptTask = tsk as RandomQuestAcceptReqNetTask;
                if (acceptTask.IsNetworkError)
                {
                    return;
                }
                if (acceptTask.AcceptQuestResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(acceptTask.AcceptQuestResult, true);
                }
                if (onEndAction != null)
                {
                    // Success means AcceptQuestResult is 0; the instance ID comes from
                    // ProcessingQuestInstanceId.
                    onEndAction(acceptTask.AcceptQuestResult == 0, acceptTask.ProcessingQuestInstanceId);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Sends a confirm request for each processing quest that is waiting for completion
        /// confirmation and is set to auto-confirm.
        /// </summary>
        static public void ConfirmProcessingWaitConfirmQuests(UITaskBase blockUITask=null)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
            {
                return;
            }
            var pendingProQuestList = playerCtx.GetLBQuest().GetProcessingQuestList();
            foreach (var proQuest in pendingProQuestList)
            {
                if (proQuest.IsCompleteWaitConfirm() && playerCtx.GetLBQuest().IsQuestAutoComfirmComplete(proQuest.GetInstanceId()))
                {
                    var confirmReq = new QuestCompleteComfirmReqTask(proQuest.GetInstanceId());
                    // Requests start with no stop handler, so their results are not observed here
                    // and no tip is shown.
                    confirmReq.Start(null, null);
                }
            }
        }
    }
}
