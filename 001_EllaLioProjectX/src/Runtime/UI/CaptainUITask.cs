/*
 * Runs the hired-captain screen as a UI task with five modes (TaskMode_Init, Training, Retire,
 * LearningFeat, SetWingMan); a mode is switched by setting the intent's TargetMode and restarting
 * the update pipeline. Button handlers and controller events store a selection, set
 * PipeLineStateMaskType flags and call StartUpdatePipeLine; UpdateDataCache,
 * CollectAllDynamicResForLoad, UpdateView and UpdateUI then read those flags from
 * m_currPipeLineCtx to decide what to reload and redraw. The selected captain arrives as an intent
 * parameter, while the wingman list and feat-book list are rebuilt from the player context on each
 * pass. Learning a feat book and assigning wingman slots go through network tasks that block UI
 * input until the reply arrives and then refresh the view. Actions owned by outer flows, such as
 * back, training, retire or ship display, are only forwarded through public events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns two layers and two controllers: the main captain window and a confirm panel. Both are
    /// found by position (index 0 and 1) in the descriptor arrays below, so those arrays must stay
    /// in the same order.
    /// </summary>
    public class CaptainUITask : UITaskBase
    {
        /// <summary>
        /// Each member is cast to int and used as an update-mask id through EnablePipelineStateMask
        /// and IsPipelineStateMaskNeedUpdate. The ids follow declaration order, so moving or
        /// inserting a member changes every later id. A flag set before StartUpdatePipeLine tells
        /// the next pass why it runs, so that only the affected part of the view is redrawn.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Set when the shown captain is replaced; UpdateView passes it to SetCaptainInfo as
            /// the "captain updated" argument.
            /// </summary>
            SelectedCaptainChanged,
            /// <summary>
            /// A captain feat icon was clicked; the pass clears the feat-book selection and shows
            /// feat details.
            /// </summary>
            SelecteFeat,
            CaptainDetailVisibleUpdate,
            /// <summary>
            /// Declared but not read or set anywhere in this class.
            /// </summary>
            UpdateFeatsBookStore,
            /// <summary>
            /// A feat book was picked; the pass clears the feat selection and shows book details.
            /// </summary>
            SelecteFeatsBook,
            /// <summary>
            /// Set after a successful learn/upgrade reply so the learning view shows the
            /// before/after result.
            /// </summary>
            IsCaptainLearnOrUpgradeFeats,
            /// <summary>
            /// A background click; together with the two selection flags and
            /// IsWingManItemSelectChanged it makes IsNeedLoadDynamicRes skip resource loading.
            /// </summary>
            IsBGButtonClick,
            /// <summary>
            /// A wingman slot was chosen; in SetWingMan mode it keeps m_selWingManIndex from being
            /// reset.
            /// </summary>
            IsWingManItemSelectChanged,
            /// <summary>
            /// Set when the server confirms a wingman change; like IsWingManItemSelectChanged, it
            /// keeps the slot index alive through UpdateDataCache.
            /// </summary>
            UpdateWingManState,
            /// <summary>
            /// Shows the replace-confirmation panel instead of the plain wingman panel.
            /// </summary>
            IsShowWingManSetConfirm,

            /// <summary>
            /// Shows the learning confirmation panel before the learn request is sent.
            /// </summary>
            IsShowFeatBookLearnConfirmPanel,
            /// <summary>
            /// Set by SwitchToMode on entering LearningFeat; adds the book-list show animation and
            /// fires the learning user-guide trigger.
            /// </summary>
            IsShowFeatBookListAnimation,
            /// <summary>
            /// Set by SwitchToMode on entering SetWingMan; used only to fire the wingman user-guide
            /// trigger.
            /// </summary>
            IsShowCaptainSetWingManAnimation,
        }

        /// <summary>
        /// TaskMode_Init is registered as the base mode and the other four as its sub-modes in
        /// InitlizeBeforeManagerStartIt.
        /// </summary>
        public const string TaskMode_Init = "InitMode";
        public const string TaskMode_Training = "TrainingMode";
        public const string TaskMode_Retire = "RetireMode";
        public const string TaskMode_LearningFeat = "LearningMode";
        public const string TaskMode_SetWingMan = "SetIntervene";

        /// <summary>
        /// Written into the pipeline context's m_taskNotifyDesc on start and on resume.
        /// </summary>
        public const string PipeLineCtxTaskNotifyDescInitShowEnd = "OnInitShowEnd";

        /// <summary>
        /// State names passed to CreateMainWindowProcess; PanelState_Close is also used as a state
        /// of the ship-state button.
        /// </summary>
        private const string PanelState_Show = "Show";
        private const string PanelState_Close = "Close";
        /// <summary>
        /// Used for Training and Retire, where the main window shows only its back button.
        /// </summary>
        private const string PanelState_ShowBackButtonOnly = "Show_OnlyBackButton";

        public static string ParamKey_SelectedCaptain = "SelectedCaptain";

        public const string TaskName = "CaptainUITask";

        /// <summary>
        /// Main window controller; it is null until InitAllUIControllers runs, and most methods
        /// dereference it without a check.
        /// </summary>
        private CaptainUIController m_mainCtrl;

        /// <summary>
        /// Confirm panel controller; UpdateView hides it on every pass, and UpdateUI shows it again
        /// only when a confirm flag is set.
        /// </summary>
        private CaptainConfirmPanelUIController m_confirmPanelCtrl;

        /// <summary>
        /// Captain shown on screen, taken from the intent in GetDataCacheFromUIIntent; most
        /// handlers assume it is not null.
        /// </summary>
        private LBStaticHiredCaptain m_selCaptain;
        /// <summary>
        /// Feat whose details are shown; after a learn reply it holds the new or upgraded feat.
        /// </summary>
        private LBNpcCaptainFeats m_selCaptainFeat;

        /// <summary>
        /// Feat books in the player's item store, refilled in UpdateDataCache only while in
        /// LearningFeat mode.
        /// </summary>
        private List<ILBStoreItemClient> m_featsBookList = new List<ILBStoreItemClient>();
        /// <summary>
        /// Store-item index of the selected book, not its position in m_featsBookList; -1 means
        /// none is selected.
        /// </summary>
        private int m_selFeatsBookIndex;

        /// <summary>
        /// True from the SetWingMan branch of UpdateUI until ClearContextOnUpdateViewEnd; wingman
        /// item clicks are ignored while it is set.
        /// </summary>
        private bool m_isUpdateWingManList;
        /// <summary>
        /// Feat state before a learn/upgrade, used to show the change in
        /// ShowCaptainLearnFeatsResult.
        /// </summary>
        private LBNpcCaptainFeats m_preCaptainFeat;
        /// <summary>
        /// Captains in wingman slots, in slot order; a captain's position here is its source slot
        /// in wingman requests.
        /// </summary>
        private List<LBStaticHiredCaptain> m_wingManList = new List<LBStaticHiredCaptain>();
        /// <summary>
        /// Target slot of the last wingman request; -1 clears the captain's slot. UpdateDataCache
        /// resets it in SetWingMan mode unless a slot flag is set.
        /// </summary>
        private int m_selWingManIndex;
        // need wait sever respond
        private int m_changedWingManIndex;

        /// <summary>
        /// Layer index 1 here is the confirm panel layer that BringConfirmPanelLayerToTop addresses
        /// as m_layerArray[1].
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "CaptainUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainUIPrefab.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "CaptainConfirmPanelUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainConfirmPanelUIPrefab.prefab",
                m_isUILayer = true
            },
        };
        /// <summary>
        /// Controller order must match InitAllUIControllers, which casts entry 0 to the main
        /// controller and entry 1 to the confirm panel controller.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CaptainUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainUIController"),
                m_ctrlName = "CaptainUIController"
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "CaptainConfirmPanelUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainConfirmPanelUIController"),
                m_ctrlName = "CaptainConfirmPanelUIController"
            },
        };

        /// <summary>
        /// Lock layer shared by the four function-lock entries; the element names below tell the
        /// entries apart inside it.
        /// </summary>
        private const string LockLayerName = "CaptainFunctionLockLayer";
        private const string SetWingManName = "SetWingMan";
        private const string CaptainTrainingName = "CaptainTraining";
        private const string CaptainLearningName = "CaptainLearning";
        private const string CaptainRetireName = "CaptainRetire";

        /// <summary>
        /// Outward events for actions handled by other flows; handlers raise them only when UI
        /// input is enabled.
        /// </summary>
        public event Action EventOnCaptainShipButtonClick;

        /// <summary>
        /// The two *OnUserGuide events take a completion callback so a guide step can wait for the
        /// outer action to finish.
        /// </summary>
        public event Action<Action<bool>> EventOnCaptainShipButtonClickOnUserGuide;

        public event Action EventOnCaptainTrainingButtonClick;

        public event Action<Action<bool>> EventOnCaptainTrainingButtonClickOnUserGuide;

        public event Action EventOnUpgradeButtonClick;

        public event Action EventOnCaptainRetireButtonClick;

        public event Action EventOnCaptainLearnFeatButtonClick;

        public event Action EventOnCaptainWingManButtonClick;

        public event Action<LBNpcCaptainFeats> EventOnCaptainFeatItemClick;

        public event Action EventOnBackButtonClick;

        public event Action EventOnBGButtonClick;

        public event Action<ILBStoreItemClient, Vector3> EventOnWingManShipItemClick;

        public event Action EventOnWndShowAnimEnd;

        /// <summary>
        /// The name argument is ignored; the base always receives "CaptainUITask", the class name.
        /// </summary>
        public CaptainUITask(string name)
            : base(typeof(CaptainUITask).Name)
        {
        }

        /// <summary>
        /// Hides the feat detail panel first, then plays the main window close process and calls
        /// onEnd (if any) once it has finished.
        /// </summary>
        public void HideCaptainUI(Action onEnd)
        {
            m_mainCtrl.HideCaptainFeatInfoPanel();
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(PanelState_Close, false, true), true,
                (p, r) =>
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                });
        }

        public void BringLayerToTop()
        {
            // Raises the main captain layer above others already on the scene stack.
            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
        }

        /// <summary>
        /// Pushes the confirm panel layer when it is not on the stack yet; otherwise only reorders
        /// it. Called after the show animation on start and resume.
        /// </summary>
        public void BringConfirmPanelLayerToTop()
        {
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            else
            {
                SceneManager.Instance.BringLayerToTop(m_layerArray[1] as UISceneLayer);
            }
        }

        /// <summary>
        /// Returns early with onEnd(true) when already in strMode, so no pipeline runs and no flags
        /// are set. Otherwise it clears the feat-book selection, sets mode-specific animation flags
        /// and restarts the pipeline with the new TargetMode. The lock/unlock overlay is hidden
        /// while in Training or Retire and shown again when returning to Init from either of them.
        /// </summary>
        public void SwitchToMode(string strMode, Action<bool> onEnd = null)
        {
            Debug.Log("CaptainUITask SwitchToMode -- " + strMode);
            if (m_currMode == strMode)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }

            // Assumes the current intent is a UIIntentCustom; TargetMode is the mode the next
            // pipeline pass switches to.
            var currIntent = m_currIntent as UIIntentCustom;
            currIntent.TargetMode = strMode;
            m_selFeatsBookIndex = -1;

            if (strMode == TaskMode_LearningFeat)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowFeatBookListAnimation);
            }

            if (strMode == TaskMode_SetWingMan)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowCaptainSetWingManAnimation);
            }

            if (strMode == TaskMode_Init)
            {
                // The overlay is re-shown only when leaving Training or Retire, the two modes that
                // hid it below.
                if (m_currMode == TaskMode_Training || m_currMode == TaskMode_Retire)
                {
                    GameFunctionLockAndUnlockUITask.Instance.SetVisible(this, true);
                }
            }

            if (strMode == TaskMode_Training || strMode == TaskMode_Retire)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetVisible(this, false);
            }

            StartUpdatePipeLine(currIntent, false, false, true, onEnd);
        }

        /// <summary>
        /// Paused task: stores the captain in the intent and resumes in Init mode with input
        /// enabled. Running with a different captain: stores it and refreshes in place when in
        /// Init, or switches to Init from other modes. The same captain while running only
        /// refreshes the ship-state button. SelectedCaptainChanged is flagged in all cases.
        /// </summary>
        public void UpdateSelectedCaptainInfo(LBStaticHiredCaptain selCaptain)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.SelectedCaptainChanged);
            if (this.State == Task.TaskState.Paused)
            {
                var currIntent = m_currIntent as UIIntentCustom;
                currIntent.SetParam(ParamKey_SelectedCaptain, selCaptain);
                currIntent.TargetMode = TaskMode_Init;
                // Input is enabled before resuming, so the resumed screen accepts clicks even if a
                // blocking step had turned input off.
                EnableUIInput(true);
                Resume(currIntent);
            } 
            else if (selCaptain != m_selCaptain)
            {
                // The old captain's feat detail would otherwise stay on screen for the new
                // captain.
                m_mainCtrl.HideCaptainFeatInfoPanel();
                var currIntent = m_currIntent as UIIntentCustom;
                currIntent.SetParam(ParamKey_SelectedCaptain, selCaptain);
                if (m_currMode == TaskMode_Init)
                {
                    StartUpdatePipeLine(currIntent, false, false);
                }
                else
                {
                    this.SwitchToMode(TaskMode_Init);
                }
            }
            // Uses m_selCaptain as it is now, which may still be the previous captain until the
            // pipeline has read the intent.
            SetShipStateButton();
        }

        /// <summary>
        /// Rect of the training button, for callers that need to point at it on screen.
        /// </summary>
        public RectTransform GetTrianButtonRect()
        {
            return m_mainCtrl.TrainingButton.transform as RectTransform;
        }

        public RectTransform GetShipShowButton()
        {
            return m_mainCtrl.ShipShowButton.transform as RectTransform;
        }

        public string GetTaskMode()
        {
            return m_currMode;
        }

        /// <summary>
        /// Registers the mode tree and the function-open entries once, before the task manager
        /// starts the task.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(
                TaskMode_Init,
                new string[]
                {
                    TaskMode_Training,
                    TaskMode_Retire,
                    TaskMode_LearningFeat,
                    TaskMode_SetWingMan,
                });

            InitFunctionOpenStateDisplayInfos();
        }

        /// <summary>
        /// Subscribes to feat update notices, undone in OnStop, and caches the pipeline context so
        /// later calls can set mask flags on it.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            PlayerCtx.EventOnHiredCaptainFeatsUpdateNtf += this.OnHiredCaptainFeatsUpdateNtf;
            m_currPipeLineCtx = this.GetPipeLineCtx();
            m_currPipeLineCtx.m_taskNotifyDesc = PipeLineCtxTaskNotifyDescInitShowEnd;
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Re-pushes the main layer if it was taken off the stack while paused, before the base
        /// resume runs the pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.m_taskNotifyDesc = PipeLineCtxTaskNotifyDescInitShowEnd;
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Undoes every listener and event subscription made in InitAllUIControllers and OnStart,
        /// and resets the selection state so a later start begins with no captain, feat, book or
        /// slot chosen.
        /// </summary>
        protected override void OnStop()
        {
            if(m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackButton", null);
                m_mainCtrl.SetButtonClickListener("TrainingButton", null);
                m_mainCtrl.SetButtonClickListener("WingManButton", null);
                m_mainCtrl.SetButtonClickListener("RetireButton", null);
                m_mainCtrl.SetButtonClickListener("LearnButton", null);
                m_mainCtrl.SetButtonClickListener("FeatsBookLearnButton", null);
                m_mainCtrl.SetButtonClickListener("BGButton", null);
                m_mainCtrl.SetButtonClickListener("ShipStateButton", null);
                m_mainCtrl.EventOnFeatBookStoreItemClick -= this.OnFeatsBookItemClick;
                m_mainCtrl.EventOnCaptainFeatItemClick -= this.OnCaptainFeatItemClick;
                m_mainCtrl.EventOnWingManItemClick -= this.OnCaptainWingManItemClick;
                m_mainCtrl.EventOnFeatBookStoreItemFilled -= this.OnFeatBookStoreItemFilled;
                m_mainCtrl.EventOnCaptainShipButtonClick -= this.OnShipButtonClick;
            }
            
            if(m_confirmPanelCtrl != null)
            {
                m_confirmPanelCtrl.SetButtonClickListener("WingManReplaceConfirmButton", null);
                m_confirmPanelCtrl.SetButtonClickListener("WingManReplaceCancelButton", null);
                m_confirmPanelCtrl.SetButtonClickListener("LeaningConfirmButton", null);
                m_confirmPanelCtrl.SetButtonClickListener("LeaningCancelButton", null);
                m_confirmPanelCtrl.EventOnWingManShipItemClick -= this.OnWingManShipItemClick;
            }
            
            this.EventOnBackButtonClick = null;
            this.EventOnCaptainShipButtonClick = null;
            m_selCaptain = null;
            m_selCaptainFeat = null;
            m_selFeatsBookIndex = -1;
            m_preCaptainFeat = null;
            m_wingManList.Clear();
            m_selWingManIndex = -1;

            // PlayerCtx reads the game manager each time and may be null during shutdown, hence
            // the check.
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnHiredCaptainFeatsUpdateNtf -= this.OnHiredCaptainFeatsUpdateNtf;
            }

            base.OnStop();
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline pass.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads the captain from the intent, rebuilds the wingman list, then adjusts selections
        /// for the current mode.
        /// </summary>
        protected override void UpdateDataCache()
        {
            GetDataCacheFromUIIntent();

            // Slot order from GetWingManList is kept, so an index here matches a server slot
            // index.
            m_wingManList.Clear();

            var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            foreach (var wingMan in playerCtx.GetLBHiredCaptainManagement().GetWingManList())
            {
                var captain = playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(wingMan);
                m_wingManList.Add(captain);
            }
            switch (m_currMode)
            {
                case TaskMode_LearningFeat:
                    m_featsBookList.Clear();
                    var filterConds = new List<Func<ILBStoreItemClient, bool>>()
                    {
                        this.IsStoreItemFeatsBook
                    };
                    // The filtered list is a new list; it replaces the one cleared above.
                    m_featsBookList = (playerCtx.GetLBItemStore() as LogicBlockItemStoreClient).GetFilteredItemList(filterConds);

                    // Drops the book selection if that store index is no longer among the feat
                    // books. For example, with books at store indexes 4 and 9 and index 7
                    // selected, the selection becomes -1.
                    if(m_selFeatsBookIndex != -1)
                    {
                        var isContain = false;
                        foreach(var featsBook in m_featsBookList)
                        {
                            if(featsBook.GetStoreItemIndex() == m_selFeatsBookIndex)
                            {
                                isContain = true;
                                break;
                            }
                        }

                        if (!isContain)
                        {
                            m_selFeatsBookIndex = -1;
                        }
                    }

                    // Feat and book selection exclude each other: a feat click clears the book,
                    // and a book click clears the feat.
                    if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeat))
                    {
                        m_selFeatsBookIndex = -1;
                    }
                    else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeatsBook))
                    {
                        m_selCaptainFeat = null;
                    }
                    break;
                case TaskMode_SetWingMan:
                    // Any pass not caused by a slot click or server reply forgets the chosen slot,
                    // so a fresh visit to SetWingMan starts with none selected.
                    if (!this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsWingManItemSelectChanged) && !this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateWingManState))
                    {
                        m_selWingManIndex = -1;
                    }

                    break;
            }
        }

        /// <summary>
        /// Pure selection clicks reuse the resources already loaded; loading also needs a captain,
        /// since the collector reads m_selCaptain without a check.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsBGButtonClick) || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeat) || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeatsBook) || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsWingManItemSelectChanged))
            {
                return false;
            }
            return m_selCaptain != null;
        }

        /// <summary>
        /// Builds a list of sprite paths without duplicates: captain body and head images, ship
        /// art, faction icons and feat icons. Feat-book icons are added in LearningFeat mode and
        /// wingman head and ship icons in SetWingMan mode. Empty paths are skipped, and Contains
        /// keeps each path once.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> dynamicResList = new List<string>();
            // Common item and profession icons are needed only once, on the first pass after
            // start.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(dynamicResList);
                NpcUIHelper.CollectProfessionTypeIconResPath(dynamicResList);
            }
            // character body image (full body picture)
            int resId = m_selCaptain.GetResId();
            var talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            string bodyImagePath = CommonLogicUtil.GetNpcBodySpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                talkerResInfo.ResPath);
            string headImagePath = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                talkerResInfo.ResPath);
            if (!string.IsNullOrEmpty(bodyImagePath)
                && !dynamicResList.Contains(bodyImagePath))
            {
                dynamicResList.Add(bodyImagePath);
            }
            if (!string.IsNullOrEmpty(headImagePath)
                && !dynamicResList.Contains(headImagePath))
            {
                dynamicResList.Add(headImagePath);
            }

            // Assumes the current ship is an LBStaticHiredCaptainShipClient; GetLBResouce is
            // called on the cast result without a null check.
            var shipClient = m_selCaptain.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient;
            string shipArtPath = shipClient.GetLBResouce().GetIconArtResourcePath();
            if (!string.IsNullOrEmpty(shipArtPath)
                && !dynamicResList.Contains(shipArtPath))
            {
                dynamicResList.Add(shipArtPath);
            }

            // The ship's faction icon comes from its config entry, while the captain's faction
            // icon below comes from the captain's static info; the two can be the same path, and
            // Contains adds it once.
            var configShipInfo = m_selCaptain.GetCurrShipConfigInfo();
            string shipForceIconPath = CommonUIUtil.GetForceIconResPathByForceType(configShipInfo.GrandFaction);
            if (!string.IsNullOrEmpty(shipForceIconPath)
                && !dynamicResList.Contains(shipForceIconPath))
            {
                dynamicResList.Add(shipForceIconPath);
            }

            // captain down info panel force icon path
            var npcCaptainInfo = m_selCaptain.GetNpcCaptainInfo();
            var captainForceIconPath = CommonUIUtil.GetForceIconResPathByForceType(npcCaptainInfo.m_staticInfo.m_grandFaction);
            if (!string.IsNullOrEmpty(captainForceIconPath)
                && !dynamicResList.Contains(captainForceIconPath))
            {
                dynamicResList.Add(captainForceIconPath);
            }

            // init feat icon res
            foreach (var feat in m_selCaptain.GetInitFeats())
            {
                var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(feat.GetFeatsId());
                var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",
                    configInfo.IconResPath);
                if (!string.IsNullOrEmpty(iconResPath)
                    && !dynamicResList.Contains(iconResPath))
                {
                    dynamicResList.Add(iconResPath);
                }
            }

            // addition feat icon res
            foreach (var feat in m_selCaptain.GetAdditionFeats())
            {
                var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(feat.GetFeatsId());
                var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",
                    configInfo.IconResPath);
                if (!string.IsNullOrEmpty(iconResPath)
                    && !dynamicResList.Contains(iconResPath))
                {
                    dynamicResList.Add(iconResPath);
                }
            }

            // Checks TargetMode rather than m_currMode, so icons are collected for the mode being
            // switched to.
            if (this.CurrentIntent.TargetMode == TaskMode_LearningFeat) 
            {
                // feats book icon res
                foreach (var feat in m_featsBookList)
                {
                    var itemClient = feat as LBStoreItemClient;
                    var configInfo = itemClient.GetConfigInfo<ConfigDataNpcCaptainFeatsBookInfo> ();
                    var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                        configInfo.IconResPath);
                    if (!string.IsNullOrEmpty(iconResPath)
                        && !dynamicResList.Contains(iconResPath))
                    {
                        dynamicResList.Add(iconResPath);
                    }
                }
            }

            if (this.CurrentIntent.TargetMode == TaskMode_SetWingMan) {
                var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var wingMen = playerCtx.GetLBHiredCaptainManagement().GetWingManList();
                // Wingman ids whose captain cannot be found are skipped.
                foreach(var wingManId in wingMen) {
                    var captain = playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(wingManId);
                    if(captain == null) {
                        continue;
                    }
                    int resCaptainId = captain.GetResId();
                    var resCaptain = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resCaptainId);
                    string wingManIconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                        resCaptain.ResPath);
                    if (!string.IsNullOrEmpty(wingManIconPath) && !dynamicResList.Contains(wingManIconPath)) {
                        dynamicResList.Add(wingManIconPath);
                    }

                    var curShip = captain.GetCurrShip();
                    var wingManShipClient = curShip.m_ship as LBStaticHiredCaptainShipClient;
                    string wingManShipArtPath = wingManShipClient.GetLBResouce().GetIconArtResourcePath();
                    if (!string.IsNullOrEmpty(wingManShipArtPath) && !dynamicResList.Contains(wingManShipArtPath)) {
                        dynamicResList.Add(wingManShipArtPath);
                    }
                }
            }

            return dynamicResList;
        }

        /// <summary>
        /// Refreshes captain info, hides the confirm panel, and on the first pass or after resume
        /// plays the window show process before dispatching to UpdateUI for the current mode.
        /// </summary>
        protected override void UpdateView()
        {
            Debug.Log("CaptainUITask UpdateView -- " + m_currMode);

            if (m_selCaptain != null)
            {
                var captainUpdated = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelectedCaptainChanged);
                // The last argument is the captain's wingman slot, -1 when the captain is not a
                // wingman.
                m_mainCtrl.SetCaptainInfo(m_selCaptain, m_dynamicResCacheDict,
                    captainUpdated, m_wingManList.IndexOf(m_selCaptain));
            }
            // Hidden on every pass; UpdateUI reopens it only when a confirm flag is set.
            m_confirmPanelCtrl.Hide();

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                string state = PanelState_Show;
                switch (m_currMode)
                {
                    case TaskMode_Training:
                    case TaskMode_Retire:
                        {
                            state = PanelState_ShowBackButtonOnly;
                        }
                        break;
                }
                // UpdateUI runs right after this call without waiting for the animation;
                // function-open state and EventOnWndShowAnimEnd are handled only once it has
                // finished.
                PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(state, false, true),
                    true,
                    (p, r) =>
                    {
                        UpdateFunctionOpenStateInview();
                        if (EventOnWndShowAnimEnd != null)
                        {
                            EventOnWndShowAnimEnd();
                        }
                    });
                UpdateUI();
            }
            else
            {
                UpdateUI();
            }
            SetShipStateButton();
        }

        /// <summary>
        /// Puts the main window into the current mode's state and fills it according to which mask
        /// flags are set.
        /// </summary>
        private void UpdateUI()
        {
            switch (m_currMode)
            {
                case TaskMode_Init:
                    {
                        m_mainCtrl.SetToInitState();
                        m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_CaptainManagement);
                        // Feat details appear in Init mode only on a pass started by a feat click.
                        if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeat))
                        {
                            // ShowCaptainFeatInfo gets true when the feat is not one of the
                            // addition feats.
                            var isInAdditional = m_selCaptain.GetAdditionFeats().IndexOf(m_selCaptainFeat) != -1;
                            m_mainCtrl.ShowCaptainFeatInfo(m_selCaptainFeat, !isInAdditional, m_dynamicResCacheDict);
                        }
                    }
                    break;
                case TaskMode_Training:
                    {
                        m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_CaptainTraining);
                        m_mainCtrl.SetToTrainingState();
                    }
                    break;

                case TaskMode_Retire:
                    {
                        m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_CaptainRetire);
                        m_mainCtrl.SetToTrainingState();
                    }
                    break;

                case TaskMode_LearningFeat:
                    {
                        m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_CaptainLearning);
                        m_mainCtrl.SetToLearnFeatState();

                        // Animations for this mode run in parallel and start at the end of the
                        // branch, after the list and panels are filled.
                        var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                            UIProcess.ProcessExecMode.Parallel);
                        process.AddChild(m_mainCtrl.CreateLearnFeatWindowProcess(true, false, false));

                        if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowFeatBookListAnimation))
                        {
                            process.AddChild(
                                m_mainCtrl.m_featsBookListUICtrl.CreateUIShowOrHideProcess(true, false));
                        }

                        // startIdx positions the scroll list, and selIdx is the list position of
                        // the selected book (-1 if none).
                        var selIdx = -1;
                        var startIdx = 0;
                        GetFeatsBookStartIndexAndSelectedIndex(out selIdx, out startIdx);

                        // Only one of these branches runs, checked in this order: confirm panel,
                        // learn result, feat selection, book selection, default. The learn result
                        // draws the list with no selection (-1), because the used book may be
                        // gone.
                        if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowFeatBookLearnConfirmPanel))
                        {
                            // The argument is true when the captain already has exactly four
                            // addition feats.
                            m_confirmPanelCtrl.UpdateLeaningConfirmPanel(
                                m_selCaptain.GetAdditionFeats().Count == 4
                                );
                        }
                        else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainLearnOrUpgradeFeats))
                        {
                            m_mainCtrl.UpdateItemStoreList(m_featsBookList, m_dynamicResCacheDict, startIdx, -1);
                            m_mainCtrl.ShowCaptainLearnFeatsResult(
                                m_selCaptain,
                                m_selCaptainFeat,
                                m_preCaptainFeat,
                                m_dynamicResCacheDict);
                        }
                        else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeat))
                        {
                            m_mainCtrl.UpdateItemStoreList(m_featsBookList, m_dynamicResCacheDict, startIdx, -1);
                            var isInAdditional = m_selCaptain.GetAdditionFeats().IndexOf(m_selCaptainFeat) != -1;
                            m_mainCtrl.ShowCaptainFeatInfo(m_selCaptainFeat, !isInAdditional, m_dynamicResCacheDict);
                        }
                        else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelecteFeatsBook))
                        {
                            // The book is looked up by store index; if none matches,
                            // ShowFeatsBookInfo gets null.
                            m_mainCtrl.UpdateItemStoreList(m_featsBookList, m_dynamicResCacheDict, startIdx, selIdx);
                            ILBStoreItemClient selItem = null;
                            foreach (var item in m_featsBookList)
                            {
                                if (item.GetStoreItemIndex() == this.m_selFeatsBookIndex)
                                {
                                    selItem = item;
                                    break;
                                }
                            }
                            m_mainCtrl.ShowFeatsBookInfo(m_selCaptain, selItem, m_dynamicResCacheDict);
                        }
                        else
                        {
                            // 可以刷各种状态, 但是因为没有后续需要, 所以只需要刷新列表滚动条:选中状态位置显示
                            m_mainCtrl.UpdateItemStoreList(m_featsBookList, m_dynamicResCacheDict, startIdx, selIdx);
                        }

                        this.PlayUIProcess(process);
                        break;
                    }

                case TaskMode_SetWingMan:
                    {
                        // Raised here and cleared in ClearContextOnUpdateViewEnd, so slot clicks
                        // made while the pass is drawing are ignored.
                        m_isUpdateWingManList = true;
                        m_mainCtrl.SetToWingManSettingState();
                        m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_CaptainManagement);
                        if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowWingManSetConfirm))
                        {
                            // The replace confirmation shows the target slot stored by the Replace
                            // click, not m_selWingManIndex.
                            m_confirmPanelCtrl.UpdateWingManSetConfirmPanel(m_wingManList, m_selCaptain, m_dynamicResCacheDict, m_changedWingManIndex);
                        }
                        else
                        {
                            m_mainCtrl.UpdateWingManPanelInfo(m_wingManList, m_selCaptain, m_dynamicResCacheDict, m_selWingManIndex);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks the ship-state button state in order of priority: current ship needs repair, then
        /// any ship malfunctioning, then any ship ready to activate, else Close. The two loops are
        /// separate so that a malfunction always wins over a ready ship, whatever order the list
        /// has. For example, states [ReadyForActivate, Malfunction] give "NotCurrShipMar", not
        /// "Upgrade".
        /// </summary>
        private void SetShipStateButton()
        {
            if (m_selCaptain.GetCurrShip().m_needRepair)
            {
                m_mainCtrl.ShipStateButtonStateCtrl.SetToUIStateExtra(
                    "CurrShipMar",
                    false,
                    true);
                return;
            }

            var shipInfoList = CaptainShipStateHelper.GetAllShipStateListWithCaptain(m_selCaptain);
            foreach(var shipState in shipInfoList)
            {
                if(CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
                {
                    m_mainCtrl.ShipStateButtonStateCtrl.SetToUIStateExtra(
                    "NotCurrShipMar",
                    false,
                    true);
                    return;
                }
            }

            foreach(var shipState in shipInfoList)
            {
                if(CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.ReadyForActivate))
                {
                    m_mainCtrl.ShipStateButtonStateCtrl.SetToUIStateExtra(
                    "Upgrade",
                    false,
                    true);
                    return;
                }
            }
            // Close is the only state passed with true as the second argument.
            m_mainCtrl.ShipStateButtonStateCtrl.SetToUIStateExtra(
                    PanelState_Close,
                    true,
                    true);
        }

        /// <summary>
        /// Plays function-open effects, then fires user-guide triggers: the captain screen trigger
        /// on the first pass or after resume, and the learning or wingman trigger when the matching
        /// animation flag was set by SwitchToMode.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_functionOpenStateDisplayInfos);

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainUI);
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowFeatBookListAnimation))
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainLearningUI);
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowCaptainSetWingManAnimation))
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainSetWingManUI);
            }
        }

        /// <summary>
        /// Reopens wingman slot clicks before the base clears the pass's context.
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd()
        {
            m_isUpdateWingManList = false;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// The casts need at least two controllers; with fewer, both fields stay null and no
        /// listeners are attached.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CaptainUIController;
                m_confirmPanelCtrl = m_uiCtrlArray[1] as CaptainConfirmPanelUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackButton", this.OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("TrainingButton", this.OnCaptainTrainingButtonClick);
                m_mainCtrl.SetButtonClickListener("WingManButton", this.OnCaptainWingManButtonClick);
                m_mainCtrl.SetButtonClickListener("RetireButton", this.OnCaptainRetireButtonClick);
                m_mainCtrl.SetButtonClickListener("LearnButton", this.OnCaptainLearnFeatButtonClick);
                m_mainCtrl.SetButtonClickListener("FeatsBookLearnButton", this.OnFeatsBookLearnButtonClick);
                m_mainCtrl.SetButtonClickListener("BGButton", this.OnBGButtonClick);
                m_mainCtrl.SetButtonClickListener("FeatsBookStoreCloseButton", this.OnFeatsBookCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("ShipStateButton", this.OnUpgradeButtonClick);
                m_mainCtrl.EventOnFeatBookStoreItemClick += this.OnFeatsBookItemClick;
                m_mainCtrl.EventOnCaptainFeatItemClick += this.OnCaptainFeatItemClick;
                m_mainCtrl.EventOnWingManItemClick += this.OnCaptainWingManItemClick;
                m_mainCtrl.EventOnFeatBookStoreItemFilled += this.OnFeatBookStoreItemFilled;
                m_mainCtrl.EventOnCaptainShipButtonClick += this.OnShipButtonClick;
            }

            if (m_confirmPanelCtrl != null)
            {
                m_confirmPanelCtrl.SetButtonClickListener("WingManReplaceConfirmButton", this.OnWingManReplaceConfirmButtonClick);
                m_confirmPanelCtrl.SetButtonClickListener("WingManReplaceCancelButton", this.OnWingManReplaceCancelButtonClick);
                m_confirmPanelCtrl.SetButtonClickListener("LeaningConfirmButton", this.OnLearningConfirmButtonClick);
                m_confirmPanelCtrl.SetButtonClickListener("LeaningCancelButton", this.OnLearningCancelButtonClick);
                m_confirmPanelCtrl.EventOnWingManShipItemClick += this.OnWingManShipItemClick;
            }
        }

        /// <summary>
        /// Reads whether the flag was set for the pipeline pass now running.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Adds a flag to the current pipeline context; it must be set before StartUpdatePipeLine
        /// for that pass to see it.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Handlers ignore clicks while UI input is disabled, for example while a network request
        /// is pending.
        /// </summary>
        public void OnBackButtonClick(UIControllerBase ctrl)
        {
            if(!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnBackButtonClick");
            if (EventOnBackButtonClick != null)
            {
                EventOnBackButtonClick();
            }
        }

        public void OnShipButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnShipButtonClick");
            if (EventOnCaptainShipButtonClick != null)
            {
                EventOnCaptainShipButtonClick();
            }
        }

        /// <summary>
        /// Ignored in Training and Retire. In SetWingMan a background click returns to Init without
        /// raising EventOnBGButtonClick. Otherwise it clears the feat and book selections, redraws,
        /// and notifies listeners.
        /// </summary>
        public void OnBGButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currMode == TaskMode_Training || m_currMode == TaskMode_Retire)
            {
                return;
            }
            
            EnablePipelineStateMask(PipeLineStateMaskType.IsBGButtonClick);

            if(m_currMode == TaskMode_SetWingMan)
            {      
                SwitchToMode(TaskMode_Init);
                return;
            }

            m_selFeatsBookIndex = -1;
            m_selCaptainFeat = null;
            StartUpdatePipeLine(null, true,false);

            if (this.EventOnBGButtonClick != null)
            {
                this.EventOnBGButtonClick();
            }
        }

        /// <summary>
        /// Looks the id up among init feats first, then addition feats; an unknown id does nothing.
        /// A click in SetWingMan mode switches to Init, where the SelecteFeat flag shows the
        /// detail, and skips the event.
        /// </summary>
        public void OnCaptainFeatItemClick(int featId)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            LBNpcCaptainFeats selFeat = null;
            foreach (var item in m_selCaptain.GetInitFeats())
            {
                if (item.GetFeatsId() == featId)
                {
                    selFeat = item;
                    break;
                }
            }

            if (selFeat == null)
            {
                foreach (var item in m_selCaptain.GetAdditionFeats())
                {
                    if (item.GetFeatsId() == featId)
                    {
                        selFeat = item;
                        break;
                    }
                }
            }
                
            if(selFeat != null)
            {

                m_selCaptainFeat = selFeat;
                EnablePipelineStateMask(PipeLineStateMaskType.SelecteFeat);

                if (m_currMode == TaskMode_SetWingMan)
                {
                    SwitchToMode(TaskMode_Init);
                    return;
                }
                StartUpdatePipeLine(null, false, false);
                
                if (this.EventOnCaptainFeatItemClick != null)
                {
                    this.EventOnCaptainFeatItemClick(selFeat);
                }
            }
        }

        /// <summary>
        /// idx is a position in m_featsBookList, as given by the controller; an out-of-range value
        /// is logged before the call goes on.
        /// </summary>
        public void OnFeatsBookItemClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (idx < 0 || idx >= m_featsBookList.Count)
            {
                Debug.LogError("FeatsBook index error!");
            }

            OnFeatsBookItemClickImp(idx);
        }

        /// <summary>
        /// Compares store indexes, so clicking the selected book again only calls onEnd(true) and
        /// starts no pipeline.
        /// </summary>
        private void OnFeatsBookItemClickImp(int idx,Action<bool> onEnd = null)
        {
            var selFeatsBook = m_featsBookList[idx];
            var itemIdx = selFeatsBook.GetStoreItemIndex();
            if (m_selFeatsBookIndex == itemIdx)
            {
                if(onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            m_selFeatsBookIndex = itemIdx;
            EnablePipelineStateMask(PipeLineStateMaskType.SelecteFeatsBook);
            StartUpdatePipeLine(null, false, false, true, onEnd);
        }

        /// <summary>
        /// Marks a book icon usable or not for the selected captain. An owned feat at or above the
        /// book's level makes it unusable; an unowned feat can only be learned from a level-1 book.
        /// For example, owned level 1 with a level-2 book is usable, owned level 2 with a level-2
        /// book is not, and unowned with a level-3 book is not.
        /// </summary>
        public void OnFeatBookStoreItemFilled(ILBStoreItemClient item, CommonItemIconUIController ctrl)
        {
            var featsBookInfo = item.GetConfigInfo<ConfigDataNpcCaptainFeatsBookInfo>();

            bool isOwnInAdditional = false;
            int ownFeatsLevel = 0;
            foreach (var ownFeat in m_selCaptain.GetAdditionFeats())
            {
                if (ownFeat.GetFeatsId() == featsBookInfo.FeatsId)
                {
                    isOwnInAdditional = true;
                    ownFeatsLevel = ownFeat.GetLevel();
                    break;
                }
            }

            if (isOwnInAdditional && ownFeatsLevel >= featsBookInfo.FeatsLevel)
            {
                ctrl.SetItemIsAvailable(false);
            }
            else if (!isOwnInAdditional && featsBookInfo.FeatsLevel > 1)
            {
                ctrl.SetItemIsAvailable(false);
            }
            else
            {
                ctrl.SetItemIsAvailable(true);
            }
        }

        public void OnCaptainTrainingButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnCaptainTrainingButtonClick");

            if (this.EventOnCaptainTrainingButtonClick != null)
            {
                this.EventOnCaptainTrainingButtonClick();
            }
        }

        public void OnUpgradeButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnUpgradeButtonClick");

            if (this.EventOnUpgradeButtonClick != null)
            {
                this.EventOnUpgradeButtonClick();
            }
        }

        /// <summary>
        /// User-guide entry to wingman mode: it sets TargetMode directly, without SwitchToMode, so
        /// no mode flags or selection resets apply, and reports to onEnd. If the intent is not a
        /// UIIntentCustom, onEnd(false) is called.
        /// </summary>
        public void OnCaptainWingManButtonClick(Action<bool> onEnd)
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                intent.TargetMode = TaskMode_SetWingMan;
                this.StartUpdatePipeLine(intent, false, false, true, onEnd);
            }
            else
            {
                onEnd(false);
            }
        }

        /// <summary>
        /// Forwards to the user-guide event only; if no one listens, onEnd is never called.
        /// </summary>
        public void OnCaptainTrainButtonClick(Action<bool> onEnd)
        {
            if (this.EventOnCaptainTrainingButtonClickOnUserGuide != null)
            {
                this.EventOnCaptainTrainingButtonClickOnUserGuide(onEnd);
            }
        }

        public void OnCaptainShipButtonClick(Action<bool> onEnd)
        {
            if (this.EventOnCaptainShipButtonClickOnUserGuide != null)
            {
                this.EventOnCaptainShipButtonClickOnUserGuide(onEnd);
            }
        }

        /// <summary>
        /// Refuses with an error tip while the captain is on a delegate mission or its ship needs
        /// repair; otherwise enters SetWingMan mode and notifies listeners.
        /// </summary>
        public void OnCaptainWingManButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnCaptainWingManButtonClick");

            if (m_selCaptain.IsInDelegateMission())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CaptainIsInMissionChangeButtonClick, true);
                return;
            }
            if(m_selCaptain.GetCurrShip().m_needRepair)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CaptainShipIsNeedRepairChangeButtonClick, true);
                return;
            }

            SwitchToMode(TaskMode_SetWingMan);
            if (this.EventOnCaptainWingManButtonClick != null)
            {
                this.EventOnCaptainWingManButtonClick();
            }
        }

        /// <summary>
        /// Empty sends the captain into slot index; Remove sends -1 to clear its slot; Replace only
        /// stores the slot and opens the confirm panel, with no request yet. Each case then starts
        /// a pipeline pass. Clicks are dropped while the wingman list is being redrawn.
        /// </summary>
        public void OnCaptainWingManItemClick(int index, WingManItemButtonState m_state)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log(string.Format("CaptainUITask OnCaptainWingManItemClick index:{0}", index));

            if(m_isUpdateWingManList)
            {
                return;
            }

            switch (m_state)
            {
                case WingManItemButtonState.Empty:
                    m_selWingManIndex = index;
                    this.SendSetWingManNetworkReq(m_selWingManIndex);
                    CharacterUIHelper.PlayCaptainGreetingAudio(m_selCaptain);

                    EnablePipelineStateMask(PipeLineStateMaskType.IsWingManItemSelectChanged);
                    break;
                case WingManItemButtonState.Remove:
                    m_selWingManIndex = -1;
                    this.SendSetWingManNetworkReq(m_selWingManIndex);
                    CharacterUIHelper.PlayCaptainLeaveTalkAudio(m_selCaptain);

                    EnablePipelineStateMask(PipeLineStateMaskType.IsWingManItemSelectChanged);
                    break;
                case WingManItemButtonState.Replace:
                    m_changedWingManIndex = index;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsShowWingManSetConfirm);
                    break;
            }
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        public void OnCaptainRetireButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("CaptainUITask OnCaptainRetireButtonClick");

            // The feat detail panel is closed before the retire flow takes over.
            m_mainCtrl.HideCaptainFeatInfoPanel();
            if (EventOnCaptainRetireButtonClick != null)
            {
                EventOnCaptainRetireButtonClick();
            }
        }

        public void OnCaptainLearnFeatButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            OnCaptainLearnFeatButtonClickImp();
        }

        /// <summary>
        /// Shared by the button and the user-guide path; the event fires right after the switch
        /// starts, not when it has finished.
        /// </summary>
        private void OnCaptainLearnFeatButtonClickImp(Action<bool> onEnd = null)
        {
            SwitchToMode(TaskMode_LearningFeat, onEnd);
            if (EventOnCaptainLearnFeatButtonClick != null)
            {
                EventOnCaptainLearnFeatButtonClick();
            }
        }

        /// <summary>
        /// Input is turned off first. If m_mainCtrl.IsLearn, a confirmation panel is shown;
        /// otherwise the learn/upgrade request is sent at once, and its reply turns input back on.
        /// </summary>
        public void OnFeatsBookLearnButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            EnableUIInput(false);
            if (m_mainCtrl.IsLearn)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowFeatBookLearnConfirmPanel);
                StartUpdatePipeLine(null, false, false);
            }
            else
            {
                SendFeatBookLearnOrUpgradeReq();
            }
        }

        /// <summary>
        /// Plays the book window close process and returns to Init only after it has finished.
        /// </summary>
        public void OnFeatsBookCloseButtonClick(UIControllerBase ctrl)
        {
            this.PlayUIProcess(
                m_mainCtrl.CreateLearnFeatWindowProcess(false, false, true),
                true,
                (p,r) =>
                {
                    SwitchToMode(TaskMode_Init);
                });
        }

        public void OnWingManReplaceCancelButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            StartUpdatePipeLine(null, true, false);
        }

        /// <summary>
        /// Sends the stored target slot, switches to Init, then starts another pass so the slot
        /// flag is drawn.
        /// </summary>
        public void OnWingManReplaceConfirmButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_selWingManIndex = m_changedWingManIndex;
            CharacterUIHelper.PlayCaptainLeaveTalkAudio(m_selCaptain);
            SendSetWingManNetworkReq(m_selWingManIndex);
            EnablePipelineStateMask(PipeLineStateMaskType.IsWingManItemSelectChanged);
            this.SwitchToMode(TaskMode_Init);
            StartUpdatePipeLine(null, false, false);
        }

        /// <summary>
        /// Re-flags the book selection so the pass redraws the book detail instead of the confirm
        /// panel.
        /// </summary>
        public void OnLearningCancelButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.SelecteFeatsBook);
            StartUpdatePipeLine(null, true, false);
        }

        /// <summary>
        /// The follow-up pass runs at once, while the request is still pending and input stays
        /// disabled; the reply starts its own pass.
        /// </summary>
        public void OnLearningConfirmButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            SendFeatBookLearnOrUpgradeReq();
            StartUpdatePipeLine(null, false, false);
        }

        public void OnWingManShipItemClick(ILBStoreItemClient ship, Vector3 pos)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (this.EventOnWingManShipItemClick != null)
            {
                this.EventOnWingManShipItemClick(ship, pos);
            }
        }
        #region DataCache/State Events

        /// <summary>
        /// Ignored unless the task is running; refreshes captain info only when the notice is for
        /// the shown captain, without marking the captain as changed.
        /// </summary>
        private void OnHiredCaptainFeatsUpdateNtf(ulong captainInstanseId)
        {
            if (this.State != Task.TaskState.Running)
            {
                return;
            }
            if (m_selCaptain != null && m_selCaptain.GetInstanceId() == captainInstanseId)
            {
                m_mainCtrl.SetCaptainInfo(m_selCaptain, m_dynamicResCacheDict, false, m_wingManList.IndexOf(m_selCaptain));
            }
        }

        #endregion
        /// <summary>
        /// Reads the captain from the intent when present. SelectedCaptainChanged is flagged here
        /// only when no captain was cached yet; later changes are flagged by
        /// UpdateSelectedCaptainInfo.
        /// </summary>
        protected void GetDataCacheFromUIIntent()
        {
            var uiIntentCustom = m_currIntent as UIIntentCustom;
            if (uiIntentCustom == null)
            {
                return;
            }
            object param;
            if (uiIntentCustom.TryGetParam(ParamKey_SelectedCaptain, out param))
            {
                if (m_selCaptain == null)
                {
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SelectedCaptainChanged);
                }

                m_selCaptain = param as LBStaticHiredCaptain;
            }
        }

        /// <summary>
        /// Filter used when building m_featsBookList from the item store.
        /// </summary>
        protected bool IsStoreItemFeatsBook(ILBStoreItemClient item)
        {
            return item.GetItemType() == StoreItemType.StoreItemType_FeatsBook;
        }

        /// <summary>
        /// Finds the list position of the selected book, then picks a scroll start two rows above
        /// its row, clamped at 0 and rounded to a multiple of 3. For example, selIdx 10 gives row
        /// 3, start row 1, startIdx 3; selIdx 7 gives row 2, start row 0, startIdx 0; no selection
        /// gives 0.
        /// </summary>
        protected void GetFeatsBookStartIndexAndSelectedIndex(out int selIdx, out int startIdx)
        {
            selIdx = -1;
            foreach (var item in m_featsBookList)
            {
                if (item.GetStoreItemIndex() == m_selFeatsBookIndex)
                {
                    selIdx = m_featsBookList.IndexOf(item);
                    break;
                }
            }
            startIdx = selIdx < 0 ? 0 : selIdx;
            int nRow = startIdx / 3;
            int nRowCenter = nRow - 2;
            nRowCenter = nRowCenter < 0 ? 0 : nRowCenter;
            startIdx = nRowCenter * 3;
        }

        /// <summary>
        /// srcIndex is the captain's current slot, -1 if it is not a wingman; dstIndex -1 removes
        /// it. Input is blocked until the task stops. On success a tip is shown for a new
        /// assignment (srcIndex -1) or a removal (dstIndex -1), but not for a move between slots,
        /// and UpdateWingManState triggers a redraw. A nonzero result shows its error code; a
        /// network error only re-enables input.
        /// </summary>
        void SendSetWingManNetworkReq(int dstIndex)
        {
            var srcIndex = m_wingManList.IndexOf(m_selCaptain);
            EnableUIInput(false, false);
            var netTask = new HiredCaptainSetWingManReqNetTask(m_selCaptain.GetInstanceId(), dstIndex, srcIndex);
            netTask.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var theTask = task as HiredCaptainSetWingManReqNetTask;
                if (theTask.IsNetworkError)
                {
                    return;
                }
                if (theTask.CaptainSetWingManResult == 0)
                {
                    if (srcIndex == -1)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainWingMan_SetWingMan));
                    }
                    else if (dstIndex == -1)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainWingMan_CancelWingMan));
                    }
                    
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateWingManState);
                    StartUpdatePipeLine(null, false, false);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(theTask.CaptainSetWingManResult, true);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Sends the captain id and the selected book's store index. On success it finds the feat
        /// to highlight and its earlier state: for a newly learned feat, the first previous feat
        /// whose id is not among the captain's addition feats when the reply arrives; for an
        /// upgrade, the previous entry with the same id. A failure shows the error and redraws.
        /// </summary>
        private void SendFeatBookLearnOrUpgradeReq()
        {
            EnableUIInput(false, false);
            var netTask = new HiredCaptainLearnFeatsBookReqNetTask(m_selCaptain.GetInstanceId(), m_selFeatsBookIndex);
            netTask.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var theTask = task as HiredCaptainLearnFeatsBookReqNetTask;
                if (theTask.IsNetworkError)
                {
                    return;
                }

                if (theTask.LearnResult == 0)
                {
                    LBNpcCaptainFeats newSelFeats = null;
                    LBNpcCaptainFeats preFeat = null;
                    if (theTask.NewFeatsList != null && theTask.NewFeatsList.Count > 0)
                    {
                        newSelFeats = theTask.NewFeatsList[0];
                        if (theTask.PreFeatsList != null)
                        {
                            foreach (var item in theTask.PreFeatsList)
                            {
                                bool isExit = false;
                                foreach (var subItem in m_selCaptain.GetAdditionFeats())
                                {
                                    if (subItem.GetFeatsId() == item.GetFeatsId())
                                    {
                                        isExit = true;
                                        break;
                                    }
                                }
                                if (!isExit)
                                {
                                    preFeat = item;
                                    break;
                                }
                            }
                        }
                    }
                    else if (theTask.UpgradeFeatsList != null && theTask.UpgradeFeatsList.Count > 0)
                    {
                        // The upgrade path walks PreFeatsList without a null check, unlike the
                        // new-feat path above.
                        newSelFeats = theTask.UpgradeFeatsList[0];
                        foreach (var item in theTask.PreFeatsList)
                        {
                            if (item.GetFeatsId() == newSelFeats.GetFeatsId())
                            {
                                preFeat = item;
                                break;
                            }
                        }
                    }
                    m_selCaptainFeat = newSelFeats;
                    m_preCaptainFeat = preFeat;

                    EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainLearnOrUpgradeFeats);
                    StartUpdatePipeLine(null, false, false);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(theTask.LearnResult, true);
                    EnableUIInput(true);
                    StartUpdatePipeLine(null, true, false);
                }
            };
            netTask.Start();
        }


        /// <summary>
        /// Looks up the player context on each access; returns null when it is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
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
        /// Runs from the show animation callback, only on the first pass or after resume. It
        /// applies function-open state, brings the confirm panel layer to the top, and hides the
        /// lock overlay in Training or Retire.
        /// </summary>
        private void UpdateFunctionOpenStateInview()
        {
            if(m_currPipeLineCtx.m_isInitPipeLine||m_currPipeLineCtx.m_isTaskResume)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
                BringConfirmPanelLayerToTop();
                if (m_currMode == TaskMode_Training || m_currMode == TaskMode_Retire)
                {
                    GameFunctionLockAndUnlockUITask.Instance.SetVisible(this, false);
                }
            }
        }

        private List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();

        /// <summary>
        /// Registers four entries, each tying a system function to a pair of callbacks: one that
        /// locks its button when disabled and one that plays the unlock. Called once, from
        /// InitlizeBeforeManagerStartIt.
        /// </summary>
        private void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_CaptainFeatsLearn,
                m_enableAction = this.EnableCaptainLearningUI,
                m_unLockAction = this.UnLockCaptainLearningUI
            }
           );
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_CaptainRetire,
                m_enableAction = this.EnableCaptainRetireUI,
                m_unLockAction = this.UnLockCaptainRetireUI
            }
           );
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_CaptainSetWingMan,
                m_enableAction = this.EnableSetWingManUI,
                m_unLockAction = this.UnLockSetWingManUI
            }
           );
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_CaptainTrain,
                m_enableAction = this.EnableCaptainTrainingUI,
                m_unLockAction = this.UnLockCaptainTrainingUI
            }
           );
        }
        /// <summary>
        /// Only the disabled case acts: the wingman button is hidden under the lock layer and tied
        /// to the SetWingMan function type; enable true does nothing here.
        /// </summary>
        private void EnableSetWingManUI(bool enable)
        {
            if (!enable) 
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                      GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                      this,
                      LockLayerName,
                      new List<string> { SetWingManName },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.WingManButton.transform },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.WingManButton.transform },
                      true,
                      null,
                      new List<SystemFuncType> {
                           SystemFuncType.SystemFuncType_CaptainSetWingMan
                    }
                      );
            }
        }

        /// <summary>
        /// Same call with false and the completion callback, and no function-type list; onEndAction
        /// is handed to the lock task.
        /// </summary>
        private void UnLockSetWingManUI(Action onEndAction)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                  GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                  this,
                  LockLayerName,
                  new List<string> { SetWingManName },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.WingManButton.transform },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.WingManButton.transform },
                  false,
                  onEndAction,
                  null
                  );
        }

        /// <summary>
        /// Locks the training button when the training function is disabled; the element name tells
        /// this entry apart on the shared layer.
        /// </summary>
        private void EnableCaptainTrainingUI(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                      GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                      this,
                      LockLayerName,
                      new List<string> { CaptainTrainingName },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.TrainingButton.transform },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.TrainingButton.transform },
                      true,
                      null,
                      new List<SystemFuncType> {
                           SystemFuncType.SystemFuncType_CaptainTrain
                    }
                      );
            }
        }

        private void UnLockCaptainTrainingUI(Action onEndAction)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                  GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                  this,
                  LockLayerName,
                  new List<string> { CaptainTrainingName },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.TrainingButton.transform },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.TrainingButton.transform },
                  false,
                  onEndAction,
                  null
                  );
        }

        /// <summary>
        /// Locks the learn button when feat learning is disabled.
        /// </summary>
        private void EnableCaptainLearningUI(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                      GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                      this,
                      LockLayerName,
                      new List<string> { CaptainLearningName },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.LearnButton.transform },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.LearnButton.transform },
                      true,
                      null,
                      new List<SystemFuncType> {
                           SystemFuncType.SystemFuncType_CaptainFeatsLearn
                    }
                      );
            }
        }

        private void UnLockCaptainLearningUI(Action onEndAction)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                  GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                  this,
                  LockLayerName,
                  new List<string> { CaptainLearningName },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.LearnButton.transform },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.LearnButton.transform },
                  false,
                  onEndAction,
                  null
                  );
        }

        /// <summary>
        /// Locks the retire button when retirement is disabled.
        /// </summary>
        private void EnableCaptainRetireUI(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                      GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                      this,
                      LockLayerName,
                      new List<string> { CaptainRetireName },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.RetireButton.transform },
                      new List<RectTransform> { (RectTransform)m_mainCtrl.RetireButton.transform },
                      true,
                      null,
                      new List<SystemFuncType> {
                             SystemFuncType.SystemFuncType_CaptainRetire
                    }
                      );
            }
        }

        private void UnLockCaptainRetireUI(Action onEndAction)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                  GameFunctionLockEffectType.hideGameObjectTillLockEnd,
                  this,
                  LockLayerName,
                  new List<string> { CaptainRetireName },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.RetireButton.transform },
                  new List<RectTransform> { (RectTransform)m_mainCtrl.RetireButton.transform },
                  false,
                  onEndAction,
                  null
                  );
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        #region User guide

        /// <summary>
        /// True only for an idle captain that is not already in any wingman slot; if the player
        /// context is missing, the slot check is skipped.
        /// </summary>
        public bool IsCaptainCanSetWingManForUserGuide()
        {
            if (m_selCaptain.GetCaptainState() != NpcCaptainState.Idle)
            {
                return false;
            }

            var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                foreach (var wingMan in playerCtx.GetLBHiredCaptainManagement().GetWingManList())
                {
                    if (wingMan == m_selCaptain.GetInstanceId())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same filter as IsStoreItemFeatsBook, run on the live item store, not on the cached
        /// m_featsBookList.
        /// </summary>
        public bool IsExistFeatBook()
        {
            var filterConds = new List<Func<ILBStoreItemClient, bool>>()
            {
                (item)=>
                {
                    return item.GetItemType() == StoreItemType.StoreItemType_FeatsBook;
                }
            };
            var bookList = ((LogicBlockItemStoreClient)PlayerCtx.GetLBItemStore()).GetFilteredItemList(filterConds);

            if (bookList.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the book learn controller's current UI state name rather than any data field.
        /// </summary>
        public bool IsFeatBookCanLearn()
        {
            return m_mainCtrl.FeatsBookLearnStateCtrl.GetCurrentUIState().StateName == "CanLearn";
        }

        /// <summary>
        /// Returns the first item object in the book list's scroll view, or null when the view has
        /// none.
        /// </summary>
        public RectTransform GetFristFeatBookItem()
        {
            var itemList = m_mainCtrl.m_featsBookListUICtrl.ItemStoreListScrollRect.GetAllGameObjectListInContext();
            if (itemList.Count > 0)
            {
                return itemList[0].transform as RectTransform;
            }
            else
            {
                return null;
            }
        }

        public void ClickLearnigButton(System.Action<bool> onEnd)
        {
            OnCaptainLearnFeatButtonClickImp(onEnd);
        }

        /// <summary>
        /// Clicks list position 0, so m_featsBookList must not be empty.
        /// </summary>
        public void ClickFristFeatBook(System.Action<bool> onEnd)
        {
            OnFeatsBookItemClickImp(0,onEnd);
        }

        #endregion

    }
}
