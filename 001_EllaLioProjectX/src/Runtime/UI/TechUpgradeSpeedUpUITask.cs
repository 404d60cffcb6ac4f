/*
 * Shows a panel for shortening one tech's running upgrade, either by using one of three speed-up
 * items or by paying real money. UpdateDataCache reads the tech id from the intent, and
 * CollectAllDynamicResForLoad uses it to gather the tech icon, the speed-up item icons and the
 * rank frame sprites. InitAllUIControllers subscribes to the controller's button events and to the
 * player context's tech-upgrade notification, and OnStop removes those subscriptions. A successful
 * item request reruns the update pipeline to refresh the panel. A tech-upgrade notification for
 * the shown tech, or a failed money request, plays the Close effect, pauses the task and returns
 * to the intent it was opened from.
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
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpUITask : UITaskBase
    {
        /// <summary>
        /// Intent parameter that holds the tech id as a boxed int. StartTechUpgradeSpeedUpUITask
        /// writes it and UpdateDataCache reads it back.
        /// </summary>
        public const string ParamKey_SelectedTechId = "SelectedTechId";

        public TechUpgradeSpeedUpUITask(string name)
            : base(name)
        {
            // There is a single UI layer loaded from this prefab. The one controller attaches to
            // the prefab's root object inside that layer and is created from its type name.
            m_layerDescArray = new UITaskBase.LayerDesc[1]
            {
                new UITaskBase.LayerDesc() {m_layerName = "TechUpgradeSpeedUpUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Tech/TechUpgradeAccerlateUIPrefab.prefab", m_isUILayer = true}
            };
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1]
            {
                new UITaskBase.UIControllerDesc(){m_attachLayerName = "TechUpgradeSpeedUpUILayer", m_attachPath = "TechUpgradeAccerlateUIPrefab", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeSpeedUpUIController"), m_ctrlName = "TechUpgradeSpeedUpUIController"},
            };
        }

        /// <summary>
        /// Wrapping returnToIntent in a returnable intent is what lets CloseSpeedUpPanel go back to
        /// the caller. The `as` cast yields null if the manager returns some other task type.
        /// </summary>
        public static TechUpgradeSpeedUpUITask StartTechUpgradeSpeedUpUITask(UIIntent returnToIntent, int techId)
        {
            var newIntent = new UIIntentReturnable(returnToIntent, TaskName);
            newIntent.SetParam(TechUpgradeSpeedUpUITask.ParamKey_SelectedTechId, techId);
            return UIManager.Instance.StartUITask(newIntent) as TechUpgradeSpeedUpUITask;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer is pushed back onto the scene stack only when it has left it, so
            // resuming a task whose layer is still stacked does not push it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // These removals mirror the subscriptions in InitAllUIControllers. Without them, the
            // controller and the player context would still hold this task's handlers and call
            // them after it stops.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSpeedUpItemClick -= OnSpeedUpItemClick;
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
                m_mainCtrl.EventOnUpgradeImmediateButtonClick -= OnUpgradeImmediatelyButtonClick;
                m_mainCtrl.EventOnUpgradInfoBGButtonClick -= OnUpgradeInfoBGButtonClick;
                m_mainCtrl.EventOnDetailButtonClick -= OnDetailButtonClick;
            }

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnTechUpgradeNtf -= OnTechUpgradeNtf;
            }

            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // The id is reset first, so a missing custom intent or a missing parameter leaves tech
            // 0 rather than the previously shown tech.
            m_currentTechId = 0;

            var curIntentCustom = CurrentIntent as UIIntentCustom;
            if (curIntentCustom == null)
                return;

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            object paramResultObj;
            if (curIntentCustom.TryGetParam(TechUpgradeSpeedUpUITask.ParamKey_SelectedTechId, out paramResultObj))
            {
                // This unboxing needs an int; a value of any other type stored under the key
                // throws InvalidCastException.
                m_currentTechId = (int)paramResultObj;
            }

            var techData = projectXPlayerContext.GetLBTech().GetTechById(m_currentTechId);
            // A tech with no record in the player's tech data is treated as level 0.
            m_currentTechLevel = techData == null ? 0 : techData.GetLevel();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Each path is checked with Contains before it is added, so an icon or rank frame
            // shared by several items is requested only once. For example, two items of the same
            // rank add one frame path.
            var result = new List<string>();

            var configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_currentTechId);
            var spritePath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configData.IconArtResString);
            if (!string.IsNullOrEmpty(spritePath) && !result.Contains(spritePath))
            {
                result.Add(spritePath);
            }

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var upgradeInfo = projectXPlayerContext.GetLBTech().GetUpgradeInfo(m_currentTechId);
            // Item icons and frames are collected only while the tech has upgrade info; otherwise
            // only the tech icon and the five fixed rank images are loaded.
            if (upgradeInfo != null)
            {
                // Slots 0 to 2 are the three speed-up item positions, mapped to item ids by
                // TechUpgradeManageUITask. Index 2 is also MinSpeedUpItemIndex.
                for (var i = 0; i < 3; i++)
                {
                    var itemId = TechUpgradeManageUITask.GetSpeedUpItemIdWithIndex(i);
                    var itemConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
                    var itemIconSpritePath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", itemConf.IconResPath);
                    if (!string.IsNullOrEmpty(itemIconSpritePath) && !result.Contains(itemIconSpritePath))
                    {
                        result.Add(itemIconSpritePath);
                    }

                    var rankLv = ClientStoreItemBaseHelper.GetItemRankLevel(itemConf);
                    var rankFrameSpritePath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rankLv);
                    if (!string.IsNullOrEmpty(rankFrameSpritePath) && !result.Contains(rankFrameSpritePath))
                    {
                        result.Add(rankFrameSpritePath);
                    }
                }
            }

            // The five rank images are added on every load, without the duplicate check used
            // above.
            result.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1Image.png@R1Image");
            result.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2Image.png@R2Image");
            result.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3Image.png@R3Image");
            result.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4Image.png@R4Image");
            result.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5Image.png@R5Image");

            return result;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only one controller description exists, so the first created controller is the main
            // one.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeSpeedUpUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSpeedUpItemClick += OnSpeedUpItemClick;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                m_mainCtrl.EventOnUpgradeImmediateButtonClick += OnUpgradeImmediatelyButtonClick;
                m_mainCtrl.EventOnUpgradInfoBGButtonClick += OnUpgradeInfoBGButtonClick;
                m_mainCtrl.EventOnDetailButtonClick += OnDetailButtonClick;

                // The notification handler is subscribed only when the controller exists, which
                // keeps it paired with the removal in OnStop.
                var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                projectXPlayerContext.EventOnTechUpgradeNtf += OnTechUpgradeNtf;
            }
        }

        protected override void UpdateView()
        {
            // The loaded sprite dictionary is passed along so the controller can draw the icons
            // collected in CollectAllDynamicResForLoad.
            m_mainCtrl.UpdateSpeedUpPanelInfo(m_currentTechId, m_dynamicResCacheDict);

            // The Show effect plays only on the first pipeline run or on a resume, not on
            // refreshes such as the one started after an item speed-up.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                var playEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Show");

                var enterUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, playEffectInfo);
                PlayUIProcess(enterUIProcess, true);
            }
        }

        /// <summary>
        /// After the Close effect process finishes, the callback pauses this task and returns to
        /// the caller's intent. The callback does not check isCompleted. Returning to
        /// TechUpgradeManageUITask also sets that task's mode to "NormalMode".
        /// </summary>
        void CloseSpeedUpPanel()
        {
            Debug.Log("TechUpgradeSpeedUpUITask::CloseSpeedUpPanel");
            var playEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close");

            var closeUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, playEffectInfo);
            PlayUIProcess(closeUIProcess, true, (currProcess, isCompleted) =>
            {
                Pause();
                var intentReturnable = m_currIntent as UIIntentReturnable;
                if (intentReturnable != null)
                {
                    if (intentReturnable.PrevTaskIntent.TargetTaskName == "TechUpgradeManageUITask")
                    {
                        intentReturnable.PrevTaskIntent.TargetMode = "NormalMode";
                    }

                    UIManager.Instance.ReturnUITask(intentReturnable.PrevTaskIntent);
                }
            });
        }

        void OnCloseButtonClick()
        {
            // Clicks are ignored while input is disabled, for example while an item request is in
            // flight.
            if (!IsUIInputEnable)
                return;

            CloseSpeedUpPanel();
        }

        void OnUpgradeInfoBGButtonClick()
        {
            if (!IsUIInputEnable)
                return;

            // Clicking the upgrade-info background hides the level detail panel that
            // OnDetailButtonClick shows.
            m_mainCtrl.ShowOrHideTechDetailLevelPropInfo(false);
        }

        void OnDetailButtonClick()
        {
            if (!IsUIInputEnable)
                return;

            var techData = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_currentTechId);
            m_mainCtrl.ShowOrHideTechDetailLevelPropInfo(true, techData);
        }

        void OnUpgradeImmediatelyButtonClick()
        {
            if (!IsUIInputEnable)
                return;

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var upgradeInfo = projectXPlayerContext.GetLBTech().GetUpgradeInfo(m_currentTechId);
            if (upgradeInfo != null)
            {
                var lackType = 0;
                var moneyCost = 0;
                // A failed check shows an error and stops here unless lackType is -1428, which
                // goes on to the confirmation window. A lackType of -1430 opens a message box that
                // leads to adding real money; any other code shows its error tip.
                if (!projectXPlayerContext.GetLBTech().CheckTechUpgradeSpeedUpByRealMoney(m_currentTechId, out moneyCost, out lackType) && lackType != -1428)
                {
                    if (lackType == -1430)
                    {
                        var msgContent = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);

                        MsgBoxUITask.ShowMsgBox(msgContent, () =>
                        {
                            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent, (ret) =>
                            {
                                if (ret)
                                {
                                    // This task is paused only when ToAddCurrency reports success
                                    // through its callback.
                                    Pause();
                                }
                            });
                        });
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(lackType);
                    }
                    return;
                }

                // The confirmation window shows moneyCost and runs the request only on confirm. A
                // zero result does nothing in this handler, so the panel changes only if
                // OnTechUpgradeNtf fires. A nonzero result shows the error and closes the panel; a
                // network error does neither.
                TechUpgradeSpeedUpWithRealMoneyUITask.StartTechUpgradeInfoUITask(moneyCost, () =>
                {
                    var task = new TechUpgradeSpeedUpWithRealMoneyReqNetTask(m_currentTechId);
                    task.EventOnStop += (Task task1) =>
                    {
                        var t = task1 as TechUpgradeSpeedUpWithRealMoneyReqNetTask;
                        if (t.IsNetworkError)
                            return;

                        if (t.TechUpgradeSpeedUpWithMoneyResult != 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(t.TechUpgradeSpeedUpWithMoneyResult);

                            CloseSpeedUpPanel();
                        }
                    };
                    task.Start();
                });
            }
        }

        void OnSpeedUpItemClick(int itemIdx)
        {
            Debug.Log("TechUpgradeInfoUITask OnSpeedUpItemClick: " + itemIdx);

            if (!IsUIInputEnable)
                return;

            // Input stays off until a path below turns it back on: an empty stock, a cancelled
            // confirmation, or the end of the item request.
            EnableUIInput(false);

            var itemId = TechUpgradeManageUITask.GetSpeedUpItemIdWithIndex(itemIdx);

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            var itemCount = projectXPlayerContext.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId);
            // An empty stock shows error tip -1457 and turns input back on.
            if (itemCount == 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1457);

                EnableUIInput(true);
                return;
            }

            var endTime = projectXPlayerContext.GetLBTech().GetUpgradeInfo(m_currentTechId).m_endTime;
            // Remaining time is the upgrade's end time minus the current server time.
            var changeTime = endTime.Subtract(projectXPlayerContext.GetCurrServerTime());
            var itemConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            // The item's Param is compared with the remaining seconds, and any slot other than
            // MinSpeedUpItemIndex then needs confirmation. For example, 600 s remaining against a
            // Param of 3600 opens the confirmation box, while slot 2 sends the request at once.
            // The message shows the remaining time and the item's name.
            if (changeTime.TotalSeconds < itemConf.Param && itemIdx != MinSpeedUpItemIndex)
            {
                var changeTimeStr = StringFormatUtil.ConvertTimpSpanToString(changeTime);
                var itemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(itemConf.NameStrKey);
                var msgContent = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BaseRedeploy_SpeedUpRedeployWithItem);
                var msgFormatStr = string.Format(msgContent, changeTimeStr, itemName);
                MsgBoxUITask.ShowMsgBox(msgFormatStr, () =>
                {
                    SendSpeedUpWithItemNetworkReq(itemId);
                }, () =>
                {
                    EnableUIInput(true);
                });
            }
            else
            {
                SendSpeedUpWithItemNetworkReq(itemId);
            }
        }

        void SendSpeedUpWithItemNetworkReq(int itemId)
        {
            var speedupReq = new TechUpgradeSpeedUpReqNetTask(m_currentTechId, itemId, 1);
            speedupReq.EventOnStop += (Task task) =>
            {
                // Input is turned back on before any other check, so it returns even on a network
                // error or a failed result.
                EnableUIInput(true);

                var t = task as TechUpgradeSpeedUpReqNetTask;
                if (t.IsNetworkError)
                    return;

                if (t.TechUpgradeSpeedUpResult == 0)
                {
                    // The refresh runs only while the task is Running, so a paused or stopped task
                    // does not rebuild its panel.
                    if (State == TaskState.Running)
                    {
                        StartUpdatePipeLine();
                    }
                }
            };
            speedupReq.Start();
        }

        void OnTechUpgradeNtf(int techId, int techLevel, bool isByTime)
        {
            // Notifications for other techs, or ones arriving while the task is not running, are
            // ignored. An upgrade completed by time adds a tip before the panel closes.
            if (State == TaskState.Running && techId == m_currentTechId)
            {
                if (isByTime)
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_UpgradeSuccessNtfToQuitCurrWindow));
                }

                CloseSpeedUpPanel();
            }
        }

        
        /// <summary>
        /// Both description properties return the arrays built in the constructor.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Target name used by StartTechUpgradeSpeedUpUITask when creating its intent.
        /// </summary>
        public const string TaskName = "TechUpgradeSpeedUpUITask";

        private int m_currentTechId;

        private int m_currentTechLevel;

        private TechUpgradeSpeedUpUIController m_mainCtrl;

        private UITaskBase.LayerDesc[] m_layerDescArray = null;

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = null;

        /// <summary>
        /// The slot index that skips the remaining-time confirmation in OnSpeedUpItemClick.
        /// </summary>
        private const int MinSpeedUpItemIndex = 2;
    }
}
