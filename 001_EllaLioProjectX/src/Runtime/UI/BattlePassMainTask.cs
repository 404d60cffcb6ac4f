/*
 * Runs the battle pass screen. It loads the current period's level rows, weekly challenge groups
 * and cumulative challenge reward tiers from config. It shows them through four UI controllers: a
 * reward tab, a challenge tab and a level-purchase panel under a main controller. It also sends
 * claim and purchase requests to the server. Most handlers don't redraw everything; they enable
 * pipeline state masks and call StartUpdatePipeLine, after which UpdateDataCache refreshes cached
 * values and UpdateView redraws only the masked parts. The config arrays and the static
 * CUR_PERIOD_LEVEL_MAX are filled by GetBattlePassConfDict and read by most reward and challenge
 * code, so config must be loaded before counts or views are computed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Its layer and controllers are described by m_layerDescArray and m_uiCtrlDescArray, handed to
    /// the base class through the overridden LayerDescArray and UICtrlDescArray properties.
    /// </summary>
    public class BattlePassMainTask : UITaskBase
    {
        public const string TaskName = "BattlePassMainTask";

        /// <summary>
        /// Each member is passed as its int value to the pipeline context, so a handler can ask for
        /// only part of the view to refresh. RewardTab and ChallengeTab choose the visible tab, and
        /// PeriodError makes the pipeline skip loading and leave the screen.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            RewardTab,
            ChallengeTab,
            ChallangeWeeklyChanged,
            ChallangeAccRewardGet,
            LevalPurchase,
            PeriodError
        }

        /// <summary>
        /// Cached output of TryGetChallengeAccState: the index of the first unclaimed cumulative
        /// tier, progress inside that tier, the tier size, and whether every tier is claimed.
        /// </summary>
        private int m_accIndex;
        private int m_comepleteAccCount;
        private int m_totalAccCount;
        private bool m_getAccAll;

        /// <summary>
        /// Rewards that buying m_CurLevelPurchaseTotalLevelCount levels would unlock; refilled by
        /// GetEnoughItemBuLevelPurchasLevel and returned to callers as this same instance.
        /// </summary>
        private readonly List<QuestRewardInfo> m_tempEnoughItemBuyLevel = new List<QuestRewardInfo>();
        /// <summary>
        /// Unclaimed rewards at levels already reached; refilled by GetEnoughItemByServerLevelCount
        /// and used by the claim-all shortcut and the reward tab counter.
        /// </summary>
        private readonly List<QuestRewardInfo> m_tempEnoughItemBuyShortCut = new List<QuestRewardInfo>();
        /// <summary>
        /// Levels chosen in the purchase panel, kept in 1..CurLevelPurchaseTotalBuyCount by
        /// OnLevelPurchaseBuyLevelChanged and reset to the clamped initial count each time the
        /// panel opens.
        /// </summary>
        public int m_CurLevelPurchaseTotalLevelCount = BUY_LEVELPURCHASE_INIT_COUNT;
        private static int LONG_PRESS_LEVELPURCHASE_COUNT = 3;
        private static int BUY_LEVELPURCHASE_INIT_COUNT = 10;

        /// <summary>
        /// Long-press state for GetLongPressingTimerVal: the int counts calls since the press
        /// began, the float accumulates fractional steps until a threshold releases whole levels.
        /// </summary>
        private int m_longPressingIntTimer = 0;
        private float m_longPressingIntervalTimer = 0f;
        /// <summary>
        /// Release thresholds: the first 29 calls of a press release the accumulator at size 2,
        /// later calls at size 5.
        /// </summary>
        private float m_longPressing3Sec = 2f;
        private float m_longPressing5Sec = 5f;

        /// <summary>
        /// Info panel opened from the purchase panel, kept so a second click on the same item
        /// closes it instead of reopening it.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;

        /// <summary>
        /// Hours in one challenge week (7 × 24); week n spans from the period start plus n × 168
        /// hours up to plus (n + 1) × 168 hours.
        /// </summary>
        private const int WEEK_HOURS = 168;

        //Reward Res
        protected ConfigDataBattlePassChallangeQuestGroupInfo[] m_challengeQuestGroupConfList;
        /// <summary>
        /// Level rows of the current period's template sorted by Level; the reward tab's selected
        /// item index indexes this array directly.
        /// </summary>
        protected ConfigDataBattlePassLevelInfo[] m_periodLevelRewardConfList;
        /// <summary>
        /// Static so static helpers such as GetServerBattlePassLevel can clamp with it; set by
        /// GetBattlePassConfDict and not reset when the task stops.
        /// </summary>
        public static int CUR_PERIOD_LEVEL_MAX = 0;

        /// <summary>
        /// Cumulative tiers in the order config returns them; each CompleteChallangeQuestCount is
        /// treated as a running total, and the array index is sent as the tier id when claiming.
        /// </summary>
        protected ConfigDataBattlePassChallangeQuestAccRewardInfo[] m_challengeQuestAccRewardConfList;

        /// <summary>
        /// Week shown in the challenge tab, matched against the Index of group rows and held in
        /// 0..CurrChallangeQuestGroupInfoMaxIndex by the week buttons.
        /// </summary>
        private int m_CurChageSelectWeekIndex = 0;
        private BattlePassMainUIController m_MainCtrl;

        /// <summary>
        /// TargetMode values for returnable intents; only the challenge key is tested on start or
        /// resume, so null or any other value opens the reward tab.
        /// </summary>
        public const string ParamKeyTabRewardMode = "TabReard";
        public const string ParamKeyTabChallengeMode = "TabChallenge";
        /// <summary>
        /// One UI layer loaded from the battle pass prefab; every controller description attaches
        /// to it by this layer name.
        /// </summary>
        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "BattlePassMainUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BattlePass/BattlePassMainUIPrefab.prefab",
                m_isUILayer = true
            }
        };
        /// <summary>
        /// Order matters: InitAllUIControllers expects the created controllers in this order (0
        /// main, 1 challenge tab, 2 reward tab, 3 level purchase), so reordering or inserting
        /// entries breaks its casts.
        /// </summary>
        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "BattlePassMainUILayer",
                m_attachPath = "BattlePassMainUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassMainUIController"),
                m_ctrlName = "BattlePassMainUIController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "BattlePassMainUILayer",
                m_attachPath = "BattlePassMainUIPrefab/Main/TabChallangeGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassMainTabChallangeUIController"),
                m_ctrlName = "BattlePassMainTabChallangeUIController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "BattlePassMainUILayer",
                m_attachPath = "BattlePassMainUIPrefab/Main/TabRewardGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassMainTabRewardUIController"),
                m_ctrlName = "BattlePassMainTabRewardUIController"
            },
                       new UIControllerDesc
            {
                m_attachLayerName = "BattlePassMainUILayer",
                m_attachPath = "BattlePassMainUIPrefab/LevelPurchase",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassMainLevelPurchaseUIController"),
                m_ctrlName = "BattlePassMainLevelPurchaseUIController"
            },
        };

        public BattlePassMainTask(String name) : base(name)
        {
        }

        /// <summary>
        /// The pipeline context is taken before InitDataStartOrResum because enabling masks writes
        /// into m_currPipeLineCtx; the 3D layer blur is turned on only when the character is not in
        /// space.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            InitDataStartOrResum(intent);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pushes the main layer back if it left the scene stack while paused, then repeats the
        /// start setup so the tab and period masks and the network handler are set again.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            InitDataStartOrResum(intent);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes the group-change handler so a paused task does not react to server events, and
        /// turns off the blur under the same in-space condition used when enabling it.
        /// </summary>
        protected override void OnPause()
        {
            UnRegiserNetworkEvent();

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }

            base.OnPause();
        }

        /// <summary>
        /// Same teardown as pause plus dropping the config arrays; the static CUR_PERIOD_LEVEL_MAX
        /// keeps its value.
        /// </summary>
        protected override void OnStop()
        {
            UnRegiserNetworkEvent();

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }

            m_periodLevelRewardConfList = null;
            m_challengeQuestGroupConfList = null;
            m_challengeQuestAccRewardConfList = null;

            base.OnStop();
        }

        /// <summary>
        /// Drops config arrays and the temporary reward lists; UpdateDataCache reloads config when
        /// the pipeline runs for a resume.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            m_periodLevelRewardConfList = null;
            m_challengeQuestGroupConfList = null;
            m_challengeQuestAccRewardConfList = null;

            m_tempEnoughItemBuyShortCut.Clear();
            m_tempEnoughItemBuyLevel.Clear();
            base.ClearContextOnPause();
        }

        /// <summary>
        /// Shared by start and resume: picks the tab from the intent's TargetMode, flags
        /// PeriodError when the server has no period, and attaches the group-change handler that
        /// pause and stop remove.
        /// </summary>
        public void InitDataStartOrResum(UIIntent intent)
        {
            var returnableIntent = intent as UIIntentReturnable;

            if (returnableIntent.TargetMode != null && returnableIntent.TargetMode.Equals(ParamKeyTabChallengeMode))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.ChallengeTab);
            }
            else
            {
                EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
            }

            // PeriodError makes IsNeedLoadDynamicRes and IsNeedUpdateDataCache return false and
            // UpdateView leave the screen.
            if (PlayerCtx.GetLBBattlePass().GlobalPeriodInfo == null)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.PeriodError);
            }

            RegiserNetworkEvent();
        }


        /// <summary>
        /// Skipping loads on PeriodError also skips CollectAllDynamicResForLoad, which iterates the
        /// level config array.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PeriodError))
            {
                return false;
            }
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PeriodError))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Config arrays are rebuilt only on the first pipeline run or a resume, since
        /// ClearContextOnPause nulls them; later runs in the same session reuse them.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                GetBattlePassConfDict();
            }

            // Opening the challenge tab jumps to the server's current week; the week buttons
            // change the index themselves and set only ChallangeWeeklyChanged.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallengeTab))
            {
                m_CurChageSelectWeekIndex = PlayerCtx.GetBattlePassDC().GetChallangeQuestGroupIndex();
            }

            // Tier progress is recomputed for any challenge mask, including after a successful
            // tier claim sets ChallangeAccRewardGet.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallangeWeeklyChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallengeTab) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallangeAccRewardGet))
            {
                TryGetChallengeAccState(out m_accIndex, out m_comepleteAccCount, out m_totalAccCount, out m_getAccAll);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Indexes follow m_uiCtrlDescArray; the three child controllers are handed to the main
            // controller so its UpdateView and the handlers can reach them.
            if (m_uiCtrlArray.Length > 0)
            {
                m_MainCtrl = m_uiCtrlArray[0] as BattlePassMainUIController;
                m_MainCtrl.m_TabChallangeUIController = m_uiCtrlArray[1] as BattlePassMainTabChallangeUIController;
                m_MainCtrl.m_TabRewardUIController = m_uiCtrlArray[2] as BattlePassMainTabRewardUIController;
                m_MainCtrl.m_LevelPurchaseUIController = m_uiCtrlArray[3] as BattlePassMainLevelPurchaseUIController;
            }

            // The purchase panel starts closed; only the reward tab's buy button shows it.
            m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill:false, logWarning:true);

            // Listeners need m_MainCtrl and its child controllers, so registration must follow
            // their assignment.
            RegisterUIEvent();
        }

        /// <summary>
        /// Collects icon paths to preload: five fixed icons, the shared item icons, the icon of
        /// each normal and upgraded level reward of the period, and two ship icons. Empty paths are
        /// left out; the same path may appear more than once.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/BindMoney.png@BindMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RealMoney.png@RealMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TradeMoney.png@TradeMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ExpIconImage.png@ExpIconImage");
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

            string resPath = null;
            foreach (var item in m_periodLevelRewardConfList)
            {
                foreach (var reward in item.RewardList)
                {
                    switch (reward.RewardType)
                    {
                        // Currency rewards keep their item id in P3 and are looked up as normal
                        // store items; item and bound item rewards carry the store item type in P1
                        // and the id in P2.
                        case QuestRewardType.QuestRewardType_Currency:
                            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, reward.P3);
                            if (!string.IsNullOrEmpty(resPath))
                            {
                                resPathList.Add(resPath);
                            }
                            break;

                        case QuestRewardType.QuestRewardType_BindItem:
                        case QuestRewardType.QuestRewardType_Item:
                            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)reward.P1, reward.P2);
                            if (!string.IsNullOrEmpty(resPath))
                            {
                                resPathList.Add(resPath);
                            }
                            break;
                    }
                }

                // Upgraded rewards are collected the same way, so their icons are ready whether or
                // not the player has upgraded.
                foreach (var reward in item.UpgradedRewardList)
                {
                    switch (reward.RewardType)
                    {
                        case QuestRewardType.QuestRewardType_Currency:
                            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, reward.P3);
                            if (!string.IsNullOrEmpty(resPath))
                            {
                                resPathList.Add(resPath);
                            }
                            break;

                        case QuestRewardType.QuestRewardType_BindItem:
                        case QuestRewardType.QuestRewardType_Item:
                            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)reward.P1, reward.P2);
                            if (!string.IsNullOrEmpty(resPath))
                            {
                                resPathList.Add(resPath);
                            }
                            break;
                    }
                }
            }

            // Ship ids come from GetTrumpItemShip, which returns a fixed fallback id when the
            // period lists fewer upgrade rewards.
            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, GetTrumpItemShip(0));
            if (!string.IsNullOrEmpty(resPath))
            {
                resPathList.Add(resPath);
            }

            resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, GetTrumpItemShip(1));
            if (!string.IsNullOrEmpty(resPath))
            {
                resPathList.Add(resPath);
            }

            return resPathList;
        }

        /// <summary>
        /// Redraws the parts named by this run's masks. The reward block runs before the challenge
        /// blocks, so if both tab masks were set the challenge tab is the one left shown.
        /// </summary>
        protected override void UpdateView()
        {
            // No period: leave the screen instead of drawing.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PeriodError))
            {
                OnBackButtonClick(null);
                return;
            }

            m_MainCtrl.UpdateView(m_dynamicResCacheDict);

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RewardTab))
            {
                // Closes the purchase panel unless it already reports the Close state; a null
                // current state also counts as open.
                if (m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.GetCurrentUIState() == null ||
                  !m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.GetCurrentUIState().StateName.Equals("Close"))
                {
                    m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
                }

                m_MainCtrl.ChallengeButtonTabUIState.SetToUIStateExtra("Normal", forceRefill: false, logWarning: true);
                m_MainCtrl.m_TabChallangeUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
                m_MainCtrl.m_TabRewardUIController.PanelUIState.SetToUIStateExtra("Show", forceRefill: false, logWarning: true);
                m_MainCtrl.RewardButtonTabUIState.SetToUIStateExtra("Select", forceRefill: false, logWarning: true);

                // The bar shows progress within the current level: with 2350 exp, a modulo of 1000
                // and level 2, it shows 350 of 1000.
                int curExp = PlayerCtx.GetLBBattlePass().GetExp();
                int totalCount = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_BattlePassLevelExpModulo).Value;
                int showCountInBar = curExp - (GetServerBattlePassLevel() * totalCount);
                // This call also refills m_tempEnoughItemBuyShortCut, whose Count is read on the
                // next line, so it must come first.
                int itemCount = GetEnoughItemByServerLevelCount();
                m_MainCtrl.m_TabRewardUIController.UpdateShortCurtCount(itemCount, m_tempEnoughItemBuyShortCut.Count);
                m_MainCtrl.m_TabRewardUIController.UpdateTitle(showCountInBar, totalCount, CurrPeriodBattlePassLevelMax);
                m_MainCtrl.m_TabRewardUIController.UpdateRewardItemList(m_periodLevelRewardConfList, CurrPeriodBattlePassLevelMax, m_dynamicResCacheDict);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallangeWeeklyChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallengeTab))
            {
                m_MainCtrl.RewardButtonTabUIState.SetToUIStateExtra("Normal", forceRefill: false, logWarning: true);
                m_MainCtrl.ChallengeButtonTabUIState.SetToUIStateExtra("Select", forceRefill: false, logWarning: true);
                m_MainCtrl.m_TabRewardUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
                m_MainCtrl.m_TabChallangeUIController.PanelUIState.SetToUIStateExtra("Show", forceRefill: false, logWarning: true);

                // Group row found by its Index field; the max index lets the tab know whether
                // next-week is possible.
                ConfigDataBattlePassChallangeQuestGroupInfo info = GetBattlePassChallengeInfoByWeek(m_CurChageSelectWeekIndex);
                m_MainCtrl.m_TabChallangeUIController.RefillCells(info, m_CurChageSelectWeekIndex);
                m_MainCtrl.m_TabChallangeUIController.UpdateView(
                   getAll: m_getAccAll,
                   index: m_CurChageSelectWeekIndex,
                   weekIndexMax: CurrChallangeQuestGroupInfoMaxIndex,
                   m_dynamicResCacheDict);
            }

            // Only the cumulative progress widget is refreshed, from the values UpdateDataCache
            // computed in this run.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChallangeAccRewardGet))
            {
                m_MainCtrl.m_TabChallangeUIController.UpdateChallangeAccRewardState(
                    m_comepleteAccCount,
                    m_totalAccCount,
                    m_getAccAll);
            }

            // Shows the chosen level count and the rewards those levels would unlock above the
            // current level.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.LevalPurchase))
            {
                m_MainCtrl.m_LevelPurchaseUIController.SetBuyInfoSpecia(m_CurLevelPurchaseTotalLevelCount, CurrPeriodBattlePassLevelMax);
                m_MainCtrl.m_LevelPurchaseUIController.UpdateView(GetEnoughItemBuLevelPurchasLevel(m_CurLevelPurchaseTotalLevelCount), m_CurLevelPurchaseTotalLevelCount, m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// Finds the first unclaimed cumulative tier and the progress inside it, and returns true
        /// when that tier can be claimed. Thresholds are running totals: with thresholds 5, 12, 20,
        /// 8 completed quests and tier 1 unclaimed, total is 12 − 5 = 7 and cur is 8 − 5 = 3, so it
        /// returns false. For tier 0 the raw completed count is compared with the first threshold.
        /// </summary>
        public bool TryGetChallengeAccState(out int targetIndex, out int curCount, out int totalCount, out bool getAll)
        {
            targetIndex = GetCurChallangeQuestAccRewardInfoIndex();
            int serverCount = PlayerCtx.GetLBBattlePass().GetChallangeQuestCompletedCount();
            // Every tier is claimed: reports 1 of 1 with getAll set and returns false, so the
            // claim button sends nothing.
            if (targetIndex == -1)
            {
                int value = totalCount = 1;
                curCount = value;
                getAll = true;
                return false;
            }
            else if (targetIndex == 0)
            {
                curCount = serverCount;
                totalCount = m_challengeQuestAccRewardConfList[targetIndex].CompleteChallangeQuestCount;
            }
            else
            {
                ConfigDataBattlePassChallangeQuestAccRewardInfo preConfigInfo = m_challengeQuestAccRewardConfList[targetIndex - 1];
                ConfigDataBattlePassChallangeQuestAccRewardInfo curConfigInfo = m_challengeQuestAccRewardConfList[targetIndex];
                // The server count is below a tier already claimed; this is logged and cur comes
                // out negative.
                if (preConfigInfo.CompleteChallangeQuestCount > serverCount)
                {
                    Debug.LogError("  GetChallangeQuestCompletedCount   ERROR  getedID:" + (targetIndex - 1));
                }
                totalCount = curConfigInfo.CompleteChallangeQuestCount - preConfigInfo.CompleteChallangeQuestCount;
                curCount = serverCount - preConfigInfo.CompleteChallangeQuestCount;
            }

            Debug.Log(string.Format("AAACC  {0}/{1}  Resutl: configIndex:{2}  serverCount:{3}", curCount, totalCount, targetIndex, serverCount));

            getAll = false;
            return (curCount >= totalCount);
        }

        /// <summary>
        /// Scans tiers in array order and returns the first one the server has not marked balanced;
        /// returns -1 when all are balanced or the array is empty.
        /// </summary>
        public int GetCurChallangeQuestAccRewardInfoIndex()
        {
            for (int i = 0; i < m_challengeQuestAccRewardConfList.Length; i++)
            {
                if (!PlayerCtx.GetLBBattlePass().IsChallangeQuestAccRewardBalanced(i))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Asks the current pipeline context whether this mask was added for the run being
        /// processed.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        #region Register and Event

        /// <summary>
        /// Binds every button. One describe-to-buy handler serves the reward DescribeButton and
        /// both tabs' UpgradeButtons.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_MainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
            m_MainCtrl.EventOnAddMoneyClick += OnAddMoneyClick;

            m_MainCtrl.SetButtonClickListener("RewardButton", ToggleTabClickReward);
            m_MainCtrl.SetButtonClickListener("ChallengeButton", ToggleTabClickChallange);

            m_MainCtrl.m_TabRewardUIController.SetButtonClickListener("BuyButton", OnTabRewardLevelPurchaseButonClick);
            m_MainCtrl.m_TabRewardUIController.SetButtonClickListener("DescribeButton", OnTabRewardDescribeToBuyButtonClick);
            m_MainCtrl.m_TabRewardUIController.SetButtonClickListener("ItemDescribeButton", OnTabRewardItemDescribeButtonClick);
            m_MainCtrl.m_TabRewardUIController.SetButtonClickListener("UpgradeButton", OnTabRewardDescribeToBuyButtonClick);
            m_MainCtrl.m_TabRewardUIController.SetButtonClickListener("ShortcutButton", OnTabRewardShortcutButtonGetButtonClick);
            m_MainCtrl.m_TabRewardUIController.m_ShipCommonItemCtrlA.RegisterItemClickEvent(OnTabRewardShipDescribeButtonClick);
            m_MainCtrl.m_TabRewardUIController.m_ShipCommonItemCtrlB.RegisterItemClickEvent(OnTabRewardShipDescribeButtonClick);
            // The reward tab raises this to claim a single level reward and gets the outcome
            // through its callback.
            m_MainCtrl.m_TabRewardUIController.OnEventSendGetBattlePassLevReq += SendGetBattlePassLevReq;

            m_MainCtrl.m_TabChallangeUIController.SetButtonClickListener("NextButton", OnTabChallengeNextWeekButtonClick);
            m_MainCtrl.m_TabChallangeUIController.SetButtonClickListener("LastButton", OnTabChallengeLastWeekButtonClick);
            m_MainCtrl.m_TabChallangeUIController.SetButtonClickListener("UpgradeButton", OnTabRewardDescribeToBuyButtonClick);
            m_MainCtrl.m_TabChallangeUIController.SetButtonClickListener("GetButton", OnChallengeGetButtonAccClick);

            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("CancelButton", OnLevelPurchaseCancelButtonClick);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("ConfirmButton", OnLevelPurchaseConfirmButtonClick);

            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("RemoveButton", OnLevelPurchaseRemoveButtonClick);
            // AddButton and RemoveButton get both click and long-press listeners: a click moves
            // the count by one, a long press by the steps GetLongPressingTimerVal releases.
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressStartListener("RemoveButton", OnRemoveLevelPurchaseLongPressStart);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressingListener("RemoveButton", OnRemoveLevelPurchaseLongPressing);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressEndListener("RemoveButton", OnRemoveLevelPurchaseLongPressEnd);

            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressStartListener("AddButton", OnAddLevelPurchaseLongPressStart);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressingListener("AddButton", OnAddLevelPurchaseLongPressing);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonLongPressEndListener("AddButton", OnAddLevelPurchaseLongPressEnd);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("AddButton", OnLevelPurchaseAddButtonClick);
            m_MainCtrl.m_LevelPurchaseUIController.EventOnDropItemClick += OnLevelPurchaseRewardItemClick;

            //和CancelButton一样
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("BGImageButton", OnLevelPurchasBackButtonClick);
            m_MainCtrl.m_LevelPurchaseUIController.SetButtonClickListener("BackButton", OnLevelPurchasBackButtonClick);
        }

        /// <summary>
        /// Added on start and resume, removed on pause and stop, so it stays attached only while
        /// the task is active.
        /// </summary>
        private void RegiserNetworkEvent()
        {
            PlayerCtx.GetLBBattlePass().EventOnChallangeQuestGroupChange += OnChallangeQuestGroupChange;
        }

        private void UnRegiserNetworkEvent()
        {
            PlayerCtx.GetLBBattlePass().EventOnChallangeQuestGroupChange -= OnChallangeQuestGroupChange;
        }

        /// <summary>
        /// Any change of the server's challenge group leaves the screen.
        /// </summary>
        void OnChallangeQuestGroupChange(int pId, int groupId)
        {
            OnBackButtonClick(null);
        }

        void ToggleTabClickReward(UIControllerBase ctrl)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Resets to the server's current week and sets all three challenge masks, so the tab, its
        /// week page and the tier progress are all redrawn.
        /// </summary>
        void ToggleTabClickChallange(UIControllerBase ctrl)
        {
            m_CurChageSelectWeekIndex = PlayerCtx.GetBattlePassDC().GetChallangeQuestGroupIndex();

            EnablePipelineStateMask(PipeLineStateMaskType.ChallangeWeeklyChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.ChallangeAccRewardGet);
            EnablePipelineStateMask(PipeLineStateMaskType.ChallengeTab);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Ignored while UI input is disabled; the task pauses only when the add-currency flow
        /// calls back with true.
        /// </summary>
        void OnAddMoneyClick(CurrencyType type)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            CommonUITaskHelper.ToAddCurrency(type, CurrentIntent, (ret) =>
            {
                if (ret)
                {
                    Pause();
                }
            });
        }

        /// <summary>
        /// Pauses, then returns to the intent that opened this screen; also called with a null
        /// controller for PeriodError and group changes.
        /// </summary>
        void OnBackButtonClick(UIControllerBase ctrl)
        {
            Pause();
            var returnableIntent = CurrentIntent as UIIntentReturnable;
            UIManager.Instance.ReturnUITask(
              returnableIntent.PrevTaskIntent);
        }

        /// //////////////////    LevelPurchaseUI
        void OnLevelPurchaseCancelButtonClick(UIControllerBase ctrl)
        {
            // Closes the purchase panel and redraws the reward tab so its counts match any change.
            m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
            EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Price is levels × configured unit price, e.g. 5 levels at 100 cost 500, compared with
        /// the player's real money. The message box shows a confirm text built from string 14 or a
        /// not-enough-money text, and its callback either sends the purchase or opens the
        /// add-currency flow.
        /// </summary>
        void OnLevelPurchaseConfirmButtonClick(UIControllerBase ctrl)
        {
            int costConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_BattlePassLevelPurchaseConsumePrice).Value;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ulong realMoney = playerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
            bool enough = realMoney >= (ulong)(m_CurLevelPurchaseTotalLevelCount * costConst);
            string titleStr = enough ? string.Format(GetStringTableForBattlePass(14), m_CurLevelPurchaseTotalLevelCount * costConst, m_CurLevelPurchaseTotalLevelCount.ToString()) : StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
            MsgBoxUITask.ShowMsgBox(titleStr, () =>
            {
                if (enough)
                {
                    BattlePassLevelPurchaseReqTask reqTask = new BattlePassLevelPurchaseReqTask(m_CurLevelPurchaseTotalLevelCount);
                    // On success closes the panel if open and redraws the reward tab; a server
                    // error code is shown as a tip and a network error is only logged.
                    reqTask.EventOnStop += (Task task) =>
                    {
                        BattlePassLevelPurchaseReqTask returnTask = task as BattlePassLevelPurchaseReqTask;
                        if (returnTask.IsNetworkError)
                        {
                            Debug.LogError(" OnLevelPurchaseConfirmButtonClick returnTask.IsNetworkError ");
                        }
                        else
                        {
                            if (returnTask.ReqResult == ErrorCode.OK)
                            {
                                if (m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.GetCurrentUIState() == null ||
                                  !m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.GetCurrentUIState().StateName.Equals("Close"))
                                {
                                    m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
                                }
                                EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
                                StartUpdatePipeLine();
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.ReqResult);
                            }
                        }
                    };
                    reqTask.Start();
                }
                else
                {
                    // Not enough real money: confirming leads to the add-currency flow, and the
                    // task pauses if that flow calls back with true.
                    CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent, (ret) =>
                    {
                        if (ret)
                        {
                            Pause();
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Adds opCount and clamps to 1..CurLevelPurchaseTotalBuyCount, e.g. max 50 at level 45
        /// allows 1..5. During a long press only the level text is updated; the full refresh with
        /// the reward list runs on click or release.
        /// </summary>
        void OnLevelPurchaseBuyLevelChanged(int opCount, bool onlyLvText = false)
        {
            m_CurLevelPurchaseTotalLevelCount += opCount;
            m_CurLevelPurchaseTotalLevelCount = Mathf.Clamp(m_CurLevelPurchaseTotalLevelCount, 1, CurLevelPurchaseTotalBuyCount);

            m_MainCtrl.m_LevelPurchaseUIController.SetBuyInfoSpecia(m_CurLevelPurchaseTotalLevelCount, CurrPeriodBattlePassLevelMax);

            if (onlyLvText)
            {
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.LevalPurchase);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Turns long-press ticks into level steps. For the first 29 calls each adds 0.2 × dir and
        /// returns the accumulator as an int once its size reaches 2, so about every tenth call
        /// moves 2 levels. From the 30th call each adds 0.5 × dir plus any remainder and releases
        /// at 5, so about every tenth call moves 5. Between releases it returns 0, and the
        /// accumulator resets after each release.
        /// </summary>
        int GetLongPressingTimerVal(int dir)
        {
            float cout = 0;
            m_longPressingIntTimer++;
            if (m_longPressingIntTimer >= 30)
            {
                m_longPressingIntervalTimer += 0.5f * dir;
                if (Mathf.Abs(m_longPressingIntervalTimer) >= m_longPressing5Sec)
                {
                    cout = m_longPressingIntervalTimer;
                    m_longPressingIntervalTimer = 0;
                }
            }
            else
            {
                m_longPressingIntervalTimer += 0.2f * dir;
                if (Mathf.Abs(m_longPressingIntervalTimer) >= m_longPressing3Sec)
                {
                    cout = m_longPressingIntervalTimer;
                    m_longPressingIntervalTimer = 0;
                }
            }

            return (int)cout;
        }

        /// <summary>
        /// Resets both counters so each press starts in the slow phase.
        /// </summary>
        void OnAddLevelPurchaseLongPressStart(UIControllerBase ctrl)
        {
            m_longPressingIntTimer = 0;
            m_longPressingIntervalTimer = 0;
        }

        void OnAddLevelPurchaseLongPressing(UIControllerBase ctrl)
        {
            int cout = GetLongPressingTimerVal(1);
            OnLevelPurchaseBuyLevelChanged(cout, true);
        }

        /// <summary>
        /// dir 0 adds nothing, so this usually returns 0; the call still runs the full panel
        /// refresh for the final count.
        /// </summary>
        void OnAddLevelPurchaseLongPressEnd(UIControllerBase ctrl)
        {
            int cout = GetLongPressingTimerVal(0);
            OnLevelPurchaseBuyLevelChanged(cout, false);
            m_longPressingIntTimer = 0;
        }

        /// <summary>
        /// A click moves one level and refreshes the whole panel.
        /// </summary>
        void OnLevelPurchaseAddButtonClick(UIControllerBase ctrl)
        {
            OnLevelPurchaseBuyLevelChanged(1, false);
        }


        void OnRemoveLevelPurchaseLongPressStart(UIControllerBase ctrl)
        {
            m_longPressingIntervalTimer = 0;
            m_longPressingIntTimer = 0;
        }

        void OnRemoveLevelPurchaseLongPressing(UIControllerBase ctrl)
        {
            int cout = GetLongPressingTimerVal(-1);
            OnLevelPurchaseBuyLevelChanged(cout, true);
        }

        void OnRemoveLevelPurchaseLongPressEnd(UIControllerBase ctrl)
        {
            int cout = GetLongPressingTimerVal(0);
            OnLevelPurchaseBuyLevelChanged(cout, false);
            m_longPressingIntTimer = 0;
        }

        void OnLevelPurchaseRemoveButtonClick(UIControllerBase ctrl)
        {
            OnLevelPurchaseBuyLevelChanged(-1, false);
        }

        /// <summary>
        /// Same effect as the cancel button: close the panel and redraw the reward tab.
        /// </summary>
        void OnLevelPurchasBackButtonClick(UIControllerBase ctrl)
        {
            m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Close", forceRefill: false, logWarning: true);
            EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Refills the shortcut list with every reward not yet balanced at levels up to the clamped
        /// server level, both tracks alike. It returns how many upgraded rewards are unclaimed
        /// while the pass is not upgraded. Example: levels 1 to 3 reached, one normal and one
        /// upgraded reward each, none claimed, not upgraded: six rewards listed, returns 3.
        /// </summary>
        int GetEnoughItemByServerLevelCount()
        {
            m_tempEnoughItemBuyShortCut.Clear();
            int serverLevel = GetServerBattlePassLevel();
            int cout = 0;
            foreach (var item in m_periodLevelRewardConfList)
            {
                if (item.Level <= serverLevel)
                {
                    foreach (var reward in item.RewardList)
                    {
                        // Balanced state is kept per level and per track, so all rewards of one
                        // level and track are listed or skipped together.
                        bool getted = PlayerCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Level, false);
                        if (!getted)
                        {
                            m_tempEnoughItemBuyShortCut.Add(reward);
                        }
                    }

                    foreach (var upReward in item.UpgradedRewardList)
                    {
                        bool upGetted = PlayerCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Level, true);
                        if (!upGetted)
                        {
                            if (!PlayerCtx.GetLBBattlePass().IsUpgraded())
                            {
                                cout++;
                            }
                            m_tempEnoughItemBuyShortCut.Add(upReward);
                        }
                    }
                }
            }

            return cout;
        }

        /// <summary>
        /// Red-point check usable without a task instance: true when any level up to the player's
        /// level in the current template has an unclaimed normal reward, or an unclaimed upgraded
        /// reward while the pass is upgraded. Reads config directly, not the task's arrays.
        /// </summary>
        public static bool IsLevelRewardBalancedForRedPoint()
        {
            ProjectXPlayerContext pxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            int serverLevel = pxCtx.GetLBBattlePass().GetLevel();
            // A false value returns at once, so any value carried from an earlier row with an
            // empty list is true.
            bool currGetted = true;
            bool currUpGetted = true;
            foreach (var item in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBattlePassLevelInfo())
            {
                if (item.Value.TemplateId == pxCtx.GetLBBattlePass().GlobalPeriodInfo.LevelTemplateId && item.Value.Level <= serverLevel)
                {
                    if (item.Value.RewardList.Count > 0)
                    {
                        currGetted = pxCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Value.Level, false);
                    }

                    if (item.Value.UpgradedRewardList.Count > 0)
                    {
                        // Without the upgrade the upgraded track never raises the red point.
                        currUpGetted = pxCtx.GetLBBattlePass().IsUpgraded() ? pxCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Value.Level, true) : true;
                    }

                    if (!currGetted || !currUpGetted)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lists rewards of the levels a purchase of level levels would reach: with server level 12
        /// and 3 levels, rows with Level 13 to 15. The returned list is the shared field, cleared
        /// on the next call.
        /// </summary>
        List<QuestRewardInfo> GetEnoughItemBuLevelPurchasLevel(int level)
        {
            Debug.Log("GetEnoughItemBuLevelPurchasLevel : " + level);
            int serverLevel = GetServerBattlePassLevel();
            m_tempEnoughItemBuyLevel.Clear();
            foreach (var item in m_periodLevelRewardConfList)
            {
                if (item.Level > serverLevel && item.Level <= level + serverLevel)
                {
                    foreach (var reward in item.RewardList)
                    {
                        bool currGetted = PlayerCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Level, false);
                        if (!currGetted)
                        {
                            m_tempEnoughItemBuyLevel.Add(reward);
                        }
                    }

                    // Upgraded rewards are previewed only when the pass is already upgraded.
                    if (PlayerCtx.GetLBBattlePass().IsUpgraded())
                    {
                        foreach (var reward in item.UpgradedRewardList)
                        {
                            UnityEngine.Debug.Log(" item.Level" + item.Level);
                            bool currGetted = PlayerCtx.GetLBBattlePass().IsLevelRewardBalanced(item.Level, true);
                            if (!currGetted)
                            {
                                m_tempEnoughItemBuyLevel.Add(reward);
                            }
                        }
                    }
                }
            }

            return m_tempEnoughItemBuyLevel;
        }

        /// <summary>
        /// Toggles the small info panel: clicking the item already shown closes it, any other item
        /// opens a new panel at a zero position to the right.
        /// </summary>
        void OnLevelPurchaseRewardItemClick(FakeLBStoreItem itemInfo, CommonItemIconUIController ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Vector3 pos = Vector3.zero;
            ItemSimpleInfoUITask.PositionType type = ItemSimpleInfoUITask.PositionType.OnRight;



            // IsTheSameItem compares the shown item's type and config id.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.GetItemType(), itemInfo.GetConfgId()))
            {
                CloseItemSimpleInfoPanel();
            }
            else
            {
                ShowItemSimpleInfoPanel(itemInfo, pos, type);
            }
        }

        /// <summary>
        /// Only forgets the reference, so the next click on that item opens the panel again.
        /// </summary>
        protected void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// A null item is ignored; the panel opens with the NoButton key and its events are cleared
        /// right after it starts.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(FakeLBStoreItem item, Vector3 pos, ItemSimpleInfoUITask.PositionType type)
        {
            if (item == null)
            {
                return;
            }

            var buttonTxtKey = "NoButton";

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, true, pos, buttonTxtKey, type);
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
            }
        }

        /// //////////////////    Reward
        void OnTabRewardLevelPurchaseButonClick(UIControllerBase ctr)
        {
            // At max level the panel stays closed and a tip is shown.
            if (IsPlayerFullLevel())
            {
                TipWindowUITask.ShowTipWindow(GetStringTableForBattlePass(17));
            }
            else
            {
                // The count restarts at the initial value clamped to the levels left, e.g. 10
                // becomes 5 when five levels remain.
                m_CurLevelPurchaseTotalLevelCount = Mathf.Clamp(BUY_LEVELPURCHASE_INIT_COUNT, 1, CurLevelPurchaseTotalBuyCount);

                EnablePipelineStateMask(PipeLineStateMaskType.LevalPurchase);
                m_MainCtrl.m_LevelPurchaseUIController.PanelUIState.SetToUIStateExtra("Show", forceRefill: false, logWarning: true);
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Recomputes the unclaimed list first so the check and the tips match current state; with
        /// nothing unclaimed a tip is shown and no request is sent. On success each reward gets its
        /// own tip, then the list is cleared and the reward tab redrawn.
        /// </summary>
        public void OnTabRewardShortcutButtonGetButtonClick(UIControllerBase ctr)
        {
            GetEnoughItemByServerLevelCount();

            if (m_tempEnoughItemBuyShortCut.Count <= 0)
            {
                TipWindowUITask.ShowTipWindow(GetStringTableForBattlePass(15));
                return;
            }

            BattlePassAllLevelRewardBalanceReqTask task = new BattlePassAllLevelRewardBalanceReqTask();
            task.EventOnStop += (Task task1) =>
            {
                BattlePassAllLevelRewardBalanceReqTask returnTask = task1 as BattlePassAllLevelRewardBalanceReqTask;
                if (!returnTask.IsNetworkError)
                {
                    if (returnTask.SetReqResult == ErrorCode.OK)
                    {
                        foreach (QuestRewardInfo item in m_tempEnoughItemBuyShortCut)
                        {
                            string rewardString = QuestUIHelper.GetRewardStringWithInfo(item);
                            if (!string.IsNullOrEmpty(rewardString))
                            {
                                TipWindowUITask.ShowTipWindow(rewardString);
                            }
                        }

                        m_tempEnoughItemBuyShortCut.Clear();
                        EnablePipelineStateMask(PipeLineStateMaskType.RewardTab);
                        StartUpdatePipeLine();
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.SetReqResult);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Opens the purchase screen with a returnable intent; a click from the challenge tab sets
        /// the challenge mode so going back reopens that tab.
        /// </summary>
        void OnTabRewardDescribeToBuyButtonClick(UIControllerBase ctr)
        {
            Pause();
            UIIntentReturnable returnIntent = new UIIntentReturnable(this.CurrentIntent, "BattlePassPurchaseTask", ParamKeyTabRewardMode);
            if (ctr is BattlePassMainTabChallangeUIController)
            {
                returnIntent = new UIIntentReturnable(this.CurrentIntent, "BattlePassPurchaseTask", ParamKeyTabChallengeMode);
            }

            UIManager.Instance.StartUITask(returnIntent);
        }

        /// <summary>
        /// Builds a display store item from a reward. Currency uses type Normal, id P3 and P2 as
        /// the last argument; items use type P1, id P2 and P3 as the last argument, with the bind
        /// flag set for bound items. Returns null for currency with P3 of 0 and for other reward
        /// types.
        /// </summary>
        public FakeLBStoreItem GetFakeLBStoreItem(QuestRewardInfo rewardInfo)
        {
            FakeLBStoreItem item = null;

            switch (rewardInfo.RewardType)
            {
                case EllaLio.ConfigData.QuestRewardType.QuestRewardType_Currency:
                    if (rewardInfo.P3 != 0)
                    {
                        item = new FakeLBStoreItem(EllaLio.ConfigData.StoreItemType.StoreItemType_Normal, rewardInfo.P3, false, false, rewardInfo.P2);
                    }
                    break;
                case EllaLio.ConfigData.QuestRewardType.QuestRewardType_BindItem:
                    item = new FakeLBStoreItem((EllaLio.ConfigData.StoreItemType)rewardInfo.P1, rewardInfo.P2, true, false, rewardInfo.P3);
                    break;
                case EllaLio.ConfigData.QuestRewardType.QuestRewardType_Item:
                    item = new FakeLBStoreItem((EllaLio.ConfigData.StoreItemType)rewardInfo.P1, rewardInfo.P2, false, false, rewardInfo.P3);
                    break;

            }

            return item;
        }

        /// <summary>
        /// Ship icons carry an ItemInfo in ItemData; its type, id, bind and freeze flags are copied
        /// into a store item with a last argument of 1 and shown in the detail task after pausing.
        /// </summary>
        void OnTabRewardShipDescribeButtonClick(UIControllerBase ctr)
        {
            CommonItemIconUIController item = ctr as CommonItemIconUIController;
            EllaLio.ProjectX.Common.ItemInfo itemInfo = (EllaLio.ProjectX.Common.ItemInfo)item.ItemData;
            Pause();
            ItemDetailInfoUITask itemDetailInfoUITask = ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(
                 new FakeLBStoreItem(itemInfo.m_type, itemInfo.m_configId, itemInfo.m_isBind, itemInfo.m_isFreezing, 1), CurrentIntent);
            if (itemDetailInfoUITask == null)
            {
                Debug.LogError("Start ItemDetailInfoUITask fail");
            }
        }

        /// <summary>
        /// Uses the reward tab's selection: the item index picks the level row, child index 0 the
        /// first normal reward, and child index n above 0 the upgraded reward n − 1, e.g. 2 selects
        /// UpgradedRewardList[1]. Out-of-range selections are logged and ignored.
        /// </summary>
        void OnTabRewardItemDescribeButtonClick(UIControllerBase ctr)
        {
            if (m_periodLevelRewardConfList.Length <= m_MainCtrl.m_TabRewardUIController.m_SelectItemIndex ||
                m_MainCtrl.m_TabRewardUIController.m_SelectItemIndex == -1)
            {
                Debug.LogError("OnTabRewardItemDescribeButtonClick  Error" + m_MainCtrl.m_TabRewardUIController.m_SelectItemIndex);
                return;
            }
            ConfigDataBattlePassLevelInfo info = m_periodLevelRewardConfList[m_MainCtrl.m_TabRewardUIController.m_SelectItemIndex];
            QuestRewardInfo setInfo = null;
            if (m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex > 0)
            {
                int index = m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex - 1;
                if (info.UpgradedRewardList.Count <= index)
                {
                    Debug.LogError("OnTabRewardItemDescribeButtonClick  Error" + m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex);
                    return;
                }
                setInfo = info.UpgradedRewardList[m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex - 1];
            }
            else
            {
                if (info.RewardList.Count <= m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex)
                {
                    Debug.LogError("OnTabRewardItemDescribeButtonClick  Error" + m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex);
                    return;
                }
                setInfo = info.RewardList[m_MainCtrl.m_TabRewardUIController.m_SelecteItemChildIndex];
            }

            var item = GetFakeLBStoreItem(setInfo);

            // Input is turned off before pausing while the detail task starts.
            EnableUIInput(false);
            Pause();
            ItemDetailInfoUITask itemDetailInfoUITask = ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, CurrentIntent);
            if (itemDetailInfoUITask == null)
            {
                Debug.LogError("Start ItemDetailInfoUITask fail");
            }
        }

        /// <summary>
        /// Claims one level reward on one track. onEnd receives false on a network error and true
        /// on success; a server error only shows a tip and onEnd is not called.
        /// </summary>
        void SendGetBattlePassLevReq(int level, bool isUpgrade, Action<bool, bool> onEnd)
        {
            Debug.Log("SendGetBattlePassLevReq  " + level + isUpgrade);
            BattlePassRewardBalanceReqTask task = new BattlePassRewardBalanceReqTask(level, isUpgrade);
            task.EventOnStop += (Task task1) =>
            {
                BattlePassRewardBalanceReqTask returnTask = task1 as BattlePassRewardBalanceReqTask;
                if (returnTask.IsNetworkError)
                {
                    onEnd?.Invoke(false, isUpgrade);
                }
                else
                {
                    if (returnTask.SetReqResult == ErrorCode.OK)
                    {
                        onEnd(true, isUpgrade);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.SetReqResult);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Stops at the last week with a tip; otherwise moves one week on and redraws only the week
        /// page.
        /// </summary>
        void OnTabChallengeNextWeekButtonClick(UIControllerBase ctrl)
        {
            if (m_CurChageSelectWeekIndex >= CurrChallangeQuestGroupInfoMaxIndex)
            {
                m_CurChageSelectWeekIndex = CurrChallangeQuestGroupInfoMaxIndex;
                TipWindowUITask.ShowTipWindow(GetStringTableForBattlePass(8));
                return;
            }
            m_CurChageSelectWeekIndex++;
            m_CurChageSelectWeekIndex = Mathf.Clamp(m_CurChageSelectWeekIndex, 0, CurrChallangeQuestGroupInfoMaxIndex);

            EnablePipelineStateMask(PipeLineStateMaskType.ChallangeWeeklyChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Stops at week 0 with a tip; otherwise moves back one week.
        /// </summary>
        void OnTabChallengeLastWeekButtonClick(UIControllerBase ctrl)
        {
            if (m_CurChageSelectWeekIndex <= 0)
            {
                m_CurChageSelectWeekIndex = 0;
                TipWindowUITask.ShowTipWindow(GetStringTableForBattlePass(7));
                return;
            }
            m_CurChageSelectWeekIndex--;
            m_CurChageSelectWeekIndex = Mathf.Clamp(m_CurChageSelectWeekIndex, 0, CurrChallangeQuestGroupInfoMaxIndex);

            EnablePipelineStateMask(PipeLineStateMaskType.ChallangeWeeklyChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Recomputes tier state and sends the claim only when the first unclaimed tier is
        /// complete; the tier index itself is the request argument.
        /// </summary>
        void OnChallengeGetButtonAccClick(UIControllerBase ctrl)
        {
            int targetIndex = -1;
            int curCount = 0;
            int totalCount = 0;
            bool getAll = false;
            if (!TryGetChallengeAccState(out targetIndex, out curCount, out totalCount, out getAll))
            {
                return;
            }

            ConfigDataBattlePassChallangeQuestAccRewardInfo info = m_challengeQuestAccRewardConfList[targetIndex];

            Debug.Log("BattlePassChallangeQuestAccRewardBalanceReqTask  :  " + targetIndex);
            var task = new BattlePassChallangeQuestAccRewardBalanceReqTask(targetIndex);
            task.EventOnStop += (Task task1) =>
            {
                BattlePassChallangeQuestAccRewardBalanceReqTask returnTask = task1 as BattlePassChallangeQuestAccRewardBalanceReqTask;
                if (returnTask.IsNetworkError)
                {
                    Debug.LogError("BattlePassChallangeQuestAccRewardBalanceReqTask  : NetworkError  ");
                }
                else if (returnTask.ReqResult == ErrorCode.OK)
                {
                    // The tip names the drop box of the upgraded or normal track, depending on
                    // whether the pass is upgraded.
                    int itemId = PlayerCtx.GetLBBattlePass().IsUpgraded() ? info.UpgradedRewardItemId : info.RewardItemId;
                    string dropBoxStr = SolarSystemUIHelper.GetDropBoxItemDescStr(StoreItemType.StoreItemType_CrackBox, itemId, 1);
                    string tipString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
                    TipWindowUITask.ShowTipWindow(string.Format(tipString, dropBoxStr));

                    EnablePipelineStateMask(PipeLineStateMaskType.ChallangeAccRewardGet);
                    StartUpdatePipeLine();
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.ReqResult);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Period end is the period start plus the configured value taken as hours; the result is
        /// that end minus server time and turns negative once the period is over.
        /// </summary>
        public static TimeSpan GetRemainGetRemainBattelPassDateTime()
        {
            ProjectXPlayerContext pxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int hour = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_BattlePassPeriodDays).Value;
            DateTime currPeriodStartTime = pxCtx.GetLBBattlePass().GetCurrPeriodStartTime();
            DateTime outTime = currPeriodStartTime.AddHours(hour);

            return outTime - pxCtx.GetCurrServerTime();
        }

        /// <summary>
        /// Whole days when at least one remains, e.g. 2.7 days shows 2; otherwise hours rounded up,
        /// e.g. 5.3 hours shows 6; under one hour, or a negative span, shows 1 hour.
        /// </summary>
        public static string GetRemainBattelPassDays()
        {
            TimeSpan ts = GetRemainGetRemainBattelPassDateTime();
            long tDays = (long)ts.TotalDays;
            if (tDays >= 1)
            {
                return StringFormatUtil.GetStringByTwoNounsConcatenation(tDays.ToString(), StringFormatUtil.GetUnitDayString());
            }
            else
            {
                long tHours = (long)ts.TotalHours;
                if (tHours >= 1)
                {
                    int hours = Mathf.CeilToInt((float)ts.TotalHours);
                    return StringFormatUtil.GetStringByTwoNounsConcatenation(hours.ToString(), StringFormatUtil.GetUnitHourString());
                }
            }

            return StringFormatUtil.GetStringByTwoNounsConcatenation("1", StringFormatUtil.GetUnitHourString());
        }

        /// <summary>
        /// Week 2, for example, runs from hour 336 to hour 504 after the period start. A later week
        /// than the server's shows time until it unlocks (string 1), the current week shows time
        /// until it ends (string 2), and an earlier week shows string 0.
        /// </summary>
        public static string GetRemainBattlePassChallengeDayOrHourByWeekIndex(int weekIndex)
        {
            ProjectXPlayerContext pxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            DateTime curPeriodStartTime = pxCtx.GetLBBattlePass().GetCurrPeriodStartTime();
            DateTime startTime = curPeriodStartTime.AddHours(weekIndex * WEEK_HOURS);
            DateTime outTime = curPeriodStartTime.AddHours((weekIndex + 1) * WEEK_HOURS);
            int curServerWeekIndex = pxCtx.GetBattlePassDC().GetChallangeQuestGroupIndex();
            if (weekIndex > curServerWeekIndex)
            {
                return string.Format(GetStringTableForBattlePass(1), StringFormatUtil.ConvertTimeSpanToDayOrHour(startTime - pxCtx.GetCurrServerTime()));
            }
            else if (weekIndex == curServerWeekIndex)
            {
                return string.Format(GetStringTableForBattlePass(2), StringFormatUtil.ConvertTimeSpanToDayOrHour(outTime - pxCtx.GetCurrServerTime()));
            }

            return GetStringTableForBattlePass(0);
        }

        /// <summary>
        /// Filters the three config tables by the period's template ids; levels are sorted by Level
        /// and groups by Index, while tiers keep config order.
        /// </summary>
        public void GetBattlePassConfDict()
        {
            ConfigDataBattlePassPeriodInfo periodInfo = PlayerCtx.GetLBBattlePass().GlobalPeriodInfo;
            if (periodInfo == null)
            {
                Debug.LogError("  ERROR : PlayerCtx.GetLBBattlePass().GlobalPeriodInfo = NULL ");
            }

            m_periodLevelRewardConfList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBattlePassLevelInfo().
                Where(t => t.Value.TemplateId == periodInfo.LevelTemplateId).OrderBy(t => t.Value.Level).Select(t => t.Value).ToArray();

            m_challengeQuestGroupConfList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBattlePassChallangeQuestGroupInfo().
                Where(t => t.Value.TemplateId == periodInfo.ChallangeGroupTemplateId).OrderBy(t => t.Value.Index).Select(t => t.Value).ToArray();


            m_challengeQuestAccRewardConfList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBattlePassChallangeQuestAccRewardInfo().
                 Where(t => t.Value.TemplateId == periodInfo.ChallangeAccRewardTemplateId).Select(t => t.Value).ToArray();

            // Max level is the row count minus one, e.g. 51 level rows give 50.
            CUR_PERIOD_LEVEL_MAX = m_periodLevelRewardConfList != null ? m_periodLevelRewardConfList.Length - 1 : 0;
        }

        /// <summary>
        /// Linear search by the row's Index field, not its array position; logs and returns null
        /// when no row matches.
        /// </summary>
        public ConfigDataBattlePassChallangeQuestGroupInfo GetBattlePassChallengeInfoByWeek(int weekIndex)
        {
            foreach (var item in m_challengeQuestGroupConfList)
            {
                if (item.Index == weekIndex)
                {
                    return item;
                }
            }

            Debug.LogError("GetBattlePassChallengeInfoByWeek Error " + weekIndex);

            return null;
        }

        /// <summary>
        /// Player level clamped to 0..CUR_PERIOD_LEVEL_MAX, e.g. 55 with a max of 50 gives 50; the
        /// max comes from config loaded by a task instance.
        /// </summary>
        public static int GetServerBattlePassLevel()
        {
            ProjectXPlayerContext pxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int curLevel = pxCtx.GetLBBattlePass().GetLevel();

            return Mathf.Clamp(curLevel, 0, CUR_PERIOD_LEVEL_MAX);
        }

        /// <summary>
        /// Uses the unclamped server level, so any level at or above the max counts as full.
        /// </summary>
        public bool IsPlayerFullLevel()
        {
            return PlayerCtx.GetLBBattlePass().GetLevel() >= CUR_PERIOD_LEVEL_MAX;
        }

        /// <summary>
        /// Reads ship ids from the period's upgrade reward list; an index past its end is logged
        /// and a fixed fallback id is returned.
        /// </summary>
        public static int GetTrumpItemShip(int index)
        {
            ProjectXPlayerContext pxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ConfigDataBattlePassPeriodInfo period = pxCtx.GetLBBattlePass().GlobalPeriodInfo;
            if (period.UpgradeRewardList.Count <= index)
            {
                Debug.LogError(" BattlePassPeriodInfo UpgradeRewardList ERROR   count  " + period.UpgradeRewardList.Count);
                return 7311;
            }
            return period.UpgradeRewardList[index];
        }

        /// <summary>
        /// Maps a small local id to a string table entry; ids without a case return an empty
        /// string.
        /// </summary>
        public static string GetStringTableForBattlePass(int id)
        {
            string tableString = string.Empty;
            switch (id)
            {
                case 0:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassChallengeTimeOut);
                    break;

                case 1:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassCurChallengeUnlockTime);
                    break;

                case 2:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassCurChallengeOutTime);
                    break;

                case 3:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassBuyPacketTips);
                    break;

                case 4:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassBuyBindPacketTips);
                    break;
                case 6:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassLevelsRequireUpgrade);
                    break;
                case 7:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassChallengeItemNone);
                    break;
                case 8:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassChallengeItemLast);
                    break;

                case 9:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassChallengeCurWeekIndex);
                    break;

                case 10:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassRewardGetTips);
                    break;

                case 11:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassRewardCatNormal);
                    break;
                case 12:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassRewardCatUpgrade);
                    break;
                case 13:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassChallengeAccRequireCount);
                    break;
                case 14:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassUpgradeRequire);
                    break;
                case 15:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassAwardNone);
                    break;
                case 16:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassGetSuperAward);
                    break;
                case 17:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassLevelMax);
                    break;
                case 18:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassLevelGetSuffix);
                    break;
                case 19:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassGetAccNormal);
                    break;
                case 20:
                    tableString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattlePassGetAccUpgrade);
                    break;
            }
            return tableString;
        }

        /// <summary>
        /// Levels left before the cap, e.g. max 50 at level 45 gives 5; uses the unclamped level.
        /// </summary>
        public int CurLevelPurchaseTotalBuyCount
        {
            get
            {
                return CurrPeriodBattlePassLevelMax - PlayerCtx.GetLBBattlePass().GetLevel();
            }
        }

        /// <summary>
        /// Highest week index counting from 0; null config gives 0 and an empty array gives -1.
        /// </summary>
        protected int CurrChallangeQuestGroupInfoMaxIndex
        {
            get
            {
                return (m_challengeQuestGroupConfList != null ? (m_challengeQuestGroupConfList.Length - 1) : 0);
            }
        }

        protected int CurrPeriodBattlePassLevelMax
        {
            get
            {
                return CUR_PERIOD_LEVEL_MAX;
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// The player context is cast on each access rather than cached.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

                return playerCtx;
            }
        }

        #endregion Register and Event
    }
}
