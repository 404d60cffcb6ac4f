/*
 * Drives the character information screen, either for the local player or for another player whose
 * data arrives in the intent, using the two modes registered at initialisation. Each update
 * pipeline first rebuilds the cached per-slot chip data and scheme states in UpdateDataCache, then
 * gathers icon paths in CollectAllDynamicResForLoad, then fills three controllers in UpdateView:
 * the main panels, the chip slot detail panel and the skill tips. Most button handlers change a
 * few fields, such as the pending skill tip, the shown scheme or the selected tab, and rerun the
 * pipeline so UpdateView redraws from them. Others hide the screen with an animation, pause this
 * task and start another UI task. Function-unlock effects and a non-forced guide flow read the
 * same cached lists once the view is built.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The task runs InitlizeBeforeManagerStartIt once, then OnStart, any number of OnPause and
    /// OnResume pairs, and finally OnStop. The fields below keep UI state between these calls and
    /// between pipeline runs, so a handler that changes one of them usually also reruns the
    /// pipeline to make UpdateView redraw.
    /// </summary>
    public class CharacterInfoUITask : UITaskBase
    {
        #region consts
        /// <summary>
        /// Intent parameter key under which the caller passes the CharactorObserverAck for
        /// other-player mode; UpdateDataCache_AnotherPlayer reads it again on every data refresh.
        /// </summary>
        public static string AnotherPlayerInfoParamName = "CharactorObserverAck";
        /// <summary>
        /// Intent parameter key for a bool that is read only when the task resumes in self mode;
        /// when it is true, UpdateCharacterInfoForSelf plays the chip-set success effect on the
        /// slot stored in m_selectSlotIndex.
        /// </summary>
        public static string ParamKey_ChipSetSucceed = "ChipSetSucceed";
        /// <summary>
        /// Mode names registered in InitlizeBeforeManagerStartIt; every switch on m_currMode below
        /// falls through to a do-nothing default for any other value.
        /// </summary>
        public const string CharacterUITaskMode_Self = "CharacterUITaskMode_Self";
        public const string CharacterUITaskMode_AnotherPlayer = "CharacterUITaskMode_AnotherPlayer";
        #endregion consts

        #region state define
        /// <summary>
        /// UI state names for the lock overlays of the skill and driving license buttons: the lock
        /// state is set while a function is disabled, and the unlock state is played once as the
        /// unlock effect.
        /// </summary>
        protected static string m_lockState = "Lock";
        protected static string m_unLockState = "UnLock";
        #endregion state define

        #region fields
        /// <summary>
        /// Pending skill tip request that UpdateView reads: empty means leave the tips alone, one
        /// of the four skill mode names means show that tip, and m_hideMode means hide it. Any hide
        /// through GetCharacterSkillTipsProcess resets it to empty, and OnPause clears it.
        /// </summary>
        private string m_currSkillTipsShowMode;
        /// <summary>
        /// Chip detail panel selection: the current index is the slot whose panel was last
        /// requested, and a click on the slot held in the last index does nothing. Both are -1 when
        /// nothing is selected and are reset to -1 on pause.
        /// </summary>
        private int m_currSelectedChipSlotIndex = -1;
        private int m_lastSelectedChipSlotIndex = -1;
        /// <summary>
        /// Scheme whose totals the implant panel shows. Self mode sets it from the logic block's
        /// current scheme; other-player mode sets it to -1, which makes UpdateTotalChipInfo sum the
        /// observed player's chips instead of a scheme.
        /// </summary>
        private int m_currShowSchemeIndex = -1;

        /// <summary>
        /// These strings serve both as the mode passed to CharacterSkillTipsController.SetUIMode
        /// and as the case labels in UpdateCharacterSkillTipsWndInfo, so the two must stay equal.
        /// </summary>
        private const string m_weaponSkillMode = "Weapon";
        private const string m_defenseSkillMode = "Defense";
        private const string m_driveSkillMode = "Drive";
        private const string m_electricSkillMode = "Electric";
        private const string m_hideMode = "Hide";

        /// <summary>
        /// Set in InitAllUIControllers by casting the controller array entries, in the same order
        /// as m_uiCtrlDescArray.
        /// </summary>
        private CharacterInfoUIController m_mainCtrl;
        private CharacterChipSlotItemInfoUIController m_chipSlotItemInfoCtrl;
        private CharacterSkillTipsController m_characterSkillTipsController;
        /// <summary>
        /// UI state names for the implant group in the basic info panel, used by ShowImplant and
        /// HideImplant.
        /// </summary>
        private const string Show = "Show";
        private const string Close = "Close";

        // scheme
        private List<string> m_chipSchemeStateList = new List<string>();

        /// <summary>
        /// Layer order matters: index 0 is the main layer, while OnResume and
        /// InitLayerStateOnLoadAllResCompleted push indexes 1 and 2 themselves, so the chip detail
        /// layer and the skill tip layer must stay in those two positions.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "CharacterUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterUIPrefab.prefab",
                m_isUILayer = true
            },
            new UITaskBase.LayerDesc
            {
                m_layerName = "CharacterChipInfoLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/ChipSlotInfoUIPrefab.prefab",
                m_isUILayer = true,
            },

            new UITaskBase.LayerDesc
            {
                m_layerName = "CharacterSkillInfoLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterSkillInfoTipsUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// Each controller attaches to the root of the layer named in its entry.
        /// InitAllUIControllers reads the resulting controller array by index 0, 1 and 2 and casts
        /// each entry, so this order must match those casts.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "CharacterUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterInfoUIController"),
                m_ctrlName = "CharacterInfoUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "CharacterChipInfoLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterChipSlotItemInfoUIController"),
                m_ctrlName = "CharacterChipSlotItemInfoUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "CharacterSkillInfoLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSkillTipsController"),
                m_ctrlName = "CharacterSkillTipsController"
            }
        };

        /// <summary>
        /// Tab whose content the two character info update methods fill. Only the overview tab gets
        /// content here; the Centus tab case does nothing.
        /// </summary>
        private string m_currSelectedTabName = "OverviewTab";

        /// <summary>
        /// Observed player data for other-player mode. It is set to null at the start of every data
        /// refresh and stays null in self mode, which several handlers use to tell the modes apart.
        /// </summary>
        private CharactorObserverAck m_anotherPlayerInfoAck;
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        /// <summary>
        /// Taken from the intent on each data refresh and forwarded as a parameter when the driving
        /// license task is started.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// Slot chosen when the chip set task is started, kept so the success effect can be played
        /// on it after that task returns here.
        /// </summary>
        private int m_selectSlotIndex = -1;
        private bool m_isChipSetSucceed = false;
        /// <summary>
        /// Static, so it outlives each task instance: it holds the last score shown in self mode.
        /// The grade text flags a change only when this value is above zero and differs from the
        /// new score. Example: the first show stores 1200 without a change flag; a later show with
        /// 1250 flags a change and stores 1250.
        /// </summary>
        public static int CharacterEvaluateScore = 0;
        /// <summary>
        /// Parallel lists with one entry per chip slot: the chip config, null for an empty slot,
        /// and whether the slot can be equipped. Both are cleared and refilled together on every
        /// data refresh, so index i refers to the same slot in each list.
        /// </summary>
        private readonly List<ConfigDataCharChipInfo> m_chipConfInfoList = new List<ConfigDataCharChipInfo>();
        private readonly List<bool> m_chipCanEquipedStateList = new List<bool>();
        /// <summary>
        /// Update mask indexes for the pipeline context. Index 0 is added on start and resume so
        /// UpdateView plays the window-open process; index 1 is added by
        /// RefreshCharacterPropertyInfo so the property values play their change effect.
        /// </summary>
        private readonly int m_initWindowFlagIndex = 0;
        private readonly int m_isNeedToPlayPropertiesChangingEffect = 1;
        #endregion fields

        #region ui component define

        public const string TaskName = "CharacterInfoUITask";
        /// <summary>
        /// UI state that UpdateView sets on the implant group whenever the window-open update runs,
        /// so the group always starts closed.
        /// </summary>
        private const string PanelState_Close = "Close";

        #endregion ui component define

        #region 最新的需求文档的额外变更内容
        /// <summary>
        /// Guild opened by the guild name button. Both overview updates set it, and 0 means no
        /// guild, which makes OnGuidClick do nothing.
        /// </summary>
        private uint m_linkedGuildId = 0;
        #endregion 最新的需求文档的额外变更内容

        #region constructor
        public CharacterInfoUITask(string name)
            : base(name)
        {
        }
        #endregion constructor

        #region method
        /// <summary>
        /// Runs once before the manager starts the task: it registers both modes and builds the
        /// function-unlock display lists for each mode.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            base.RegisterModesDefine(CharacterUITaskMode_Self, CharacterUITaskMode_AnotherPlayer);

            // The display lists are only ever added to here, so this must run once per task
            // instance.
            InitFunctionOpenStateDisplayInfos();
        }

        /// <summary>
        /// Flags the window-open update so UpdateView plays the opening process, refreshes the
        /// store recommendation marks that the chip detail panel reads, and enables the 3D layer
        /// blur before starting the first pipeline.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context is kept in m_currPipeLineCtx, which OnResume and the handlers
            // reuse when they add update masks.
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            StartRecommendData();

            SceneManager.Instance.Enable3DLayerBlur(true);
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// Restores what OnPause undid: it pushes any of the three layers that is not in the scene
        /// stack, subscribes the player events again and re-enables blur. The window-open mask
        /// makes the next UpdateView replay the opening process.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }

            if (m_layerArray[2].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[2]);
            }

            // Pairs with the unsubscribe in OnPause, so each pause and resume cycle leaves one
            // subscription of each handler.
            RegisterNetEvent();

            // Recommendation marks are refreshed on every resume, since the player may have
            // changed items while this task was paused.
            StartRecommendData();

            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Disables blur, drops the player event subscriptions while a player context exists, and
        /// clears the skill tip request and chip slot selection so a resumed task starts with no
        /// tip or detail panel pending.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);

            if(PlayerCtx != null)
            {
                UnRegisterNetEvent();
            }

            m_currSkillTipsShowMode = string.Empty;
            m_currSelectedChipSlotIndex = m_lastSelectedChipSlotIndex = -1;
            base.OnPause();
        }

        /// <summary>
        /// Clears the main controller, removes the player event subscriptions when a player context
        /// exists, and disables blur before the base stop.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            if (PlayerCtx != null)
            {
                UnRegisterNetEvent();
            }

            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Order matters: the clear step empties the per-slot lists before the mode-specific fill
        /// appends to them, and the guide step runs last. The background manager is taken only from
        /// a UIIntentCustom intent.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UpdateDataCache_ClearBeforeUpdate();
            switch (m_currMode)
            {
                case CharacterUITaskMode_Self:
                    UpdateDataCache_Self();
                    break;
                case CharacterUITaskMode_AnotherPlayer:
                    UpdateDataCache_AnotherPlayer();
                    break;
                default:
                    break;
            }

            // cache args
            var uiIntentCustom = m_currIntent as UIIntentCustom;
            if (uiIntentCustom != null)
            {
                m_backgroundManager = uiIntentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
            }

            UpdateDataCache_NotForceUserGuide();
        }

        #region UpdateDataCache impl
        /// <summary>
        /// Resets the caches that the mode-specific fills add to; the scheme state list is cleared
        /// inside each fill instead.
        /// </summary>
        protected void UpdateDataCache_ClearBeforeUpdate()
        {
            m_anotherPlayerInfoAck = null;
            m_chipConfInfoList.Clear();
            m_chipCanEquipedStateList.Clear();
            m_isChipSetSucceed = false;
        }

        /// <summary>
        /// Adds one entry per player chip slot in slot order, reads the chip-set success flag on
        /// resume, and turns the scheme list into display states. Example: with current scheme 1,
        /// scheme 0 unlocked and scheme 2 locked, the list becomes Normal, Curr, Locked.
        /// </summary>
        protected void UpdateDataCache_Self()
        {
            var chipList = PlayerCtx.GetLBCharacterChip().GetSlotList();
            foreach(var chipSlot in chipList)
            {
                m_chipConfInfoList.Add(chipSlot.GetChipConfInfo());
                // The can-equip flag comes from the red point helper, and the guide methods at the
                // end use it to find slots to point at.
                m_chipCanEquipedStateList.Add(CharacterRedPointHelpher.IsChipSlotCanEquip(chipSlot));
            }

            // The success flag only matters when returning to this task from the chip set task, so
            // it is read only on resume.
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                var intent = m_currIntent as UIIntentCustom;
                if (intent != null)
                {
                    m_isChipSetSucceed = intent.GetStructParam<bool>(ParamKey_ChipSetSucceed);
                }
            }

            // Scheme queries need the client logic block, so the chip block is cast here.
            var lbCharacterChipClient = PlayerCtx.GetLBCharacterChip() as LogicBlockCharacterChipClient;

            m_chipSchemeStateList.Clear();
            m_currShowSchemeIndex = lbCharacterChipClient.GetCurrSchemeIndex();
            foreach (var schemeInfo in lbCharacterChipClient.GetSchemeList())
            {
                // The current scheme is marked current before its unlock flag is checked, so it
                // shows as current even though it is unlocked as well.
                if (schemeInfo.m_index == m_currShowSchemeIndex)
                {
                    m_chipSchemeStateList.Add(CharacterBasicInfoPanelUIController.ChipSchemeStateCurr);
                }
                else if (schemeInfo.m_unLock)
                {
                    m_chipSchemeStateList.Add(CharacterBasicInfoPanelUIController.ChipSchemeStateNormal);
                }
                else
                {
                    m_chipSchemeStateList.Add(CharacterBasicInfoPanelUIController.ChipSchemeStateLocked);
                }
            }
        }

        /// <summary>
        /// Fills the per-slot lists from the observed player's chip slots. Every slot gets false
        /// for can-equip, and an empty slot keeps a null config so the indexes line up with
        /// ChipSlotList. The scheme index becomes -1 and the scheme list is emptied, which
        /// UpdateTotalChipInfo uses to sum the observed chips instead of a scheme.
        /// </summary>
        protected void UpdateDataCache_AnotherPlayer()
        {
            var intent = m_currIntent as UIIntentReturnable;

            object data;
            if (intent.TryGetParam(AnotherPlayerInfoParamName, out data))
            {
                m_anotherPlayerInfoAck = data as CharactorObserverAck;
            }
            else
            {
                Debug.LogError("CharacterInfoUITask.UpdateDataCache_AnotherPlayer failed, the uiIntent param 'CharactorObserverAck' is null");
                m_anotherPlayerInfoAck = null;
            }

            foreach (var chipInfo in m_anotherPlayerInfoAck.ChipSlotList)
            {
                m_chipCanEquipedStateList.Add(false);
                if (chipInfo == null)
                {
                    m_chipConfInfoList.Add(null);
                    continue;
                }

                // The config is looked up from the chip id; the result is added even when the
                // lookup returns null.
                var chipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(chipInfo.ChipId);
                m_chipConfInfoList.Add(chipConfInfo);
            }

            m_currShowSchemeIndex = -1;
            m_chipSchemeStateList.Clear();
        }
        #endregion UpdateDataCache impl

        /// <summary>
        /// Collects the current mode's icon paths for loading; the common item icon resources are
        /// added only on the task's first pipeline.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            switch (m_currMode)
            {
                case CharacterUITaskMode_Self:
                    CollectAllDynamicResForLoad_Self(resList);
                    break;
                case CharacterUITaskMode_AnotherPlayer:
                    CollectAllDynamicResForLoad_AnotherPlayer(resList);
                    break;
                default:
                    break;
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }

            return resList;
        }

        /// <summary>
        /// Adds the avatar icon, the guild background and painting icons when the player is in a
        /// guild, and one icon per equipped chip. Each path is added only when it is non-empty and
        /// not already listed, so two slots holding the same chip load one icon.
        /// </summary>
        protected void CollectAllDynamicResForLoad_Self(List<string> resList)
        {
            var avatarId = PlayerCtx.m_avatarId;
            var avatarIconResPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
            if (!string.IsNullOrEmpty(avatarIconResPath) && !resList.Contains(avatarIconResPath))
            {
                resList.Add(avatarIconResPath);
            }

            // A guild id above zero means the player belongs to a guild; otherwise no guild icons
            // are loaded.
            if (PlayerCtx.GetLBGuild().GetGuildId() > 0)
            {
                var guildLogoInfo = PlayerCtx.GetLBGuild().GetGuildLogo();
                var bgData = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(guildLogoInfo.GetBgId());
                if (bgData != null)
                {
                    // Both guild icon paths are built from the same ArmyGroup folder and the asset
                    // path in the matching config row.
                    var bgIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgData.AssetPath);
                    if (!string.IsNullOrEmpty(bgIconPath) && !resList.Contains(bgIconPath))
                    {
                        resList.Add(bgIconPath);
                    }
                }

                var paintingData = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(guildLogoInfo.GetPaintingId());
                if (paintingData != null)
                {
                    var bgIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingData.AssetPath);
                    if (!string.IsNullOrEmpty(bgIconPath) && !resList.Contains(bgIconPath))
                    {
                        resList.Add(bgIconPath);
                    }
                }
            }

            var slotList = PlayerCtx.GetLBCharacterChip().GetSlotList();
            foreach (var slot in slotList)
            {
                // An empty slot has no config and needs no icon.
                if (slot.GetChipConfInfo() == null)
                {
                    continue;
                }
                var chipIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Chip, slot.GetChipConfInfo());
                if(!string.IsNullOrEmpty(chipIconResPath) && !resList.Contains(chipIconResPath))
                {
                    resList.Add(chipIconResPath);
                }
            }
        }

        /// <summary>
        /// Same as the self variant but from the observed player data: chip configs are looked up
        /// by chip id, chips with no config are skipped, and the guild logo resources are added by
        /// GuildUIHelper.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AnotherPlayer(List<string> resList)
        {
            var avatarId = m_anotherPlayerInfoAck.AvatarId;
            var avatarIconResPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
            if (!string.IsNullOrEmpty(avatarIconResPath) && !resList.Contains(avatarIconResPath))
            {
                resList.Add(avatarIconResPath);
            }

            GuildLogoInfo guildLogoInfo = m_anotherPlayerInfoAck.GuildLogo.Convert2GuildLogoInfo();
            GuildUIHelper.GetLogoResByLogoInfo(guildLogoInfo, resList);
            if (m_anotherPlayerInfoAck != null)
            {
                foreach (var chip in m_anotherPlayerInfoAck.ChipSlotList)
                {
                    if(chip == null)
                    {
                        continue;
                    }
                    var chipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(chip.ChipId);
                    if (chipConfInfo == null)
                    {
                        continue;
                    }
                    var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Chip, chipConfInfo);
                    if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath))
                    {
                        resList.Add(resPath);
                    }
                }

                string path = CharacterUIHelper.GetCircularIconFromAvatarId(m_anotherPlayerInfoAck.AvatarId);
                if (!resList.Contains(path))
                {
                    resList.Add(path);
                }
            }
        }

        /// <summary>
        /// After the base has set up its layers, pushes the chip detail and skill tip layers if
        /// they are not already in the scene stack.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }

            if (m_layerArray[2].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[2]);
            }
        }

        /// <summary>
        /// Keeps typed references to the three controllers and subscribes every button and event
        /// this task handles; the casts assume m_uiCtrlArray follows m_uiCtrlDescArray order.
        /// Player events are registered at the end, matching the unsubscribe in OnPause and OnStop.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterInfoUIController;
                m_chipSlotItemInfoCtrl = m_uiCtrlArray[1] as CharacterChipSlotItemInfoUIController;
                m_characterSkillTipsController = m_uiCtrlArray[2] as CharacterSkillTipsController;

                m_mainCtrl.EventOnCentusToggleSelected += OnCentusToggleSelected;
                m_mainCtrl.EventOnOverviewToggleSelected += OnOverviewToggleSelected;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                m_mainCtrl.EventOnCrimeDescPanelBGButtonClick += OnCrimeDescPanelBGButtonClick;

                // Chip slot clicks go through OnChipSlotItemClick, which first checks that the
                // chip function is open.
                m_mainCtrl.CharacterBasicInfoCtrl.RegEventOnChipSlotItemClick(OnChipSlotItemClick);
                m_mainCtrl.CharacterBasicInfoCtrl.EventOnSendToChatButtonClick += OnSendToChatButtonClick;
                m_mainCtrl.CharacterBasicInfoCtrl.EventOnPlayerIDButtonClick += OnPlayerIDButtonClick;
                m_mainCtrl.CharacterBasicInfoCtrl.EventOnCharChipSchemeButtonClick += OnSchemeButtonClick;
                m_mainCtrl.CharacterBasicInfoCtrl.EventOnNextSchemeButtonClick += OnNextSchemeButtonClick;
                m_mainCtrl.CharacterBasicInfoCtrl.EventOnPreSchemeButtonClick += OnPreSchemeButtonClick;

                // Buttons on the overview panel; several of them act only in one mode, and the
                // handlers check the mode themselves.
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnAchievementButtonClick += OnOverviewInfoPage_AchievementButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnSkillButtonClick += OnOverviewInfoPage_SkillButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnDrivingLicenseButtonClick += OnOverviewInfoPage_DrivingLicenseButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnChatButtonClick += OnOverviewInfoPage_ChatButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnDiplomacyButtonClick += OnOverviewInfoPage_DiplomacyButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnMailButtonClick += OnOverviewInfoPage_MailButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnTeamButtonClick += OnOverviewInfoPage_TeamButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnAddPropertyPointButtonClick += OnOverviewInfoPage_AddPropertyPointButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnKillRecordButtonClick += OnOverviewInfoPage_OnKillRecordButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnWantedInfoClick += OnOverviewInfoPage_WantedInfoButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnWeaponContrlButtonClick += OnWeaponContrlButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnDefenseOperateButtonClick += OnDefenseOperateButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnShipDriveButtonClick += OnShipDriveButtonClick;
                m_mainCtrl.CharacterOverviewInfoCtrl.EventOnElectronicWarButtonClick += OnElectronicWarButtonClick;

                // The chip detail buttons are bound by object name, and the controller passed back
                // to each handler gives the slot through its SlotIndex.
                m_chipSlotItemInfoCtrl.SetButtonClickListener("m_chipChangeButton", OnChipChangeButtonClick);
                m_chipSlotItemInfoCtrl.SetButtonClickListener("m_dischargeButton", OnChipDischargeButtonClick);

                m_mainCtrl.CharacterOverviewInfoCtrl.SetButtonClickListener("m_guildNameBtn", OnGuidClick);


                // add Ctrl Event
                m_chipSlotItemInfoCtrl.EventOnBackGroundClick += OnChipSlotInfoPanelBackGroundButtonClick;
                // Both tip panels report background clicks with the pointer data and an action
                // that forwards that data, which the handlers call after deciding what to do with
                // their own panel.
                m_characterSkillTipsController.EventOnBackGroundClick += OnCharacterSkillInfoTipsBackGroundButtonClick;

                // The implant button opens the scheme property totals; its background button
                // closes them again.
                m_mainCtrl.CharacterBasicInfoCtrl.SetButtonClickListener("m_implanttButton", ShowImplant);
                m_mainCtrl.CharacterBasicInfoCtrl.SetButtonClickListener("m_implantBgBack", HideImplant);
            }

            RegisterNetEvent();
        }

        #region RegisterNetEvent
        /// <summary>
        /// A level change reruns the whole pipeline; kill record notifications only toggle the red
        /// point.
        /// </summary>
        protected void RegisterNetEvent()
        {
            PlayerCtx.GetLBCharacter().EventOnLevelUpBalance += OnCommanderLevelUpBanlance;
            PlayerCtx.EventOnKillRecordInfoNtf += OnKillRecordInfoNtf;
        }

        protected void UnRegisterNetEvent()
        {
            PlayerCtx.GetLBCharacter().EventOnLevelUpBalance -= OnCommanderLevelUpBanlance;
            PlayerCtx.EventOnKillRecordInfoNtf -= OnKillRecordInfoNtf;
        }
        #endregion RegisterNetEvent

        #region UpdateView
        /// <summary>
        /// Rebuilds the view from the caches: property labels first, then the mode's panels, then
        /// any pending skill tip request. When the window-open mask is set, it also plays the
        /// opening of the three main panels in parallel together with an immediate hide of all
        /// tips, and closes the implant group.
        /// </summary>
        protected override void UpdateView()
        {
            // UIINtent
            var intent = m_currIntent as UIIntentReturnable;
            object tabNameParam = null;
            if (intent.TryGetParam("SelectedTabName", out tabNameParam))
            {
                var selectedTabName = (string)tabNameParam;
                if (!string.IsNullOrEmpty(selectedTabName))
                {
                    m_currSelectedTabName = "OverviewTab";
                }
            }

            ShowDisplayText();

            switch (m_currMode)
            {
                case CharacterUITaskMode_Self:
                    UpdateCharacterInfoForSelf();
                    break;
                case CharacterUITaskMode_AnotherPlayer:
                    UpdateCharacterInfoForAnotherPlayer();
                    break;
                default:
                    break;
            }

            #region SkillInfo
            // A pending hide request is cleared before the hide is played; a skill mode name
            // refreshes the tip text and position before the show.
            if (!string.IsNullOrEmpty(m_currSkillTipsShowMode))
            {
                if (m_currSkillTipsShowMode == m_hideMode)
                {
                    m_currSkillTipsShowMode = string.Empty;
                    PlayUIProcess(GetCharacterSkillTipsProcess(false, false, false));
                }
                else
                {
                    UpdateCharacterSkillTipsWndInfo();
                    PlayUIProcess(GetCharacterSkillTipsProcess(true, false, false));
                }
            }
            #endregion SkillInfo

            // The mask is added by OnStart and OnResume, so this branch plays the opening process
            // on the pipelines started from them.
            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
            {
                var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

                process.AddChild(
                    m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel),
                    m_mainCtrl.CharacterBasicInfoCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel),
                    m_mainCtrl.CharacterOverviewInfoCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel));

                // All three tip panels are hidden with immediate completion; hiding the skill tips
                // this way also empties m_currSkillTipsShowMode.
                process.AddChild(GetTipUIProcess(false, false, false, true, false));

                // After the opening ends, other-player mode refreshes the function-unlock view
                // here, while self mode does it inside UpdateCharacterInfoForSelf. A pending
                // non-forced guide is started only after the opening process ends.
                PlayUIProcess(process, true, (p, r) =>
                {
                    if (m_currMode == CharacterUITaskMode_AnotherPlayer)
                    {
                        UpdateFunctionOpenStateInview();
                    }
                    if (m_isDuringNotForceUserGuide)
                    {
                        ShowNotForceUserGuide();
                    }
                });
                m_mainCtrl.CharacterBasicInfoCtrl.m_implantGroup.SetToUIStateExtra(PanelState_Close, true, true);
            }
        }

        /// <summary>
        /// Plays unlock effects for the functions tracked in the current mode; in self mode the
        /// first pipeline or a resume also fires the enter-character-info guide trigger.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            switch (m_currMode)
            {
                case CharacterUITaskMode_Self:
                    FunctionOpenStateUtil.PlayFunctionOpenEffect(this, this.m_functionOpenStateDisplayInfosInSelfMode);
                    if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterCharacterInfoUI);
                    }
                    break;

                case CharacterUITaskMode_AnotherPlayer:
                    FunctionOpenStateUtil.PlayFunctionOpenEffect(this, this.m_functionOpenStateDisplayInfosInOtherMode);
                    break;
                default:
                    break;
            }
        }
        #endregion UpdateView

        /// <summary>
        /// Fills the four property category labels from the string table, skipping any label object
        /// that is missing.
        /// </summary>
        private void ShowDisplayText()
        {
            if (m_mainCtrl != null)
            {
                if (m_mainCtrl.CharacterOverviewInfoCtrl != null)
                {
                    if (m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC1 != null)
                    {
                        m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC1.text = StringFormatUtil.GetNameForPropertyCategory(PropertyCategory.PropertyCategory_Attack);
                    }

                    if (m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC2 != null)
                    {
                        m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC2.text = StringFormatUtil.GetNameForPropertyCategory(PropertyCategory.PropertyCategory_Defence);
                    }

                    if (m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC3 != null)
                    {
                        m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC3.text = StringFormatUtil.GetNameForPropertyCategory(PropertyCategory.PropertyCategory_Electron);
                    }

                    if (m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC4 != null)
                    {
                        m_mainCtrl.CharacterOverviewInfoCtrl.m_propertyNameTextC4.text = StringFormatUtil.GetNameForPropertyCategory(PropertyCategory.PropertyCategory_Drive);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the basic and overview panels from the player's logic blocks. Chip slots come from
        /// the cached per-slot lists; the overview tab adds guild, crime level, free property
        /// points and, for each of four categories, the base value and the bonus above it.
        /// </summary>
        protected void UpdateCharacterInfoForSelf()
        {
            LogicBlockCharacterBase lbCharacter = PlayerCtx.GetLBCharacter();
            var lbBasicProperties = PlayerCtx.GetLBCharacterBasicProperties();

            m_mainCtrl.CharacterBasicInfoCtrl.SetIsPlayerSelf(true);
            // The scheme states built in UpdateDataCache_Self are passed on here; other-player
            // mode never calls this.
            m_mainCtrl.CharacterBasicInfoCtrl.SetChipScheme(m_chipSchemeStateList);

            var avatarId = PlayerCtx.m_avatarId;
            var avatarIconResPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
            // The avatar sprite is taken from the dynamic resource cache, which holds it because
            // CollectAllDynamicResForLoad_Self listed the same path.
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharIcon(CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, avatarIconResPath));
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharName(PlayerCtx.m_playerName);


            m_mainCtrl.CharacterBasicInfoCtrl.SetCharLevel(lbCharacter.GetLevel());
            var charLevelInfoCI = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(lbCharacter.GetLevel());
            // Experience is shown against the level-up requirement in the config row for the
            // current level.
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharExpInfo(lbCharacter.GetCurrLevelExp(), (uint)charLevelInfoCI.LevelUpExp);
            // Slot states use the cached per-slot lists, with the character level passed for the
            // slot level gates.
            m_mainCtrl.CharacterBasicInfoCtrl.InitAllChipSlot(m_chipConfInfoList, m_chipCanEquipedStateList, lbCharacter.GetLevel(), m_dynamicResCacheDict, false, false);

            var newEvaluateScore = lbCharacter.GetCharacterEvaluateScore();
            // The change flag is computed against the score stored by the previous self-mode show,
            // and then the new score is stored.
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharGradeText(newEvaluateScore, CharacterEvaluateScore > 0 && newEvaluateScore != CharacterEvaluateScore);
            CharacterEvaluateScore = newEvaluateScore;

            // The flag is cleared after the effect plays so a later refresh in the same resume
            // does not play it again.
            if (m_isChipSetSucceed)
            {
                m_mainCtrl.ShowSetChipSucceedEffect(m_selectSlotIndex);
                m_isChipSetSucceed = false;
            }

            switch (m_currSelectedTabName)
            {
                case "OverviewTab":
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetOverviewInfoMode(true);

                    // The guild branch needs a self guild with a non-zero id; otherwise the text
                    // says the player belongs to no guild and the guild button link is cleared.
                    var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (playerCtx != null && playerCtx.GetLBGuild() != null && 
                        playerCtx.GetLBGuild().GetSelfGuild() != null
                        && playerCtx.GetLBGuild().GetSelfGuild().GuildId != 0)
                    {
                        var lbGuild = playerCtx.GetLBGuild();
                        var fullName = CharacterUIHelper.GetPlayerFullName(lbGuild.GetSelfGuild().Name, lbGuild.GetSelfGuild().CodeName);
                        m_mainCtrl.CharacterOverviewInfoCtrl.SetGuildInfo(fullName, lbGuild.GetGuildLogo(), m_dynamicResCacheDict);
                        m_linkedGuildId = lbGuild.GetGuildId();
                    }
                    else
                    {
                        string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild);
                        m_mainCtrl.CharacterOverviewInfoCtrl.SetGuildInfo(msg, null, m_dynamicResCacheDict);
                        m_linkedGuildId = 0;
                    }

                    // Self mode refreshes function-unlock states here;
                    // UpdateFunctionOpenStateInview itself acts only on the first pipeline or a
                    // resume.
                    UpdateFunctionOpenStateInview();

                    // The crime level comes from the ship's PVP block while the character is in
                    // space, otherwise from the character's own PVP block.
                    float crimeLevel = 0f;
                    if (PlayerCtx.GetLBCharacter().IsInSpace())
                    {
                        crimeLevel = PlayerCtx.SelfShip.GetLBPVP().GetCriminalLevel();
                    }
                    else
                    {
                        crimeLevel = PlayerCtx.GetLBCharacterPVP().GetCriminalLevel();
                    }
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetCrimeLevelInfo(crimeLevel);

                    m_mainCtrl.CharacterOverviewInfoCtrl.SetPropertyPoint(lbBasicProperties.GetFreeBasicProperties());
                    // Self mode always shows the kill record button and red point, and an
                    // achievement count of 0.
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetCurrUnconfirmedAchievementCount(0);
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetKillRecordButtonActive(true);
                    m_mainCtrl.CharacterOverviewInfoCtrl.ShowRedPoint(true);
                   
                    // Each total falls back to 0 when the captain has no such property.
                    float totalAttack = 0;
                    if(!lbCharacter.GetStaticCaptain().GetPropertiesByIdAdd(PropertyID.PropertyID_TotalCharactorAttack, out totalAttack))
                    {
                        totalAttack = 0;
                    }

                    float totalDefence = 0;
                    if (!lbCharacter.GetStaticCaptain().GetPropertiesByIdAdd(PropertyID.PropertyID_TotalCharactorDefence, out totalDefence))
                    {
                        totalDefence = 0;
                    }

                    float totalDrive = 0;
                    if (!lbCharacter.GetStaticCaptain().GetPropertiesByIdAdd(PropertyID.PropertyID_TotalCharactorDrive, out totalDrive))
                    {
                        totalDrive = 0;
                    }

                    float totalElectron = 0;
                    if (!lbCharacter.GetStaticCaptain().GetPropertiesByIdAdd(PropertyID.PropertyID_TotalCharactorElectron, out totalElectron))
                    {
                        totalElectron = 0;
                    }

                    // Base values per category, which are subtracted from the totals below to give
                    // the bonus column.
                    float attack = lbBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack);
                    float defence = lbBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Defence);
                    float drive = lbBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Drive);
                    float electron = lbBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Electron);

                    // The bonus column is total minus base, truncated to int. Example: a total
                    // attack of 152.6 with a base of 100 shows 100 and 52. The last argument plays
                    // the change effect only when RefreshCharacterPropertyInfo added mask index 1.
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetBasicPropertyInfo(
                        (int)attack,
                        (int)defence,
                        (int)drive,
                        (int)electron,
                        (int)(totalAttack - attack),
                        (int)(totalDefence - defence),
                        (int)(totalDrive - drive),
                        (int)(totalElectron - electron),
                        m_currPipeLineCtx.IsNeedUpdate(m_isNeedToPlayPropertiesChangingEffect));
                    break;
                case "CentusTab":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same layout as the self view but filled from the observed ack: chip slots use the
        /// other-player flag, the grade never flags a change, the kill record and chip tip buttons
        /// are disabled, and the red point is hidden. Totals and bases come from the ack instead of
        /// captain properties.
        /// </summary>
        protected void UpdateCharacterInfoForAnotherPlayer()
        {
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharName(m_anotherPlayerInfoAck.CharacterName);
            m_mainCtrl.CharacterBasicInfoCtrl.SetIsPlayerSelf(false);

            var avatarId = m_anotherPlayerInfoAck.AvatarId;
            var avatarIconResPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharIcon(CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, avatarIconResPath));
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharLevel(m_anotherPlayerInfoAck.CharacterLevel);

            var charLevelInfoCI = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(m_anotherPlayerInfoAck.CharacterLevel);
            // The ack experience is cast to uint to match SetCharExpInfo.
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharExpInfo((uint)m_anotherPlayerInfoAck.CharacterExp, (uint)charLevelInfoCI.LevelUpExp);
            m_mainCtrl.CharacterBasicInfoCtrl.InitAllChipSlot(m_chipConfInfoList, m_chipCanEquipedStateList, m_anotherPlayerInfoAck.CharacterLevel, m_dynamicResCacheDict, true, false);
            m_mainCtrl.CharacterBasicInfoCtrl.SetCharGradeText(m_anotherPlayerInfoAck.CharacterEvaluateScore, false);

            switch (m_currSelectedTabName)
            {
                case "OverviewTab":
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetOverviewInfoMode(false);

                    // An empty guild name counts as no guild; otherwise the guild id is kept for
                    // the guild button.
                    if (string.IsNullOrEmpty(m_anotherPlayerInfoAck.GuildName))
                    {
                        string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild);
                        m_mainCtrl.CharacterOverviewInfoCtrl.SetGuildInfo(msg, null);
                        m_linkedGuildId = 0;
                    }
                    else
                    {
                        var fullName = CharacterUIHelper.GetPlayerFullName(m_anotherPlayerInfoAck.GuildName, m_anotherPlayerInfoAck.GuildCodeName);
                        var guildLogo = m_anotherPlayerInfoAck.GuildLogo.Convert2GuildLogoInfo();
                        m_mainCtrl.CharacterOverviewInfoCtrl.SetGuildInfo(fullName, guildLogo, m_dynamicResCacheDict);
                        m_linkedGuildId = m_anotherPlayerInfoAck.GuildId;
                    }

                    m_mainCtrl.CharacterOverviewInfoCtrl.SetCrimeLevelInfo(m_anotherPlayerInfoAck.CriminalLevel);
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetKillRecordButtonActive(false);
                    m_mainCtrl.CharacterBasicInfoCtrl.EnableChipTipAndChipPageBtn(false);
                    m_mainCtrl.CharacterOverviewInfoCtrl.ShowRedPoint(false);
                    
                    float totalAttack = m_anotherPlayerInfoAck.PropertiesTotalCharactorAttack;
                    float totalDefence = m_anotherPlayerInfoAck.PropertiesTotalCharactorDefence;
                    float totalDrive = m_anotherPlayerInfoAck.PropertiesTotalCharactorDrive;
                    float totalElectron = m_anotherPlayerInfoAck.PropertiesTotalCharactorElectron;
                    float attack = m_anotherPlayerInfoAck.PropertiesCharactorAttack;
                    float defence = m_anotherPlayerInfoAck.PropertiesCharactorDefence;
                    float drive = m_anotherPlayerInfoAck.PropertiesCharactorDrive;
                    float electron = m_anotherPlayerInfoAck.PropertiesCharactorElectron;

                    // The bonus values follow the same total minus base rule as self mode, and the
                    // change effect is never played for another player.
                    m_mainCtrl.CharacterOverviewInfoCtrl.SetBasicPropertyInfo(
                        (int)attack,
                        (int)defence,
                        (int)drive,
                        (int)electron,
                        (int)(totalAttack - attack),
                        (int)(totalDefence - defence),
                        (int)(totalDrive - drive),
                        (int)(totalElectron - electron),
                        false);
                    break;
                case "CentusTab":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the tips controller to the current mode, then places the window at the matching
        /// dummy transform of the overview panel and loads the three strings for that skill. An
        /// unmatched mode leaves all three texts empty.
        /// </summary>
        protected void UpdateCharacterSkillTipsWndInfo()
        {
            m_characterSkillTipsController.SetUIMode(m_currSkillTipsShowMode);
            var title = string.Empty;
            var propertyDesc = string.Empty;
            var fightDesc = string.Empty;

            switch (m_currSkillTipsShowMode)
            {
                case m_weaponSkillMode:
                    {
                        m_characterSkillTipsController.SetTipWndPos(m_mainCtrl.CharacterOverviewInfoCtrl.WeaponContrlTipDummy.position);
                        title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterWeaponControlSkillSimpleDesc);
                        propertyDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterWeaponControlSkillDescAboutSkill);
                        fightDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterWeaponControlSkillDescAboutBattle);
                    }
                    break;
                case m_defenseSkillMode:
                    {
                        m_characterSkillTipsController.SetTipWndPos(m_mainCtrl.CharacterOverviewInfoCtrl.DefenseContrlTipDummy.position);
                        title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterDefenseOperateSkillSimpleDesc);
                        propertyDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterDefenseOperateSkillDescAboutSkill);
                        fightDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterDefenseOperateSkillDescAboutBattle);
                    }
                    break;
                case m_driveSkillMode:
                    {
                        m_characterSkillTipsController.SetTipWndPos(m_mainCtrl.CharacterOverviewInfoCtrl.DriveContrlTipDummy.position);
                        title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterShipDriveSkillSimpleDesc);
                        propertyDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterShipDriveSkillDescAboutSkill);
                        fightDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterShipDriveSkillDescAboutBattle);
                    }
                    break;
                case m_electricSkillMode:
                    {
                        m_characterSkillTipsController.SetTipWndPos(m_mainCtrl.CharacterOverviewInfoCtrl.ElectronicContrlTipDummy.position);
                        title = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterElectronicWarSkillSimpleDesc);
                        propertyDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterElectronicWarSkillDescAboutSkill);
                        fightDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterElectronicWarSkillDescAboutBattle);
                    }
                    break;
                default:
                    break;
            }
            // All four branches feed the same three texts into one update, so adding a skill mode
            // needs a new case here and a new constant above.
            m_characterSkillTipsController.UpdateCharSkillTipsInfo(title, propertyDesc, fightDesc);
        }
        #endregion method

        #region event handlers

        /// <summary>
        /// The handlers check IsUIInputEnable first, so clicks that arrive while input is disabled
        /// are ignored.
        /// </summary>
        private void OnCentusToggleSelected()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_mainCtrl.SwitchToCentusInfo();
            this.m_currSelectedTabName = "CentusTab";
        }

        /// <summary>
        /// Switching tabs only changes the panel and the stored tab name; the new tab's data is
        /// filled on the next UpdateView.
        /// </summary>
        private void OnOverviewToggleSelected()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_mainCtrl.SwitchToOverviewInfo(m_currMode == CharacterUITaskMode_Self ? true : false);
            this.m_currSelectedTabName = "OverviewTab";
        }

        /// <summary>
        /// Hides with the animation, which also pauses this task, then returns to the intent that
        /// opened this one.
        /// </summary>
        private void OnCloseButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            HideCharacterInfoUIWithAnim(
                ()=>
                {
                    var intentReturnable = m_currIntent as UIIntentReturnable;
                    UIManager.Instance.ReturnUITask(intentReturnable.PrevTaskIntent, null);
                });
        }

        /// <summary>
        /// Pauses this task, then shares the observed player when one is loaded, otherwise the
        /// local player.
        /// </summary>
        private void OnSendToChatButtonClick()
        {
            Debug.Log("CharacterInfoUITask::OnSendToChatButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();

            if (m_anotherPlayerInfoAck != null)
            {
                ChatLinkSendUITask.SendChatContentPlayerChatLink(m_anotherPlayerInfoAck.CharacterName, m_anotherPlayerInfoAck.DestGameUserId, m_currIntent);
            }
            else
            {
                ChatLinkSendUITask.SendChatContentPlayerChatLink(PlayerCtx.m_playerName, PlayerCtx.m_gameUserId, m_currIntent);
            }
        }

        private void OnPlayerIDButtonClick()
        {
            Pause();
            PlayerIDUITask.ShowPlayerIDWindow(m_currIntent);
        }

        #region ChipSlotItem related

        /// <summary>
        /// Entry point for slot clicks from the UI: while the chip function is closed it shows a
        /// tip and stops.
        /// </summary>
        private void OnChipSlotItemClick(int slotIndex)
        {
            if (!FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Chip))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Chip);
                return;
            }

            OnChipSlotItemClickImp(slotIndex);
        }

        /// <summary>
        /// Opens the detail panel for a slot that holds a chip, or starts the chip set task for an
        /// empty slot in self mode. A click on the slot held in the last index does nothing. onEnd,
        /// when given, gets false when the level gate fails or another player's slot is empty, and
        /// the process result once a panel has been shown.
        /// </summary>
        private void OnChipSlotItemClickImp(int slotIndex, Action<bool> onEnd = null)
        {
            if (m_lastSelectedChipSlotIndex == slotIndex)
            {
                return;
            }

            m_currSelectedChipSlotIndex = slotIndex;
            var isSelf = m_currMode == CharacterUITaskMode_Self;
            // Staying with the mothership controls both the empty-slot path below and a flag
            // passed to the detail panel in self mode.
            var isStayWithMotherShip = PlayerCtx.GetLBCharacter().IsStayWithMotherShip();
            // Slot config ids are one-based: slot index 0 reads config 1.
            var chipSlotDataCI = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSlotInfo(slotIndex + 1);
            if(chipSlotDataCI != null)
            {
                // The level defaults to 1 when no observed data is loaded in other-player mode.
                int level = 1;
                if (isSelf)
                {
                    level = PlayerCtx.GetLBCharacter().GetLevel();
                }
                else if (m_anotherPlayerInfoAck != null)
                {
                    level = m_anotherPlayerInfoAck.CharacterLevel;
                }
                // Example: a slot that needs level 20 with a level 15 character shows a tip
                // formatted with 20 and stops. The string id differs between self and other-player
                // mode.
                if (chipSlotDataCI.DependLevel > level)
                {
                    var key = (StringTableId)(isSelf ? 360 : 361);
                    TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(key), chipSlotDataCI.DependLevel));
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
            }

            // A non-null config means the slot holds a chip, which opens the detail panel instead
            // of the chip set task.
            if (m_chipConfInfoList[slotIndex] != null)
            {
                if (isSelf)
                {
                    // Own slots read the random buff from the live chip slot; another player's
                    // come from the ack slot at the same index.
                    var sundeTraitResult = PlayerCtx.GetLBCharacterChip().GetSlotList()[slotIndex].GetChipSlotRandomBuf();
                    // Once the panel has opened, StartChipSetStep2 may point the guide at the
                    // change button, and then onEnd gets the process result.
                    PlayUIProcess(GetChipSlotInfoPanelProcess(true, false, true), true, (p, r) =>
                        {
                            StartChipSetStep2();
                            if (onEnd != null)
                            {
                                onEnd(r);
                            }
                        });
                    // The recommend flag reads the store recommendation marks refreshed in OnStart
                    // and OnResume.
                    var gotFlag = GetRecommendFlag(StoreItemType.StoreItemType_Chip, m_chipConfInfoList[slotIndex].ID);
                    m_chipSlotItemInfoCtrl.SetRecommendFlag(gotFlag);

                    m_chipSlotItemInfoCtrl.SetChipSlotInfo(slotIndex, m_chipConfInfoList[slotIndex],
                        sundeTraitResult, isStayWithMotherShip, m_dynamicResCacheDict);
                }
                else
                {
                    PlayUIProcess(GetChipSlotInfoPanelProcess(true, false, true), true, (p, r) =>
                        {
                            if (onEnd != null)
                            {
                                onEnd(r);
                            }
                        });
                    
                    m_chipSlotItemInfoCtrl.SetChipSlotInfo(slotIndex, m_chipConfInfoList[slotIndex],
                        m_anotherPlayerInfoAck.ChipSlotList[slotIndex].RandomBuf,
                        false, m_dynamicResCacheDict);
                }

                // Placing the panel next to the slot transform is deferred by two ticks through
                // ExecAfterTicks.
                ExecAfterTicks(() =>
                {
                    m_chipSlotItemInfoCtrl.SetChipInfoPosition(m_mainCtrl.CharacterBasicInfoCtrl.GetChipSlotTrans(slotIndex), slotIndex);
                }, 2);
            }
            else
            {
                // This check comes before the mode check, so an empty slot is refused in either
                // mode while not staying with the mothership.
                if (!isStayWithMotherShip)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CantChangeChip, true);
                    return;
                }

                if (isSelf)
                {
                    // Self mode opens the chip set task for the empty slot and passes onEnd on to
                    // it.
                    StartCharacterChipSetUITask(slotIndex, onEnd);
                }
                else
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterChipSlotIsEmpty));
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the panel, then forwards the click. While forwarding, the last index holds the
        /// slot that was open, so a forwarded click on that same slot is ignored. Afterwards the
        /// last index takes the current one. Example: slot 2 open and the click reaches slot 3:
        /// last becomes 2 and current -1, slot 3 opens and current becomes 3, then last becomes 3.
        /// </summary>
        private void OnChipSlotInfoPanelBackGroundButtonClick(UnityEngine.EventSystems.PointerEventData eventData, Action<PointerEventData> passAction)
        {
            PlayUIProcess(GetChipSlotInfoPanelProcess(false, false, true), true, (p, r) =>
            {
                m_lastSelectedChipSlotIndex = m_currSelectedChipSlotIndex;
                m_currSelectedChipSlotIndex = -1;

                if (passAction != null)
                {
                    passAction(eventData);
                }

                m_lastSelectedChipSlotIndex = m_currSelectedChipSlotIndex;
            });
        }

        /// <summary>
        /// Allowed only while staying with the mothership; the slot comes from the detail
        /// controller that raised the click.
        /// </summary>
        private void OnChipChangeButtonClick(UIControllerBase ctrl)
        {
            if (!PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CantChangeChipWhenInSpace, true);
                return;
            }
            StartCharacterChipSetUITask((ctrl as CharacterChipSlotItemInfoUIController).SlotIndex);
        }

        /// <summary>
        /// Sends an unset request for the panel's slot. On an OK result it hides the panel and then
        /// rebuilds the caches and the self view directly, without a full pipeline run. A network
        /// error ends without any message.
        /// </summary>
        private void OnChipDischargeButtonClick(UIControllerBase ctrl)
        {
            if (!PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CantChangeChipWhenInSpace, true);
                return;
            }

            CharacterChipSlotItemInfoUIController slotInfoCtrl = ctrl as CharacterChipSlotItemInfoUIController;
            if (slotInfoCtrl != null)
            {
                var reqTask = new CharChipUnSetReqNetTask(slotInfoCtrl.SlotIndex);
                reqTask.EventOnStop += (Task task) =>
                {
                    CharChipUnSetReqNetTask unSetTask = task as CharChipUnSetReqNetTask;
                    if (unSetTask.IsNetworkError)
                    {
                        return;
                    }
                    if (unSetTask != null && unSetTask.m_result == (int)ErrorCodes.OK)
                    {
                        PlayUIProcess(GetChipSlotInfoPanelProcess(false, false, true), true, (p, r) =>
                        {
                            // UpdateDataCache is called directly here, outside a pipeline, and
                            // uses the current intent and mode.
                            UpdateDataCache();
                            UpdateCharacterInfoForSelf();
                        });
                    }
                };
                reqTask.Start();
            }
        }
        #endregion ChipSlotItem related

        #region Scheme

        /// <summary>
        /// Browsing moves the shown scheme index by one and recomputes the totals; no request is
        /// sent and the active scheme stays as it was.
        /// </summary>
        private void OnPreSchemeButtonClick()
        {
            m_currShowSchemeIndex--;
            UpdateTotalChipInfo();
        }
        private void OnNextSchemeButtonClick()
        {
            m_currShowSchemeIndex++;
            UpdateTotalChipInfo();
        }

        /// <summary>
        /// Scheme buttons either unlock a locked scheme or switch to an unlocked one, each after a
        /// confirm dialog and a network request. They are refused in space, and clicking the scheme
        /// already shown does nothing.
        /// </summary>
        private void OnSchemeButtonClick(int index)
        {
            if (PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
                return;
            }

            if (index == m_currShowSchemeIndex)
            {
                return;
            }

            // Locked schemes are unlocked in order: when the previous scheme is also locked, a tip
            // asks to unlock that one first.
            if (m_chipSchemeStateList[index] == CharacterBasicInfoPanelUIController.ChipSchemeStateLocked)
            {
                if (m_chipSchemeStateList[index - 1] == CharacterBasicInfoPanelUIController.ChipSchemeStateLocked)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_UnLockPreChipSchemeFrist);
                    return;
                }

                int consumePropertyThresholdRatio;
                int errorCode;
                // The check also gives the property threshold ratio shown in the confirm dialog.
                if (PlayerCtx.GetLBCharacterChip().CheckChipUnLock(out consumePropertyThresholdRatio, out errorCode))
                {
                    CharacterChipSwitchOrUnlockSchemeConfirmUITask.StartCharacterChipUnLockConfirmUITask(index, consumePropertyThresholdRatio, () =>
                        {
                            var reqTask = new CharChipSchemeUnlockReqNetTask();
                            reqTask.EventOnStop += (Task task) =>
                            {
                                var reqTask2 = task as CharChipSchemeUnlockReqNetTask;
                                // A missing task or a network error ends without any message;
                                // other failures show their error code.
                                if (reqTask2 == null || reqTask2.IsNetworkError)
                                {
                                    return;
                                }

                                if (reqTask2.m_result == (int)ErrorCodes.OK)
                                {
                                    // A successful unlock reruns the pipeline so the scheme states
                                    // are rebuilt from the logic block.
                                    StartUpdatePipeLine(null);
                                }
                                else
                                {
                                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask2.m_result, true);
                                }
                            };
                            reqTask.Start();
                        });
                }
                else
                {
                    // When the only problem is an insufficient property threshold, the confirm
                    // dialog still opens with the ratio and confirming shows the error; any other
                    // failure shows the error at once.
                    if (errorCode == (int)ErrorCodes.PropertyThreholdNotEnough)
                    {
                        CharacterChipSwitchOrUnlockSchemeConfirmUITask.StartCharacterChipUnLockConfirmUITask(index, consumePropertyThresholdRatio, () =>
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
                            });
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
                    }
                }
            }
            else
            {
                int errorCode;
                if (PlayerCtx.GetLBCharacterChip().CheckSchemeSwitch(index, out errorCode))
                {
                    CharacterChipSwitchOrUnlockSchemeConfirmUITask.StartCharacterChipSwitchSchemeConfirmUITask(index, () =>
                            {
                                var reqTask = new CharChipSchemeSwithReqNetTask(index);
                                reqTask.EventOnStop += (Task task) =>
                                {
                                    var reqTask2 = task as CharChipSchemeSwithReqNetTask;
                                    if (reqTask2 == null || reqTask2.IsNetworkError)
                                    {
                                        return;
                                    }

                                    if (reqTask2.m_result == (int)ErrorCodes.OK)
                                    {
                                        // The shown index is set before the pipeline reruns;
                                        // UpdateDataCache_Self then reads the current index from
                                        // the logic block as well.
                                        m_currShowSchemeIndex = index;
                                        StartUpdatePipeLine(null);
                                    }
                                    else
                                    {
                                        TipWindowUITask.ShowTipWindowWithErrorCode(reqTask2.m_result, true);
                                    }
                                };
                                reqTask.Start();
                            });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
                }
            }
        }
        #endregion Scheme

        /// <summary>
        /// Opens the linked guild in info mode; this task pauses only when the guild task reports
        /// success.
        /// </summary>
        private void OnGuidClick(UIControllerBase ctrl)
        {
            if(m_linkedGuildId != 0)
            {
                GuildManagerUITask.StartGuildManagerUITaskWithPrepare(m_linkedGuildId, m_currIntent, "ModeInfo",
                    (res) =>
                    {
                        if (!res)
                        {
                            return;
                        }
                        else
                        {
                            this.Pause();
                        }
                    },
                    null, true);
            }
        }

        /// <summary>
        /// Each skill button records its mode only when a different tip is requested, then reruns
        /// the pipeline so UpdateView shows it; a repeated click on the same button does nothing.
        /// </summary>
        private void OnWeaponContrlButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currSkillTipsShowMode != m_weaponSkillMode)
            {
                m_currSkillTipsShowMode = m_weaponSkillMode;
                StartUpdatePipeLine(null);
            }
        }

        private void OnDefenseOperateButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currSkillTipsShowMode != m_defenseSkillMode)
            {
                m_currSkillTipsShowMode = m_defenseSkillMode;
                StartUpdatePipeLine(null);
            }
        }

        private void OnShipDriveButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currSkillTipsShowMode != m_driveSkillMode)
            {
                m_currSkillTipsShowMode = m_driveSkillMode;
                StartUpdatePipeLine(null);
            }
        }

        private void OnElectronicWarButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currSkillTipsShowMode != m_electricSkillMode)
            {
                m_currSkillTipsShowMode = m_electricSkillMode;
                StartUpdatePipeLine(null);
            }
        }

        /// <summary>
        /// Remembers the mode before forwarding the click. If forwarding changed the mode, the new
        /// request is kept; otherwise UpdateView is asked to hide the tips through m_hideMode.
        /// </summary>
        private void OnCharacterSkillInfoTipsBackGroundButtonClick(UnityEngine.EventSystems.PointerEventData eventData, Action<PointerEventData> passAction)
        {
            var currSkillTipsShowMode = m_currSkillTipsShowMode;
            if (passAction != null)
            {
                passAction(eventData);
            }

            if (currSkillTipsShowMode == m_currSkillTipsShowMode && m_currSkillTipsShowMode != m_hideMode)
            {
                m_currSkillTipsShowMode = m_hideMode;
                StartUpdatePipeLine(null, true);
            }
        }

        private void OnOverviewInfoPage_AchievementButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // The achievement button only shows a not-yet-open tip.
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ThisFeatureIsNotYetOpen);
        }

        private void OnOverviewInfoPage_SkillButtonClick(bool available)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            OnOverviewInfoPage_SkillButtonClickImp(available, null);
        }

        /// <summary>
        /// Refuses with onEnd(false) when the function is unavailable or the character is in space.
        /// Otherwise it hides this window and opens the skill task, through the guide variant while
        /// a non-forced guide quest is active, which also receives the quest.
        /// </summary>
        private void OnOverviewInfoPage_SkillButtonClickImp(bool available, Action<bool> onEnd)
        {
            if (!available)
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CharacterSkill);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            if (PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }

            HideCharacterInfoUIWithAnim(
                () =>
                {
                    if (m_isDuringNotForceUserGuide)
                    {
                        CharacterSkillUITask.StartCharacterSkillUITaskForNotForceGuide(m_currIntent, m_userGuideQuestInfo, onEnd);
                    }
                    else
                    {
                        // The returnable intent opens the skill overview mode and leads back to
                        // this task's intent.
                        var intent = new UIIntentReturnable(m_currIntent, "CharacterSkillUITask", CharacterSkillUITask.CharacterSkillUITaskMode_SkillOverViewMode);
                        UIManager.Instance.StartUITask(intent, true, false, null, onEnd);
                    }
                });
        }

        /// <summary>
        /// Refuses when the function is closed or the current solar system type is 2, then hides
        /// this window and opens the driving license task. Both the guide and normal paths forward
        /// the stored background manager.
        /// </summary>
        private void OnOverviewInfoPage_DrivingLicenseButtonClick(bool available)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!available)
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DriveLicense);
                return;
            }

            if(PlayerCtx.CurrSolarSystemInfo.SolarsystemType == 2)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.DriveLicenseNotAvailableInPVP, true);
                return;
            }

            HideCharacterInfoUIWithAnim(
                () =>
                {
                    if (m_isDuringNotForceUserGuide)
                    {
                        DrivingLicenseInfoUITask.StartDrivingLicenseUITaskForNotForceGuide(m_currIntent, m_userGuideQuestInfo, m_backgroundManager);
                    }
                    else
                    {
                        var intent = new UIIntentReturnable(m_currIntent, "DrivingLicenseInfoUITask")
                                        .SetParam(ParamKey_BackgroundManager, m_backgroundManager) as UIIntentReturnable;
                        UIManager.Instance.StartUITask(intent, true, false);
                    }
                });
        }

        /// <summary>
        /// Whisper chat is only for another player; in self mode an error tip is shown and the task
        /// is not paused.
        /// </summary>
        private void OnOverviewInfoPage_ChatButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currMode == CharacterUITaskMode_Self)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.CantTransformChatTypeBecauseIsInSelfCharacterInfo, true);
                return;
            }

            Pause();

            ChatUITask.StartChatUITaskAndResetToNormalState(ChatChannel.Wisper, m_anotherPlayerInfoAck);
        }

        /// <summary>
        /// Needs observed data; the diplomacy window is anchored at a dummy transform of the
        /// overview panel.
        /// </summary>
        private void OnOverviewInfoPage_DiplomacyButtonClick()
        {
            if (!IsUIInputEnable || m_anotherPlayerInfoAck == null)
            {
                return;
            }

            var task = CommonDiplomacySetWndUITask.StartCommonDiplomacySetWndUITask(m_anotherPlayerInfoAck.DestGameUserId, m_anotherPlayerInfoAck.GuildId, m_anotherPlayerInfoAck.AllianceId, m_mainCtrl.CharacterOverviewInfoCtrl.GetSetDiplomacyPanelDummy(), m_currIntent);
        }

        /// <summary>
        /// Pauses, then opens a private mail to the observed player, copying the fields the mail
        /// task needs from the ack.
        /// </summary>
        private void OnOverviewInfoPage_MailButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Pause();

            ProPlayerSimplestInfo proPlayer = new ProPlayerSimplestInfo()
            {
                AvatarId = m_anotherPlayerInfoAck.AvatarId,
                PlayerGameUserId = m_anotherPlayerInfoAck.DestGameUserId,
                Profession = m_anotherPlayerInfoAck.Profession,
                Name = m_anotherPlayerInfoAck.CharacterName,
                GuildCodeName = m_anotherPlayerInfoAck.GuildCodeName
            };
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, proPlayer);
        }

        /// <summary>
        /// Opens the team invite window with the observed player's name and game user id as intent
        /// parameters.
        /// </summary>
        private void OnOverviewInfoPage_TeamButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            intent.SetParam("PlayerName", m_anotherPlayerInfoAck.CharacterName);
            intent.SetParam("PlayerGameUserId", m_anotherPlayerInfoAck.DestGameUserId);
            UIManager.Instance.StartUITask(intent);
        }

        /// <summary>
        /// Opens the property add task when the function is open and the character is not in space,
        /// and listens for its panel close so the properties refresh afterwards.
        /// </summary>
        private void OnOverviewInfoPage_AddPropertyPointButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_CharacterAddProperty))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CharacterAddProperty);
                return;
            }

            if (PlayerCtx.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true);
                return;
            }

            var task = UIManager.Instance.StartUITask(new UIIntent("CharacterPropertyAddUITask", CharacterPropertyAddUITask.CharacterPropertyAddUITaskMode_Normal));
            if (task != null)
            {
                (task as CharacterPropertyAddUITask).EventOnPropertyAddPanelClose += OnCharacterAddPointPanelClose;
            }
        }

        /// <summary>
        /// Pauses this task before starting the kill record task; a failed start is only logged.
        /// </summary>
        private void OnOverviewInfoPage_OnKillRecordButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();
            var intentReturnable = new UIIntentReturnable(m_currIntent, "CharacterKillRecordUITask", "Kill");
            var task = UIManager.Instance.StartUITask(intentReturnable, true);
            if (task == null)
            {
                Debug.LogError("Start CharacterKillRecordUITask fail");
            }
        }

        /// <summary>
        /// Shows the crime description while hiding the chip detail panel and the skill tips.
        /// </summary>
        private void OnOverviewInfoPage_WantedInfoButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            PlayUIProcess(GetTipUIProcess(false, false, true));
        }

        private void OnCrimeDescPanelBGButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // The crime panel background hides only the crime description.
            PlayUIProcess(GetCrimeDescPanelProcess(false, false, false));
        }

        #endregion event handlers

        #region others
        /// <summary>
        /// Combines the three tip panels into one parallel process. The first three flags show or
        /// hide each panel, and the last two apply to all three.
        /// </summary>
        private UIProcess GetTipUIProcess( bool showSlotItemTip, bool showSkillInfoItemTip, bool showCrimeDescTip,
            bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            process.AddChild(GetChipSlotInfoPanelProcess(showSlotItemTip, immediateComplete, allowToRefreshSameState));
            process.AddChild(GetCharacterSkillTipsProcess(showSkillInfoItemTip, immediateComplete, allowToRefreshSameState));
            process.AddChild(GetCrimeDescPanelProcess(showCrimeDescTip, immediateComplete, allowToRefreshSameState));
            return process;
        }

        private UIProcess GetChipSlotInfoPanelProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            return m_chipSlotItemInfoCtrl.CreateChipSlotInfoPanelProcess(isShow, immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Hiding here also clears m_currSkillTipsShowMode, so any path that hides the skill tips
        /// drops a pending request.
        /// </summary>
        private UIProcess GetCharacterSkillTipsProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            if (!isShow)
            {
                m_currSkillTipsShowMode = string.Empty;
            }

            return m_characterSkillTipsController.CreateMainWindowProcess(isShow, immediateComplete, allowToRefreshSameState, UIProcess.ProcessExecMode.Parallel);
        }

        private UIProcess GetCrimeDescPanelProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            return m_mainCtrl.CreateCrimeDescPanelProcess(isShow, immediateComplete, allowToRefreshSameState, UIProcess.ProcessExecMode.Parallel);
        }

        #region implement
        /// <summary>
        /// Opens the implant group and fills it with the totals for m_currShowSchemeIndex.
        /// </summary>
        private void ShowImplant(UIControllerBase ctrl)
        {
            m_mainCtrl.CharacterBasicInfoCtrl.m_implantGroup.SetToUIStateExtra(Show, false, true);
            this.UpdateTotalChipInfo();
        }

        /// <summary>
        /// In self mode, closing resets the shown scheme to the active one, dropping any browsing
        /// done with the previous and next buttons.
        /// </summary>
        private void HideImplant(UIControllerBase ctrl)
        {
            m_mainCtrl.CharacterBasicInfoCtrl.m_implantGroup.SetToUIStateExtra(Close, false, true);
            if (m_currMode == CharacterUITaskMode_Self)
            {
                m_currShowSchemeIndex = (PlayerCtx.GetLBCharacterChip() as LogicBlockCharacterChipClient).GetCurrSchemeIndex();
            }
        }

        /// <summary>
        /// Sums chip properties by property id. With index -1 it walks the cached configs of the
        /// observed player's slots; otherwise it reads the chip id and random buff of each slot in
        /// the shown scheme, skipping empty slots and unknown configs. The sums, the index and the
        /// scheme states go to the basic info controller.
        /// </summary>
        private void UpdateTotalChipInfo()
        {
            var propList = new Dictionary<int, float>();
            if (m_currShowSchemeIndex == -1)
            {
                for (int i = 0; i < m_chipConfInfoList.Count; i++)
                {
                    var chipConfInfo = m_chipConfInfoList[i];
                    if (chipConfInfo == null)
                    {
                        continue;
                    }
                    // The index i is shared by the cached config list and the ack slot list, which
                    // UpdateDataCache_AnotherPlayer built in the same order.
                    AddChipPropertyToPropList(chipConfInfo.BufId, m_anotherPlayerInfoAck.ChipSlotList[i].RandomBuf, propList);
                }
            }
            else
            {
                var lbCharaChipClient = PlayerCtx.GetLBCharacterChip() as LogicBlockCharacterChipClient;
                var slotList = lbCharaChipClient.GetChipSchemeByIndex(m_currShowSchemeIndex).m_slotList;
                foreach (var slot in slotList)
                {
                    // A slot with a chip id of 0 or below counts as empty.
                    if(slot == null || slot.m_chipId <= 0)
                    {
                        continue;
                    }
                    var chipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(slot.m_chipId);
                    if (chipConfInfo != null)
                    {
                        AddChipPropertyToPropList(chipConfInfo.BufId, slot.m_randomBuf, propList);
                    }
                }
            }

            m_mainCtrl.CharacterBasicInfoCtrl.UpdateProperties(propList, m_currShowSchemeIndex, m_chipSchemeStateList);
        }

        /// <summary>
        /// Adds every property of the chip's buff, then every property of its random buff when that
        /// id is non-zero and its config exists. Example: a base buff giving property 5 a value of
        /// 10 and a random buff giving property 5 a value of 3 leave 13 under key 5.
        /// </summary>
        private void AddChipPropertyToPropList(int buffId, int randomBuffId, Dictionary<int, float> propList)
        {
            var bufConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(buffId);
            foreach (var prop in bufConfInfo.PropertiesList)
            {
                var propertyId = prop.Id;
                var value = prop.Value;
                // Values for a property id already present are added, so several chips with the
                // same property add up under one key.
                if(propList.ContainsKey(propertyId))
                {
                    propList[propertyId] += value;
                }
                else
                {
                    propList.Add(propertyId, value);
                }
            }

            if (randomBuffId != 0)
            {
                bufConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(randomBuffId);
                if (bufConfInfo != null)
                {
                    foreach (var prop in bufConfInfo.PropertiesList)
                    {
                        var propertyId = prop.Id;
                        var value = prop.Value;
                        if (propList.ContainsKey(propertyId))
                        {
                            propList[propertyId] += value;
                        }
                        else
                        {
                            propList.Add(propertyId, value);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Asks the player context to refresh the store recommendation marks that GetRecommendFlag
        /// reads when a chip panel opens.
        /// </summary>
        private void StartRecommendData()
        {
            var lbStoreClient = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            PlayerCtx.RefreshItemStoreRecommendMarkInfo();
        }

        /// <summary>
        /// True when the store has any recommended item for this chip config id.
        /// </summary>
        private bool GetRecommendFlag(StoreItemType itemType, int configId)
        {
            var lbStoreClient = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            var isRecommend = lbStoreClient.HasAnyRecommendStoreItemForCertainItem(itemType, configId);
            return isRecommend;
        }

        /// <summary>
        /// The level feeds the experience bar and the slot level gates, so the whole pipeline
        /// reruns.
        /// </summary>
        protected void OnCommanderLevelUpBanlance(int preLv, int currLv)
        {
            this.StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// Shows the kill record red point in self mode and hides it otherwise.
        /// </summary>
        protected void OnKillRecordInfoNtf(Common.KillRecordInfo killRecord)
        {
            m_mainCtrl.CharacterOverviewInfoCtrl.ShowRedPoint(m_currMode == CharacterUITaskMode_Self);
        }

        /// <summary>
        /// Adds mask index 1 before rerunning so SetBasicPropertyInfo plays the property change
        /// effect.
        /// </summary>
        public void RefreshCharacterPropertyInfo()
        {
            m_currPipeLineCtx.AddUpdateMask(m_isNeedToPlayPropertiesChangingEffect);
            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// Stores the slot for the success effect, hides this window, then opens the chip set task
        /// for that slot as a returnable intent that leads back here.
        /// </summary>
        private void StartCharacterChipSetUITask(int slotIndex, Action<bool> onEnd = null)
        {
            m_selectSlotIndex = slotIndex;
            HideCharacterInfoUIWithAnim(
                () =>
                {
                    var intent = new UIIntentReturnable(m_currIntent, "CharacterChipSetUITask", CharacterChipSetUITask.CharacterChipSetUITaskMode_Normal)
                    .SetParam("ChipSlotIndex", slotIndex);
                    UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
                });
        }

        /// <summary>
        /// Public entry that treats the skill function as available and forwards onEnd.
        /// </summary>
        public void ClickCharacterSkillButton(Action<bool> onEnd)
        {
            OnOverviewInfoPage_SkillButtonClickImp(true, onEnd);
        }

        /// <summary>
        /// Unsubscribes itself, so each property add task calls back once, and refreshes only while
        /// this task is running.
        /// </summary>
        private void OnCharacterAddPointPanelClose(CharacterPropertyAddUITask task)
        {
            if (task != null)
            {
                task.EventOnPropertyAddPanelClose -= OnCharacterAddPointPanelClose;
            }
            if (this.State == Task.TaskState.Running)
            {
                this.RefreshCharacterPropertyInfo();
            }
        }

        /// <summary>
        /// Plays two steps in series: first the basic and overview panels close in parallel, then
        /// the main window. When both finish, the task pauses and only then calls onEnd, so the
        /// next task starts after this one is paused.
        /// </summary>
        public void HideCharacterInfoUIWithAnim(Action onEnd)
        {
            var processOne = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            processOne.AddChild(
                    m_mainCtrl.CharacterBasicInfoCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel),
                    m_mainCtrl.CharacterOverviewInfoCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel));

            var processTwo = m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);

            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            process.AddChild(processOne, processTwo);
            PlayUIProcess(process, true, (p, r) =>
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        /// <summary>
        /// Read from the game manager on each access; null when the context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx { get { return EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext; } }
        #endregion others

        #region FunctionOpenStateDisplayInfo

        /// <summary>
        /// Applies the display infos of the current mode, only on the first pipeline or a resume.
        /// </summary>
        private void UpdateFunctionOpenStateInview()
        {
            if ((this.m_currPipeLineCtx.m_isInitPipeLine) || (this.m_currPipeLineCtx.m_isTaskResume))
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview((this.m_currMode == CharacterInfoUITask.CharacterUITaskMode_Self) ? this.m_functionOpenStateDisplayInfosInSelfMode : this.m_functionOpenStateDisplayInfosInOtherMode);
            }
        }

        /// <summary>
        /// Called once from InitlizeBeforeManagerStartIt to fill both display lists.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            this.InitFunctionOPenStateSlefDisplayInfos();
            this.InitFunctionOpenStateOtherDisplayInfos();
        }

        /// <summary>
        /// Other-player mode tracks the mail and team buttons.
        /// </summary>
        private void InitFunctionOpenStateOtherDisplayInfos()
        {
            m_functionOpenStateDisplayInfosInOtherMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Mail,
                m_enableAction = this.EnableMail,
                m_unLockAction = this.UnLockMail
            });

            m_functionOpenStateDisplayInfosInOtherMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Team,
                m_enableAction = this.EnableTeam,
                m_unLockAction = this.UnLockTeam
            });
        }

        /// <summary>
        /// Self mode tracks the property add, skill, driving license and chip functions.
        /// </summary>
        private void InitFunctionOPenStateSlefDisplayInfos()
        {
            m_functionOpenStateDisplayInfosInSelfMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_CharacterAddProperty,
                m_enableAction = this.EnableCharacterAddProperty,
                m_unLockAction = this.UnLockCharacterAddProperty
            });

            m_functionOpenStateDisplayInfosInSelfMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_CharacterSkill,
                m_enableAction = this.EnableCharacterSkillUI,
                m_unLockAction = this.UnLockCharacterSkillUI
            });

            m_functionOpenStateDisplayInfosInSelfMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_DriveLicense,
                m_enableAction = this.EnableDrivingLicenseUI,
                m_unLockAction = this.UnLockDrivingLicenseUI
            });

            m_functionOpenStateDisplayInfosInSelfMode.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Chip,
                m_enableAction = this.EnableChip,
                m_unLockAction = this.UnLockChip
            });
        }

        /// <summary>
        /// When enabled, the lock overlay object is hidden; when not, it is set to the lock state.
        /// </summary>
        protected void EnableDrivingLicenseUI(bool enable)
        {
            if (enable)
            {
                m_mainCtrl.CharacterOverviewInfoCtrl.m_drivingLicenseButtonStateCtrl.gameObject.SetActive(false);
            }
            else
            {
                m_mainCtrl.CharacterOverviewInfoCtrl.m_drivingLicenseButtonStateCtrl.SetToUIStateExtra(m_lockState, false, true, null);
            }
        }

        /// <summary>
        /// Shows the overlay, plays the unlock state on it, then hides it and calls onEndAction;
        /// with no main controller it calls onEndAction at once.
        /// </summary>
        protected void UnLockDrivingLicenseUI(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                CommonUIStateController drivingButtonStateCtrl = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_drivingLicenseButtonStateCtrl;
                drivingButtonStateCtrl.gameObject.SetActive(true);
                drivingButtonStateCtrl.SetToUIStateExtra(m_unLockState, false, true, (result) =>
                {
                    drivingButtonStateCtrl.gameObject.SetActive(false);
                    if (onEndAction != null)
                    {
                        onEndAction();
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as EnableDrivingLicenseUI, applied to the skill button's lock overlay.
        /// </summary>
        protected void EnableCharacterSkillUI(bool enable)
        {
            if (enable)
            {
                m_mainCtrl.CharacterOverviewInfoCtrl.m_characterSkillButtonStateCtrl.gameObject.SetActive(false);
            }
            else
            {
                m_mainCtrl.CharacterOverviewInfoCtrl.m_characterSkillButtonStateCtrl.SetToUIStateExtra(m_lockState, false, true, null);
            }
        }

        /// <summary>
        /// Same pattern as UnLockDrivingLicenseUI, applied to the skill button's lock overlay.
        /// </summary>
        protected void UnLockCharacterSkillUI(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                CommonUIStateController skillButtonStateCtrl = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_characterSkillButtonStateCtrl;
                skillButtonStateCtrl.gameObject.SetActive(true);
                skillButtonStateCtrl.SetToUIStateExtra(m_unLockState, false, true, (result) =>
                {
                    skillButtonStateCtrl.gameObject.SetActive(false);
                    if (onEndAction != null)
                    {
                        onEndAction();
                    }
                });
            }
        }

        /// <summary>
        /// Enabled shows the Activate state, otherwise the None state.
        /// </summary>
        protected void EnableCharacterAddProperty(bool enable)
        {
            this.m_mainCtrl.CharacterOverviewInfoCtrl.m_addPropertyCtrl.SetToUIStateExtra(enable ? "Activate" : "None", false, true);
        }

        /// <summary>
        /// Plays the Shine state and calls onEndAction when it ends, or at once with no main
        /// controller.
        /// </summary>
        protected void UnLockCharacterAddProperty(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                CommonUIStateController characterAddPropertyCtrl = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_addPropertyCtrl;
                characterAddPropertyCtrl.SetToUIStateExtra("Shine", false, true, (result) =>
                {
                    if (onEndAction != null)
                    {
                        onEndAction();
                    }
                });
            }
        }

        /// <summary>
        /// Only disabling does anything: it locks the mail button with the ButtonStateAndMask
        /// effect under this task's lock layer name and the mail lock name.
        /// </summary>
        protected void EnableMail(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.ButtonStateAndMask, this, CharacterInfoUITask.LockLayerName, new List<string>
                {
                    LockMailName,
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_mailButton.transform as RectTransform
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_mailButton.transform as RectTransform
                }, true, null, new List<SystemFuncType>
                {
                    SystemFuncType.SystemFuncType_Mail
                });
            }
        }

        /// <summary>
        /// Unlocks the same button with the same names, passing false and onEndAction to the lock
        /// task.
        /// </summary>
        protected void UnLockMail(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.ButtonStateAndMask, this, CharacterInfoUITask.LockLayerName, new List<string>
                {
                    LockMailName,
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_mailButton.transform as RectTransform
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_mailButton.transform as RectTransform
                }, false, onEndAction, null);
            }
        }

        /// <summary>
        /// Same as EnableMail, applied to the team button with the team lock name.
        /// </summary>
        protected void EnableTeam(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.ButtonStateAndMask, this, CharacterInfoUITask.LockLayerName, new List<string>
                {
                    LockTeamName,
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_teamButton.transform  as RectTransform
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_teamButton.transform  as RectTransform
                }, true, null, new List<SystemFuncType>
                {
                    SystemFuncType.SystemFuncType_Team
                });
            }
        }

        /// <summary>
        /// Same as UnLockMail, applied to the team button.
        /// </summary>
        protected void UnLockTeam(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.ButtonStateAndMask, this, CharacterInfoUITask.LockLayerName, new List<string>
                {
                    LockTeamName,
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_teamButton.transform  as RectTransform
                }, new List<RectTransform>
                {
                    this.m_mainCtrl.CharacterOverviewInfoCtrl.m_teamButton.transform  as RectTransform
                }, false, onEndAction, null);
            }
        }

        /// <summary>
        /// Turns the chip tip and chip page button on or off.
        /// </summary>
        protected void EnableChip(bool enable)
        {
            this.m_mainCtrl.CharacterBasicInfoCtrl.EnableChipTipAndChipPageBtn(enable);
        }

        /// <summary>
        /// Turns the chip buttons on and rebuilds the slots from the cached lists with both
        /// trailing flags set to true, then calls onEndAction.
        /// </summary>
        protected void UnLockChip(Action onEndAction)
        {
            if (this.m_mainCtrl == null)
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
            else
            {
                this.m_mainCtrl.CharacterBasicInfoCtrl.EnableChipTipAndChipPageBtn(true);
                this.m_mainCtrl.CharacterBasicInfoCtrl.InitAllChipSlot(m_chipConfInfoList, m_chipCanEquipedStateList, PlayerCtx.GetLBCharacter().GetLevel(), m_dynamicResCacheDict, true, true);

                if (onEndAction != null)
                {
                    onEndAction();
                }
            }
        }

        /// <summary>
        /// Filled by InitFunctionOpenStateDisplayInfos; m_currMode picks which list the unlock
        /// effect and the in-view update use.
        /// </summary>
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfosInSelfMode = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfosInOtherMode = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();

        #endregion

        #region 邀请函相关
        /// <summary>
        /// True while a non-forced guide quest from the intent is in progress; m_userGuideQuestInfo
        /// holds that quest.
        /// </summary>
        private bool m_isDuringNotForceUserGuide = false;
        private LBProcessingQuestBase m_userGuideQuestInfo = null;
        /// <summary>
        /// Lock layer and lock names used by the mail and team lock calls.
        /// </summary>
        private const string LockLayerName = "CharacterInfo_Other";
        private const string LockMailName = "Mail";
        private const string LockTeamName = "Team";
        /// <summary>
        /// Intent key for the quest passed by StartSelfCharInfoUITaskForNotForceGuide.
        /// </summary>
        private const string ParamStrinKey_UserGuideQuestInfo = "UserGuideQuestInfo";

        /// <summary>
        /// Starts the self view with a guide quest in the intent; closing it returns to
        /// returnToIntent.
        /// </summary>
        public static CharacterInfoUITask StartSelfCharInfoUITaskForNotForceGuide(
            UIIntent returnToIntent, LBProcessingQuestBase questInfo)
        {
            var intent = new UIIntentReturnable(returnToIntent, CharacterInfoUITask.TaskName, CharacterUITaskMode_Self);
            intent.SetParam(ParamStrinKey_UserGuideQuestInfo, questInfo);
            return UIManager.Instance.StartUITask(intent, true) as CharacterInfoUITask;
        }

        /// <summary>
        /// On the first pipeline or a resume, takes the guide quest from the intent and sets that
        /// parameter to null, so a later resume with the same intent finds no quest and leaves
        /// guide mode.
        /// </summary>
        private void UpdateDataCache_NotForceUserGuide()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                this.m_userGuideQuestInfo = null;
                var intentCustom = this.m_currIntent as UIIntentCustom;
                if(intentCustom != null)
                {
                    object paramObj;
                    if(intentCustom.TryGetParam(ParamStrinKey_UserGuideQuestInfo, out paramObj))
                    {
                        this.m_userGuideQuestInfo = paramObj as LBProcessingQuestBase;
                        intentCustom.SetParam(ParamStrinKey_UserGuideQuestInfo, null);
                    }

                    if(this.m_userGuideQuestInfo != null)
                    {
                        this.m_isDuringNotForceUserGuide = true;
                    }
                    else
                    {
                        this.m_isDuringNotForceUserGuide = false;
                    }
                }
            }
        }

        /// <summary>
        /// Points a repeatable guide at the button that matches the quest's first completion
        /// condition. A running forced guide cancels this one, and condition types with no target
        /// end guide mode.
        /// </summary>
        private void ShowNotForceUserGuide()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                this.m_isDuringNotForceUserGuide = false;
                this.m_userGuideQuestInfo = null;
                return;
            }

            // Only the first completion condition of the quest is used to choose the target.
            var questGetRewardCondInfo = this.m_userGuideQuestInfo.GetCompleteCondList()[0];
            switch(questGetRewardCondInfo.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_SkillLearn:
                    {
                        var skillButtonTrans = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_characterSkillButton.transform as RectTransform;
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, skillButtonTrans, OnClickReturn4NotForceUserGuide, true);
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_DrivingLicenseUpgrade:
                    {
                        var drivingButtonTrans = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_drivingLicenseButton.transform as RectTransform;
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, drivingButtonTrans, OnClickReturn4NotForceUserGuide, true);
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAdd:
                case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAddCount:
                    {
                        var propertyPointButtonTrans = this.m_mainCtrl.CharacterOverviewInfoCtrl.m_addPropertyPointButton.transform as RectTransform;
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, propertyPointButtonTrans, OnClickReturn4NotForceUserGuide, true);
                    }
                    break;

                // Prefers the first empty slot that can be equipped and ends guide mode there;
                // when there is none, it points at the first slot holding a chip. Example: slots
                // chip, empty not equipable, empty equipable record slot 0, then guide slot 2 and
                // reset the index so the fallback does not run; chip, empty not equipable guides
                // slot 0.
                case QuestCompleteCondType.QuestCompleteCondType_ChipSet:
                    {
                        var chipList = PlayerCtx.GetLBCharacterChip().GetSlotList();
                        int firstSetedSlotIndex = -1;
                        for (int i = 0; i < chipList.Count; ++i)
                        {
                            if(chipList[i].GetChip() == null)
                            {
                                if (m_chipCanEquipedStateList[i])
                                {
                                    var firstEuipableSlotTrans = m_mainCtrl.CharacterBasicInfoCtrl.GetChipSlotTrans(i);
                                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, firstEuipableSlotTrans, OnClickReturn4NotForceUserGuide, true);
                                    m_userGuideQuestInfo = null;
                                    m_isDuringNotForceUserGuide = false;
                                    firstSetedSlotIndex = -1;
                                    break;
                                }
                            }
                            else if(firstSetedSlotIndex < 0)
                            {
                                firstSetedSlotIndex = i;
                            }
                        }

                        if(firstSetedSlotIndex >= 0)
                        {
                            var firstSetedSlotTrans = m_mainCtrl.CharacterBasicInfoCtrl.GetChipSlotTrans(firstSetedSlotIndex);
                            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, firstSetedSlotTrans, OnClickReturn4NotForceUserGuide, true);
                        }
                    }
                    break;

                default:
                    this.m_isDuringNotForceUserGuide = false;
                    this.m_userGuideQuestInfo = null;
                    break;
            }
        }

        /// <summary>
        /// A false result ends guide mode and drops the quest.
        /// </summary>
        private void OnClickReturn4NotForceUserGuide(bool result)
        {
            if(!result)
            {
                this.m_isDuringNotForceUserGuide = false;
                this.m_userGuideQuestInfo = null;
            }
        }

        /// <summary>
        /// Second step of a chip set guide: once a chip detail panel has opened, points at its
        /// change button.
        /// </summary>
        private void StartChipSetStep2()
        {
            if (m_userGuideQuestInfo != null
                && m_userGuideQuestInfo.GetCompleteCondList()[0].CondType == QuestCompleteCondType.QuestCompleteCondType_ChipSet)
            {
                var changeButtonTrans = m_chipSlotItemInfoCtrl.m_chipChangeButton.transform as RectTransform;
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, changeButtonTrans, OnClickReturn4NotForceUserGuide, true);
            }
        }

        /// <summary>
        /// True when any cached slot can be equipped.
        /// </summary>
        public bool IsExistCanEuipedSlot()
        {
            foreach(var state in this.m_chipCanEquipedStateList)
            {
                if (state)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Transform of the first slot that can be equipped, or null when there is none.
        /// </summary>
        public RectTransform GetFristCanEuipedSlotRecttransform()
        {
            for (int i = 0; i < this.m_chipCanEquipedStateList.Count; ++i)
            {
                if (this.m_chipCanEquipedStateList[i])
                {
                    return this.m_mainCtrl.CharacterBasicInfoCtrl.GetChipSlotTrans(i);
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the first equipable slot through OnChipSlotItemClickImp, so the chip function-open
        /// check in OnChipSlotItemClick is skipped; with no such slot, onEnd gets false.
        /// </summary>
        public void ClickFristCanEuipedSlot(Action<bool> onEnd)
        {
            for (int i = 0; i < this.m_chipCanEquipedStateList.Count; ++i)
            {
                if (this.m_chipCanEquipedStateList[i])
                {
                    this.OnChipSlotItemClickImp(i, onEnd);
                    return;
                }
            }

            if(onEnd != null)
            {
                onEnd(false);
            }
        }

        /// <summary>
        /// Camera of the main layer, the same one the guide calls above use.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }
        #endregion
    }
}
