/*
 * Static helpers for character-related UI: they turn avatar ids into icon resource paths via the
 * NPC talker config, colour quest level labels and gate quest actions by comparing the required
 * level with the current player level, build guild-prefixed player names, format criminal levels
 * and map chip property categories to localized area names. Player data comes from the game
 * manager's player context, cast to the project's context type on every access, so it yields null
 * when that cast fails.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public static class CharacterUIHelper
    {
        /// <summary>
        /// Number of levels above the player's own level that a required level may reach before it
        /// is treated as too high; shared by SetTaskLevelState and CheckTaskIsNeedPrompted.
        /// </summary>
        private const int IntervalLevel = 5;

        static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }

        public static string GetCircularIconFromAvatarId(int avatarId)
        {
            // Avatar id 0 falls back to id 1; a missing config or an empty ResPath yields null
            // instead of a path.
            if (avatarId == 0)
            {
                avatarId = 1;
            }
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
            if (config != null && !string.IsNullOrEmpty(config.ResPath))
            {
                string resPathPrefix = "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/";
                return CommonLogicUtil.GetCircularIconSpriteResFullPath(resPathPrefix, config.ResPath);
            }

            return null;
        }

        public static string GetSquareIconFromAvatarId(int avatarId)
        {
            if (avatarId == 0)
            {
                avatarId = 1;
            }
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
            if (config != null && !string.IsNullOrEmpty(config.ResPath))
            {
                string resPathPrefix = "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/";
                return CommonLogicUtil.GetSquareIconSpriteResFullPath(resPathPrefix, config.ResPath);
            }

            return null;
        }

        /// <summary>
        /// Appends one square-icon path per config entry to the caller's list without clearing it,
        /// and without skipping entries with an empty ResPath as GetSquareIconFromAvatarId does.
        /// </summary>
        public static void GetAllCharacterSquareIcon(List<string> resPaths)
        {
            var allNpcTalkRes = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcTalkerResInfo();
            foreach (var npcTalkRes in allNpcTalkRes)
            {
                string resPathPrefix = "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/";
                string resPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(resPathPrefix, npcTalkRes.Value.ResPath);
                resPaths.Add(resPath);
            }
        }

        public static void SetTaskLevelState(CommonUIStateController stateController, int needLevel)
        {
            int playerLevel = PlayerCtx.GetLBCharacter().GetLevel();
            // With player level 10, a needLevel of 16 or more is Red, 9 or less is Green, and 10
            // through 15 is White.
            if (needLevel > playerLevel + IntervalLevel)
            {
                stateController.SetToUIStateExtra("Red", false, true, null);
            }
            else if (needLevel < playerLevel)
            {
                stateController.SetToUIStateExtra("Green", false, true, null);
            }
            else
            {
                stateController.SetToUIStateExtra("White", false, true, null);
            }
        }


        public static void CheckTaskIsNeedPrompted(int needLevel, string msgBoxString, QuestType type, Action taskAction)
        {
            int playerLevel = PlayerCtx.GetLBCharacter().GetLevel();
            // Science exploration quests never prompt; for other quests above the level margin,
            // taskAction runs from the message box callback instead of immediately, and a null
            // taskAction is skipped on either path.
            if (needLevel > playerLevel + IntervalLevel && type != QuestType.QuestType_ScienceExplore)
            {
                Debug.Log("<color=red>提示任务等级过高Msg</color>");
                MsgBoxUITask.ShowMsgBox(msgBoxString, true, () =>
                {
                    if (taskAction != null)
                    {
                        taskAction();
                    }
                });
            }
            else
            {
                Debug.Log("<color=red>不需要提示任务等级过高</color>");
                if (taskAction != null)
                {
                    taskAction();
                }
            }
        }

        public static void CollectAllResForPlayer(PlayerSimplestInfo player, List<string> resList)
        {
            // Adds exactly two entries; the icon entry can be null when the avatar config or its
            // ResPath is missing.
            resList.Add(GetSquareIconFromAvatarId(player.m_avatarId));
            resList.Add(NpcUIHelper.GetNpcProfessionIconResPath(player.m_profession));
        }

        public static string GetPlayerFullName(string playerName, string guildCode)
        {
            if (!string.IsNullOrEmpty(guildCode))
            {
                // A guild code "ABC" and name "Pilot" give "[ABC]Pilot"; a null or empty code
                // returns the name unchanged.
                return string.Format("[{0}]{1}", guildCode, playerName);
            }

            return playerName;
        }

        public static string GetCurrentPlayerFullName()
        {
            // Returns an empty string when no project player context is available; the guild
            // prefix follows the same format as GetPlayerFullName and is added only when the guild
            // exists and has a non-empty code.
            if (PlayerCtx == null)
            {
                return string.Empty;
            }
            if (PlayerCtx.GetLBGuild() != null && !string.IsNullOrEmpty(PlayerCtx.GetLBGuild().GetGuildCodeName()))
            {
                return
                    string.Format("[{0}]{1}", PlayerCtx.GetLBGuild().GetGuildCodeName(), PlayerCtx.m_playerName);
            }

            return PlayerCtx.m_playerName;
        }

        public static string GetCriminalLevelStr(float criminalLevel)
        {
            // Subtracts 0.05 and clamps at zero before one-decimal formatting: 1.25 becomes 1.2
            // and shows "1.2", while 0.03 becomes 0 and shows "0.0".
            var newLevel = criminalLevel - 0.05f;

            return string.Format("{0:0.0}", newLevel > 0f ? newLevel : 0f);
        }

        public static void PlayCaptainGreetingAudio(LBStaticHiredCaptain captain)
        {
            // Returns without doing anything for a null captain or for one whose resource id has
            // no talker config; otherwise any playing NPC speech audio is stopped.
            if (captain == null)
                return;
            int captainResId = captain.GetResId();
            var captainRes = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captainResId);
            if (captainRes == null)
            {
                return;
            }

            GameManager.Instance.AudioManager.StopAudio(EllaLio.ZendaNex.Runtime.AudioType.NpcSpeech, null);
        }

        public static void PlayCaptainLeaveTalkAudio(LBStaticHiredCaptain captain)
        {
            // Same checks and the same NPC speech stop as PlayCaptainGreetingAudio.
            if (captain == null)
                return;
            int captainResId = captain.GetResId();
            var captainRes = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captainResId);
            if (captainRes == null)
            {
                return;
            }
            GameManager.Instance.AudioManager.StopAudio(EllaLio.ZendaNex.Runtime.AudioType.NpcSpeech, null);
        }

        public static string GetChipAreaName(PropertyCategory category)
        {
            // Attack maps to the top slot area, Drive to right, Defence to bottom and Electron to
            // left; any other category yields an empty string.
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    return StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_ChipSlotAreaTop);
                case PropertyCategory.PropertyCategory_Drive:
                    return StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_ChipSlotAreaRight);
                case PropertyCategory.PropertyCategory_Defence:
                    return StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_ChipSlotAreaBottom);
                case PropertyCategory.PropertyCategory_Electron:
                    return StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_ChipSlotAreaLeft);
                default:
                    return string.Empty;
            }
        }

        public static string GetSkillTreeArtResFullPath(string resPrefix, string confResPath)
        {
            // Passes the caller's prefix and config path straight through to the shared utility.
            return CommonLogicUtil.GetSkillTreeArtResFullPath(resPrefix, confResPath);
        }
    }
}
