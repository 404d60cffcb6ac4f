/*
 * Answers the NPC dialogue UI's questions from config data: dialog audio path, display time,
 * remote flag, emotion, talker record, name, text, and head and body icon paths. It also plays NPC
 * and hired-captain voice lines. Most lookups return string.Empty, null, false or a default value
 * when a record is missing, and never throw for that case. Talker resolution is built on
 * GetNpcTalkerInfoByNpcDNId. That method remaps a three-part NPC id through the player's quest
 * logic block and reads the global config table for solar system 0, or the GDB loader otherwise.
 * GetNpcTalkerInfoForDialog and GetNpcConfigIdForDialog wrap it in ordered fallbacks.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NPCChatHelper
    {
        /// <summary>
        /// The explicit 0 on the first member makes the remaining members 1, 2 and 3, so reordering
        /// them changes their numeric values.
        /// </summary>
        public enum DialogParamType
        {
            PlayerName = 0,
            NpcTalkerName,
            SolarSystemName,
            EnvCustomString,
        }

        /// <summary>
        /// One shared generator used by the three audio methods, so each pick advances a single
        /// sequence rather than creating a new seed per call.
        /// </summary>
        private static Random m_random = new Random();

        #region Public Method

        /// <summary>
        /// 根据对话Id查找音频路径
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public static string GetDialogAudioResPathById(int dialogId)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo == null)
            {
                return string.Empty;
            }
            // A missing record and an empty configured path both come back as string.Empty, so
            // callers need to test for only one value.
            if (string.IsNullOrEmpty(dialogInfo.AudioRsePath))
            {
                return string.Empty;
            }
            return dialogInfo.AudioRsePath;
        }

        /// <summary>
        /// 根据对话Id查找持续时间
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public static float GetDialogDuringTime(int dialogId, out bool isAutoClose)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo != null)
            {
                // DuringTime is stored in milliseconds. For example, 2500 gives 2.5 seconds with
                // isAutoClose true, while 0 gives 0 seconds with isAutoClose false, meaning the
                // dialog does not close by itself.
                isAutoClose = !(dialogInfo.DuringTime == 0);
                return dialogInfo.DuringTime/1000f;
            }
            // A missing record is logged as an error and yields the same result as a zero
            // duration.
            Logger.LogError("{0}'s dialogInfo == null", dialogId);
            isAutoClose = false;
            return 0;
        }

        public static bool GetIsRemoteNpc(int dialogId)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo == null)
            {
                return false;
            }
            return dialogInfo.IsRemoteNpc;
        }

        public static NpcEmotionType GetNpcEmotion4DialogId(int dialogId)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo == null)
            {
                return NpcEmotionType.NpcEmotionType_Default;
            }
            return dialogInfo.Emotion;
        }

        /// <summary>
        /// 根据DNId查找Npc的对话信心
        /// </summary>
        /// <param name="npcDnId"></param>
        /// <param name="isGlobalNpc"></param>
        /// <returns></returns>
        public static ConfigDataNpcTalkerInfo GetNpcTalkerInfoByNpcDNId(NpcDNId npcDnId, out bool isGlobalNpc,
            int questEnvTypeId = 0)
        {
            // Preset to false so that every return path, including the final null, leaves the out
            // value assigned. Only the global-table branches set it to true.
            isGlobalNpc = false;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A nonzero solar system id, including -1, is first remapped by the quest logic block
            // using questEnvTypeId. If the real id is (0, 0, 42), config talker 42 is returned
            // with isGlobalNpc true. If it is (5, 3, 42), the GDB loader is asked. Any remapped
            // NpcId of 0 falls through to null.
            if (npcDnId.SolarSystemId != 0)
            {
                var realDnId = playerCtx.GetLBQuest().GetRealNpcDNIdWithEnv(npcDnId.SolarSystemId,
                    npcDnId.SpaceStationId, npcDnId.NpcId, questEnvTypeId);

                if (realDnId.SolarSystemId == 0)
                {
                    if (realDnId.NpcId != 0)
                    {
                        isGlobalNpc = true;
                        return ConfigDataLoader.GetConfigDataNpcTalkerInfo(realDnId.NpcId);
                    }
                }
                else
                {
                    if (realDnId.NpcId != 0)
                    {
                        return GDBDataLoader.GetNpcTalkerInfoWithNpcDNId(realDnId);
                    }
                }
            }
            else
            {
                // Solar system 0 marks a global NPC, which is read straight from the config table
                // without any quest remapping.
                if (npcDnId.NpcId != 0)
                {
                    isGlobalNpc = true;
                    return ConfigDataLoader.GetConfigDataNpcTalkerInfo(npcDnId.NpcId);
                }
            }
            // Reached when the original or remapped NpcId is 0; isGlobalNpc is still false here.
            return null;
        }

        /// <summary>
        /// 根据DialogId查找Npc的对话信心
        /// 如果对话对应了替换Dnid，则用替换npc，否则用传入的dnid或者dialogid配置的替换npc
        /// 如果所有规则都找不到，则返回默认的Npc
        /// </summary>
        /// <param name="dialogId"></param>
        /// <param name="isGlobalNpc"></param>
        /// <returns></returns>
        public static ConfigDataNpcTalkerInfo GetNpcTalkerInfoForDialog(int dialogId, out bool isGlobalNpc,
                NpcDNId replaceNpc = null, NpcDNId questDNId = null, int questEnvTypeId = 0)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // In space, the talker always comes from the global config table by config id alone.
            // isGlobalNpc is true even when that lookup yields null.
            if (playerCtx.GetLBCharacter().IsInSpace() == true)
            {
                isGlobalNpc = true;
                var npcConfigId = GetNpcConfigIdForDialog(dialogId, replaceNpc, questDNId, questEnvTypeId);
                return ConfigDataLoader.GetConfigDataNpcTalkerInfo(npcConfigId);
            }

            // Outside space the fallback order is: the explicit replaceNpc, then the dialog's
            // configured replacement, then questDNId, then null. Any step that yields null moves
            // on to the next step.
            if (replaceNpc != null)
            {
                var talkerInfo = GetNpcTalkerInfoByNpcDNId(replaceNpc, out isGlobalNpc, questEnvTypeId);
                if (talkerInfo != null)
                {
                    return talkerInfo;
                }
            }

            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo != null)
            {
                // A configured solar id of -1 is nonzero, so GetNpcTalkerInfoByNpcDNId sends it
                // through the quest remapping; the station id is passed as 0.
                if (dialogInfo.ReplaceNpcNDIdSolarSystemId == -1)
                {
                    var dnId = new NpcDNId(dialogInfo.ReplaceNpcNDIdSolarSystemId, 0, dialogInfo.ReplaceNpcNDIdNpcId);
                    var talkerInfo = GetNpcTalkerInfoByNpcDNId(dnId, out isGlobalNpc, questEnvTypeId);
                    if (talkerInfo != null)
                    {
                        return talkerInfo;
                    }
                }
                else if (dialogInfo.ReplaceNpcNDIdSolarSystemId == 0)
                {
                    if (dialogInfo.ReplaceNpcNDIdNpcId != 0)
                    {
                        isGlobalNpc = true;
                        var replaceTalkerInfo =
                            ConfigDataLoader.GetConfigDataNpcTalkerInfo(dialogInfo.ReplaceNpcNDIdNpcId);
                        if (replaceTalkerInfo != null)
                        {
                            return replaceTalkerInfo;
                        }
                    }
                }
            }
            else
            {
                Logger.LogWarning("[对话]dialogInfo为空, 查找dialogId: " + dialogId);
            }

            if (questDNId != null)
            {
                var talkerInfo = GetNpcTalkerInfoByNpcDNId(questDNId, out isGlobalNpc, questEnvTypeId);
                if (talkerInfo != null)
                {
                    return talkerInfo;
                }                
            }

            // Nothing matched, so the method returns null with isGlobalNpc forced to true; callers
            // must handle a null talker.
            isGlobalNpc = true;
            return null;
        }

        public static string GetNpcNameByNpcDNId(int solarSystemId, int spaceStaionId, int npcConfigId,
            int questEnvTypeId = 0)
        {
            // Resolves the talker through GetNpcTalkerInfoByNpcDNId and returns string.Empty when
            // no talker is found.
            var npcDnId = new NpcDNId(solarSystemId, spaceStaionId, npcConfigId);
            bool isGlobal;
            var talkerInfo = GetNpcTalkerInfoByNpcDNId(npcDnId, out isGlobal, questEnvTypeId);
            return GetNpcNameByTalkerInfo(talkerInfo, isGlobal);
        }

        public static string GetNpcNameByTalkerInfo(ConfigDataNpcTalkerInfo talkerInfo, bool isGlobal)
        {
            if (talkerInfo == null)
            {
                return string.Empty;
            }
            else
            {
                // Global talkers hold a key that is localized through the story string table,
                // while GDB talkers carry their name text directly.
                if (isGlobal)
                {
                    return ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(talkerInfo.NameStrKey);
                }
                else
                {
                    return talkerInfo.Name;
                }

            }
        }

        public static string GetDialogContent(int dialogId, ConfigDataNpcTalkerInfo talkerInfo = null, int questId = 0,
            List<FormatStringParamInfo> defaultParamInfos = null)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo == null)
            {
                return string.Empty;
            }
            var beforeParseString = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.ContentStrKey);
            // A non-null defaultParamInfos replaces the prepared parameters entirely. Otherwise
            // the parameters are built from the dialog's type and info lists, the talker and
            // questId, and then substituted into the localized content.
            var paramInfos = defaultParamInfos ??
                             StringFormatUtil.PrepareNpcDialogFormatStrParamInfos(dialogInfo.DescFormatStringParamTypeList,
                                 dialogInfo.DescFormatStringParamInfoList, talkerInfo, questId);
            return StringFormatUtil.ParseFormatString(beforeParseString, dialogInfo.DescFormatStringParamTypeList,
                paramInfos);
        }

        public static string GetDialogAnswer(int dialogId)
        {
            var dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogInfo == null)
            {
                return string.Empty;
            }
            // Returns the localized text for the dialog's next-button key.
            return ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.NextButtonStrKey);
        }


        /// <summary>
        /// 根据NpcDnId查找头像路径，默认状态
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <param name="spaceStaionId"></param>
        /// <param name="npcConfigId"></param>
        /// <returns></returns>
        public static string GetNpcHeadIconPathByNpcDNId(int solarSystemId, int spaceStaionId, int npcConfigId,
            int questEnvTypeId = 0)
        {
            var npcDnId = new NpcDNId(solarSystemId, spaceStaionId, npcConfigId);
            bool isGlobal;
            var talkerInfo = GetNpcTalkerInfoByNpcDNId(npcDnId, out isGlobal, questEnvTypeId);
            return GetNpcHeadIconPathByTalkerInfo(talkerInfo);
        }

        /// <summary>
        /// 根据TalkerInfo查找头像路径
        /// </summary>
        /// <param name="talkerInfo"></param>
        /// <param name="emotionType"></param>
        /// <returns></returns>
        public static string GetNpcHeadIconPathByTalkerInfo(ConfigDataNpcTalkerInfo talkerInfo,
            NpcEmotionType emotionType = NpcEmotionType.NpcEmotionType_Default)
        {
            if (talkerInfo == null)
            {
                // A null talker is logged here as an error, whereas the body icon lookup returns
                // string.Empty silently.
                Logger.LogError("ConfigDataNpcTalkerInfo is null when getNpcIcon");
                return string.Empty;
            }

            var resInfo = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(talkerInfo.ResId);
            if (resInfo == null)
            {
                return string.Empty;
            }
            // Default becomes Calm so that the path always names a concrete emotion. For example,
            // ResPath "abc" with the default emotion yields the character folder followed by
            // "abc.png@NpcEmotionType_Calm", because the enum's ToString gives the member name.
            if (emotionType == NpcEmotionType.NpcEmotionType_Default)
            {
                emotionType = NpcEmotionType.NpcEmotionType_Calm;
            }
            //@是表示路径名和参数分割开，表示 xx#yy@zz--zz表示参数yy则表示名字
            return string.Format("{0}{1}.png@{2}", "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", resInfo.ResPath, emotionType.ToString());
        }

        /// <summary>
        /// 根据NpcDNId查找身体图标路径,默认状态
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <param name="spaceStaionId"></param>
        /// <param name="npcConfigId"></param>
        /// <returns></returns>
        public static string GetNpcBodyIconPathByNpcDNId(int solarSystemId, int spaceStaionId, int npcConfigId,
            int questEnvTypeId = 0)
        {
            var npcDnId = new NpcDNId(solarSystemId, spaceStaionId, npcConfigId);
            bool isGlobal;
            var talkerInfo = GetNpcTalkerInfoByNpcDNId(npcDnId, out isGlobal, questEnvTypeId);
            return GetNpcBodyIconPathByTalkerInfo(talkerInfo);
        }

        /// <summary>
        /// 根据TalkerInfo查找身体图标路径
        /// </summary>
        /// <param name="talkerInfo"></param>
        /// <returns></returns>
        public static string GetNpcBodyIconPathByTalkerInfo(ConfigDataNpcTalkerInfo talkerInfo)
        {
            if (talkerInfo == null)
            {
                return string.Empty;
            }

            var resInfo = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(talkerInfo.ResId);
            if (resInfo != null)
            {
                // The body path is built by CommonLogicUtil from the same character folder and
                // ResPath; its exact format is decided there.
                return CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", resInfo.ResPath);
            }
            return string.Empty;
        }

        /// <summary>
        /// 播放Npc问候语
        /// </summary>
        public static void PlayNpcGreetingAudio(ConfigDataNpcTalkerInfo talkerInfo)
        {
            Logger.Log("[音频]播放Npc问候语");
            if (talkerInfo == null)
            {
                return;
            }
            // Any NPC speech already playing is stopped first, so a new call silences the previous
            // line even when no new line is found.
            GameManager.Instance.AudioManager.StopAudio(AudioType.NpcSpeech);
            var helloInfo = ConfigDataLoader.GetConfigDataHelloDailog4Npc(talkerInfo.HelloDialogId);
            if (helloInfo != null)
            {
                // The Count check matters because Random.Next(0) returns 0, and indexing an empty
                // list would throw. With three entries, Next(3) picks index 0, 1 or 2.
                if (helloInfo.GreetingAudioNameLIST.Count > 0)
                {
                    var soundResId = helloInfo.GreetingAudioNameLIST[m_random.Next(helloInfo.GreetingAudioNameLIST.Count)];
                    var soundResInfo = ConfigDataLoader.GetConfigDataSoundResTable(soundResId);
                    GameManager.Instance.AudioManager.PlaySpeech(soundResInfo.CueName);
                }
            }
        }

        /// <summary>
        /// 播放Npc离别晤
        /// </summary>
        public static void PlayNpcLeaveTalkAudio(ConfigDataNpcTalkerInfo talkerInfo)
        {
            Logger.Log("[音频]播放Npc告别语");
            if (talkerInfo == null)
            {
                return;
            }
            GameManager.Instance.AudioManager.StopAudio(AudioType.NpcSpeech);
            // Uses the same HelloDialogId record as the greeting, but picks from the leave-talk
            // list.
            var helloInfo = ConfigDataLoader.GetConfigDataHelloDailog4Npc(talkerInfo.HelloDialogId);
            if (helloInfo != null)
            {
                if (helloInfo.LeaveTalkAudioNameLIST.Count > 0)
                {
                    var soundResId = helloInfo.LeaveTalkAudioNameLIST[m_random.Next(helloInfo.LeaveTalkAudioNameLIST.Count)];
                    var soundResInfo = ConfigDataLoader.GetConfigDataSoundResTable(soundResId);
                    GameManager.Instance.AudioManager.PlaySpeech(soundResInfo.CueName);
                }
            }
        }

        /// <summary>
        /// 播放舰长进入音效
        /// </summary>
        /// <param name="captainInfo"></param>
        public static void PlayHiredCaptainGreetingAudio(NpcCaptainStaticInfo captainInfo)
        {
            Logger.Log("[音频]播放舰长进入音效");
            // The captain's voice set is keyed by resId, and personality then selects one entry.
            // Unlike the NPC methods, current speech is not stopped first.
            var hireCaptainDialogInfo = ConfigDataLoader.GetConfigDataHireCaptainHelloDailog(captainInfo.m_resId);
            if (hireCaptainDialogInfo != null)
            {
                var hasPlay = false;
                // The first entry whose personality matches ends the search through break, even if
                // its record is missing or its greeting list is empty. Later matching entries are
                // never tried.
                foreach (var dialogInfo in hireCaptainDialogInfo.HelloDailogList)
                {
                    if (dialogInfo.Personality == captainInfo.m_personality)
                    {
                        var helloInfo = ConfigDataLoader.GetConfigDataHelloDailog4Npc(dialogInfo.HelloDialogId);
                        if (helloInfo != null)
                        {
                            if (helloInfo.GreetingAudioNameLIST.Count > 0)
                            {
                                hasPlay = true;
                                var soundResId = helloInfo.GreetingAudioNameLIST[m_random.Next(helloInfo.GreetingAudioNameLIST.Count)];
                                var soundResInfo = ConfigDataLoader.GetConfigDataSoundResTable(soundResId);
                                GameManager.Instance.AudioManager.PlaySpeech(soundResInfo.CueName);
                            }
                        }
                        break;
                    }
                }
                // Logged when no entry matched the personality, or when the matched entry had no
                // hello record or no greeting lines.
                if (hasPlay == false)
                {
                    Logger.LogError("援护舰长没有对应性格的音效或者相应音效的问候语为空 resId:{0} personality:{1}"
                        , captainInfo.m_resId, captainInfo.m_personality);
                }
            }
            else
            {
                Logger.LogError("没有对应的援护舰长音效 resId:" + captainInfo.m_resId);
            }

        }

        #endregion Public Method

        #region Protected Method
        /// <summary>
        /// 根据NPCDNId取npc config id
        /// </summary>
        /// <param name="npcDnId"></param>
        /// <param name="questEnvTypeId"></param>
        /// <returns></returns>
        protected static int GetNpcConfigIdFromNpcDNId(NpcDNId npcDnId, int questEnvTypeId = 0)
        {
            var npcConfigId = npcDnId.NpcId;
            // Only -1 triggers remapping; any other solar id returns NpcId unchanged. For example,
            // (12, 3, 7) gives 7, while (-1, 0, 7) gives whatever NpcId the quest logic block
            // resolves.
            if (npcDnId.SolarSystemId == -1) //工作岗位npc，实际取替换的npc
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var realDNId = playerCtx.GetLBQuest().GetRealNpcDNIdWithEnv(npcDnId.SolarSystemId, npcDnId.SpaceStationId,
                    npcDnId.NpcId, questEnvTypeId);
                npcConfigId = realDNId.NpcId;
            }
            return npcConfigId;
        }

        /// <summary>
        /// 取对话需要的npc config id (用于对话音效等)
        /// </summary>
        /// <param name="serverDNId">发送给服务器的NPCDNId, npcDnId.SolarSystemId == -1时，说明替换成当前的npc</param>
        /// <param name="questDNId">任务npcDNId</param>
        /// <param name="questEnvTypeId">任务环境ID</param>
        /// <returns></returns>
        protected static int GetNpcConfigIdForDialog(int dialogId, NpcDNId serverDNId = null, NpcDNId questDNId = null,
            int questEnvTypeId = 0)
        {
            // A value of 0 means "not found" at every step, and the first nonzero id returned
            // wins.
            var npcConfigId = 0;

            // The order is serverDNId first, then the dialog's configured replacement, then
            // questDNId.
            if (serverDNId != null)
            {
                npcConfigId = GetNpcConfigIdFromNpcDNId(serverDNId, questEnvTypeId);
                if (npcConfigId != 0)
                {
                    return npcConfigId;
                }
            }

            var dialogConf = ConfigDataLoader.GetConfigDataDialogInfo(dialogId);
            if (dialogConf == null)
            {
                Logger.LogError("DialogInfo Id error: " + dialogId);
                // A missing dialog record returns 0 here, and questDNId is not consulted.
                return npcConfigId;
            }
       
            // The station id is forced to 0. A solar id of -1 remaps through the quest logic;
            // otherwise ReplaceNpcNDIdNpcId is returned as is, which is 0 when none is configured.
            var dnId = new NpcDNId(dialogConf.ReplaceNpcNDIdSolarSystemId, 0, dialogConf.ReplaceNpcNDIdNpcId);
            npcConfigId = GetNpcConfigIdFromNpcDNId(dnId, questEnvTypeId);
            if (npcConfigId != 0)
            {
                return npcConfigId;
            }
            if (questDNId != null)
            {
                npcConfigId = GetNpcConfigIdFromNpcDNId(questDNId, questEnvTypeId);
            }
            return npcConfigId;
        }

        /// <summary>
        /// 获取任务环境自定义字符串
        /// </summary>
        /// <param name="questId"></param>
        /// <param name="envStringIndex"></param>
        /// <param name="playerCtx"></param>
        /// <returns></returns>
        protected static string GetQuestEnvirString(int questId, int envStringIndex, ProjectXPlayerContext playerCtx)
        {
            var logicBlock = playerCtx.GetLBQuest();
            // Returns string.Empty when the quest has no environment; index handling is left to
            // GetCustomStringByIndex.
            var questEnv = logicBlock.GetQuestEnvByQuestId(questId);
            if (questEnv != null)
            {
                return questEnv.GetCustomStringByIndex(envStringIndex);
            }
            return string.Empty;
        }

        protected static string GetQuestCompletedSolarSystemName(int questId, ProjectXPlayerContext playerCtx)
        {
            var logicQuest = playerCtx.GetLBQuest();
            // Returns the name of the solar system where the quest's completing NPC is. It is
            // localized through the GDB string table when IsNeedLocalization is set, otherwise the
            // raw Name is used, and the result is string.Empty when no system info exists.
            var solarSystemId = logicQuest.GetCompletedNPCSolarSystemIdByQuestId(questId);
            var solarSystemInfo = playerCtx.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            if (solarSystemInfo != null)
            {
                if (solarSystemInfo.IsNeedLocalization)
                {
                    return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(
                        solarSystemInfo.LocalizationKey);
                }
                return solarSystemInfo.Name;
            }
            return string.Empty;
        }

        #endregion Protected Method
    }
}
