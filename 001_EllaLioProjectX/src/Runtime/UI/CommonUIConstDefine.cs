/*
 * Holds shared UI constants: time conversion factors, state strings, action-queue and layer
 * priorities, and guild limits. It also holds one global flag and a static helper that starts,
 * stops and resets UI tasks around entering the game and logging in. The helper goes through
 * UIManager.Instance and names most tasks by string. StopCommonUITasks4Login stops the same five
 * task names that StartCommonUITasksWhenEnterGame starts, plus several prompt windows.
 * ReturnToBasicUITask and the user-setting branch of ApplyUserSettings read the player context
 * cast from GameManager, and they skip their player-specific work when that cast yields null.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UITimeConstDefine
    {
        //时间转换常量定义
        public static int MilliSecondToSecond = 1000;
        public static int SecondToMinute = 60;

        /// <summary>
        /// Static initializers run in textual order, so SecondToMinute is already 60 here and
        /// MinuteToHour becomes 60. The int is copied at type initialization, so assigning
        /// SecondToMinute later does not change MinuteToHour.
        /// </summary>
        public static int MinuteToHour = SecondToMinute;

        public static int HourToDay = 24;

        public static int DayToYear = 365;

    }

    /// <summary>
    /// The crime state keys are public static fields that are not readonly, so any code can
    /// reassign them at runtime. Comparisons see whatever value is current.
    /// </summary>
    public class UICrimeStateDefine
    {
        public static string Crime = "Crime"; 

        public static string JustCrime = "JustCrime";

        public static string Normal = "Normal";

        public static string CriminalHunter = "CriminalHunter";

        public static string Suspect = "Suspect";
    }

    public class UIPvpStateDefine
    {
        /// <summary>
        /// The field is named Normal but holds "Empty", so any text matched against it must use
        /// "Empty".
        /// </summary>
        public static string Normal = "Empty";

        public static string CannotUseStarGate = "NoGoThrough";

        public static string CannotLeavePvp = "NoOffLine";
    }

    public class UISmuggleStateDefine
    {
        /// <summary>
        /// These are const, unlike the fields above, so the values are compiled into callers and
        /// can serve as switch case labels.
        /// </summary>
        public const string Show = "Show";
        public const string Close = "Close";
    }

    public class UIActionQueueItemPriority
    {
        /// <summary>
        /// The values fall from 100 down to -6. UserGuidePriorty has no initializer, so it defaults
        /// to 0, which places it between InSpaceNpcDialogPriorty (20) and the negative entries.
        /// </summary>
        public static int StationInfoTipPriority = 100;
        public static int QuestNameShowPriority = 99;
        public static int QuestCompleteDialogPriority = 98;
        public static int QuestCompleteEffectPriority = 97;
        public static int UserGuidePriorty;
        public static int CharacterLevelUpPriorty = 80;
        public static int FunctionUnLockAnimPriorty = 70;
        public static int NewShipGetPriorty = 60;
        public static int NewCaptainGetPriorty = 50;
        public static int SailReportPriority = 43;
        public static int AppScorePriority = 42;
        public static int ChapterCutScenePriorty = 40;
        public static int QuestAcceptDialogPriority = 30;
        public static int InSpaceSimpleDialogPriorty = 21;
        public static int InSpaceNpcDialogPriorty = 20;
        public static int RecommendSpecialGiftPackagePriorty = -4;
        public static int InSpaceReturnToStationPriority = -5;
        public static int RecommondItemStorePriority = -6;
    }

    public class LayerPriority
    {
        /// <summary>
        /// These are compile-time layer priorities, ordered 0, 1 and 10.
        /// </summary>
        public const int DefultPriority = 0;
        public const int UserGuidePriority = 1;
        public const int LogOutMsgBoxPriority = 10;
    }

    //公会相关UI

    public class GuildSolarSystemDefine
    {
        public const int MaxFlourishLevel = 5;
        public const int BuildingProcessingTimeRevise = 10;
        public const int BuildingMaxLevel = 5;
    }

    /// <summary>
    /// The flag is process-wide mutable state that starts false. Any code can read or set it
    /// without synchronization.
    /// </summary>
    public class CommonUIGlobalState
    {
        //登陆界面重新恢复游戏前，AndroidBack事件是否正在处理的
        public static bool m_hasFinishAndroidBackEvent = false;
    }

    public class CommonUITaskHelper
    {

        /// <summary>
        /// 进入前端，安排周知类型消息的执行
        /// </summary>
        public static void StartCommonUITasksWhenEnterGame()
        {

            // Each task is started by its string name with a mode constant owned by that task
            // class. The same names are stopped in StopCommonUITasks4Login, so the two methods
            // stay paired.
            UIManager.Instance.StartUITask(new UIIntent("BGWatchingUITask", BGWatchingUITask.BGWatchingUITask_Default));
            //启动游戏，执行循环播放公告的UI
            UIManager.Instance.StartUITask(new UIIntent("SystemAnnouncementUITask"));
            //启动游戏，进行聊天的播放
            UIManager.Instance.StartUITask(new UIIntent("ChatBGUITask", ChatBGUITask.m_chatModeAutoPlay));
            //启动游戏，功能解锁提示
            UIManager.Instance.StartUITask(new UIIntent("GameFunctionLockAndUnlockUITask", GameFunctionLockAndUnlockUITask.GameFunctionLockAndUnlockUITaskMode_Default));
            //启动游戏，播放任务的背景音乐播报
            UIManager.Instance.StartUITask(new UIIntent("QuestBackgroundUITask", QuestBackgroundUITask.m_questBackgroundUITaskDefault));
        }

        /// <summary>
        /// 登陆请求开始之前，对有冲突的ui任务进行清理
        /// </summary>
        public static void StopConflictUITask4Login()
        {
            //停止SystemMessageBox、ResultCode
            UIManager.Instance.StopUITaskByGroup(2);
            //停止BuildingUpgrade文明发展
            UIManager.Instance.StopUITaskByGroup(4);
            //停止ProjectLoadingMain_Common使用的
            UIManager.Instance.StopUITaskByGroup(5);
            //停止EnterGameLoading_Common使用的
            UIManager.Instance.StopUITaskByGroup(6);
        }

        /// <summary>
        /// 清理UIWindow逻辑列队
        /// </summary>
        public static void ClearUIActionWindowItem()
        {
            Debug.Log("CommonUITaskHelper::ClearUIActionWindowItem");
            // The log line comes before the call, so it is still written if ClearActionQueue
            // throws.
            UIManager.Instance.ClearActionQueue();
        }
        /// <summary>
        /// 清理全屏幕的逻辑
        /// </summary>
        public static void ClearFullScreenAction()
        {
            Debug.Log("CommonUITaskHelper::ClearFullScreenAction");
            UIManager.Instance.ClearFullScreenActionInfo();
        }
        /// <summary>
        /// 清理Block界面规则的管理
        /// </summary>

        public static void UnLockUIBlock()
        {
            Debug.Log("CommonUITaskHelper::UnLockUIBlock");
            // The UI block is released through UIManager's re-login input reset rather than
            // through a block-specific call.
            UIManager.Instance.GlobalUIInputClearForReLogin();
        }


        /// <summary>
        /// 结束进入前端之前的中一些UI模型任务的“存在”
        /// </summary>
        public static void StopCommonUITasks4Login()
        {

            //Login中的配置的公用界面进行的清理
            //Login界面待机的statetask
            UIManager.Instance.StopUITask("SolarSystemTeleportUITask");
            //Login界面待机的statetask
            UIManager.Instance.StopUITask("SolarSystemTransferUITask");
            //新手引导的statetask
            UIManager.Instance.StopUITask("UserGuideUITask");
            //后台数值周知的statetask
            UIManager.Instance.StopUITask("BGWatchingUITask");
            //后台公告周知的statetask
            UIManager.Instance.StopUITask("SystemAnnouncementUITask");
            //聊天周知UI的任务
            UIManager.Instance.StopUITask("ChatBGUITask");
            //功能解锁的任务
            UIManager.Instance.StopUITask("GameFunctionLockAndUnlockUITask");
            //世界频道任务周知CIU任务
            UIManager.Instance.StopUITask("QuestBackgroundUITask");
            //清除UIWindow屏幕
            UIManager.Instance.StopUITask("ScreenFadeInOutUITask");

            //清除错误提示界面
            UIManager.Instance.StopUITask("MsgBoxUITask");
            // The logout box is stopped together with the error message box.
            UIManager.Instance.StopUITask("LogOutBoxUITask");
            //清除提示界面
            UIManager.Instance.StopUITask("TipWindowUITask");
            //清除提示界面
            UIManager.Instance.StopUITask("TipWindowExUITask");

            // This log is written only after every StopUITask call above has returned without
            // throwing.
            Debug.Log("CommonUITaskHelper::StopCommonUITasks4Login");
        }

        public static void ReturnToBasicUITask(Action<bool> onEnd = null)
        {
            // Without a ProjectX player context the method returns early and never invokes onEnd,
            // so a caller waiting on that callback gets no result.
            if (PlayerCtx == null)
            {
                return;
            }
            // The character's location picks which root UI is reset: in space it is the solar
            // system UI, otherwise the space station UI. In both cases onEnd is passed through
            // unchanged.
            if (PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState(onEnd);
            }
            else
            {
                SpaceStationUITask.ResetSpaceStationUIToNormalState(onEnd);
            }
        }

        public static void ToAddCurrency(EllaLio.ConfigData.CurrencyType type, UIIntent intent, Action<bool> onEnd)
        {
            // Only real, bind and trade money are routed. Any other currency type reaches default,
            // opens nothing and does not invoke onEnd.
            switch (type)
            {
                // Real money opens the black market at the page keyed "Recharge".
                case EllaLio.ConfigData.CurrencyType.CurrencyType_RealMoney:
                    //跳转到充值界面
                    BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(intent,"Recharge",onEnd);
                    break;
                // Bind money opens the personal resource shop filtered to the bind-money item
                // type.
                case EllaLio.ConfigData.CurrencyType.CurrencyType_BindMoney:
                    //跳转到特殊商店里面的绑定金币的购买界面
                    BlackMarketManagerUITask.StartBlackMarketManagerUItaskToResourceShopPointTypeWithPrepare(intent,
                        onEnd,
                        EllaLio.ConfigData.ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop,
                        EllaLio.ConfigData.BlackMarketShopItemType.BlackMarketShopItemType_PlayerBindMoney);
                    break;
                // Trade money goes to the same personal shop but uses the trade-money item type.
                case EllaLio.ConfigData.CurrencyType.CurrencyType_TradeMoney:
                    //跳转到特殊商店里面的交易金币的购买界面
                    BlackMarketManagerUITask.StartBlackMarketManagerUItaskToResourceShopPointTypeWithPrepare(intent,
                        onEnd,
                        EllaLio.ConfigData.ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop,
                        EllaLio.ConfigData.BlackMarketShopItemType.BlackMarketShopItemType_PlayerTradeMoney);
                    break;
                default:
                    break;
            }
        }

        //重新应用用户设置
        public static void ApplyUserSettings()
        {
            var playerCtx = GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // When the frame-rate limit is on, the Low level is chosen; when it is off, High
                // is chosen. The chosen level is then mapped to Application.targetFrameRate.
                bool isOn = playerCtx.GetLBUserSetting().GetFrameRateLimitState();
                Application.targetFrameRate =
                    EllaLio.ProjectX.Common.LogicBlockUserSettingClient.GetFrameRateByLevel(isOn
                        ? EllaLio.ProjectX.Common.LogicBlockUserSettingClient.FrameRateLevel.Low
                        : EllaLio.ProjectX.Common.LogicBlockUserSettingClient.FrameRateLevel.High);
                // This line reads the context again through PlayerCtx, which repeats the same cast
                // that produced the local playerCtx.
                EllaLio.ProjectX.Common.LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel =
                    PlayerCtx.GetLBUserSetting().GetGraphicQualityLevel();
                GraphicSettingHelper.SetGraphicSettingLevel(graphicQualityLevel);
            }
            // This cleanup sits outside the null check, so the key is removed even when no player
            // context exists.
            if (PlayerPrefs.HasKey("ScreenRecordOpen"))
            {
                PlayerPrefs.DeleteKey("ScreenRecordOpen");
            }
        }

        /// <summary>
        /// The property recasts on every access and yields null when the context is absent or is
        /// another type.
        /// </summary>
        private static EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }
    }
}
