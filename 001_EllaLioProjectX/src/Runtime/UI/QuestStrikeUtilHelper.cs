/*
 * Moves the player from a quest UI to the space-station screen. It pauses the calling UI task,
 * shows a tip naming the NPC who completes the given processing quest, and then starts
 * SpaceStationUITask.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestStrikeUtilHelper
    {
        public static void OpenSpaceStationUITask(UITaskBase srcTask, int questInstanceId)
        {
            // The caller is paused first. If the new task fails to start, input on srcTask is
            // re-enabled below so the caller still accepts input.
            srcTask.Pause();
            PlayerContext.ProjectXPlayerContext playerContext =
                GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // The instance id must belong to a quest that is currently processing. The quest's
            // completion-condition NPC and its env type pick the talker whose name is shown.
            var quest = playerContext.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
            ClientConfigDataLoader configDataLoader =
                GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var sTableValue =
                stringTableManager.GetStringInDefaultStringTable(
                    configDataLoader.GetConfigDataStringTable(
                        (int) StringTableId.StringTableId_DefaultGlobalStringID_MainTaskStart).ValueStrKey);
            var dnId = quest.GetCompleteCondNpcDNId();
            bool createByLogic = false;
            var datainfo =
                NPCChatHelper.GetNpcTalkerInfoByNpcDNId(dnId, out createByLogic, quest.GetConfInfo().EnvTypeId);
            string sName = NPCChatHelper.GetNpcNameByTalkerInfo(datainfo, createByLogic);
            // The string-table value is used as a format string, and the NPC name fills its {0}
            // slot.
            var sContent = string.Format(sTableValue, sName);
            TipWindowUITask.ShowTipWindow(sContent);

            UITaskBase uiTask = UIManager.Instance.StartUITask(new UIIntent("SpaceStationUITask", null), true, true, null, null) as
                SpaceStationUITask;
            if (uiTask == null)
            {
                Debug.Log("SpaceStationUITask start fail");
                srcTask.EnableUIInput(true);
            }
        }
    }
}
