/*
 * Drives the pop-up menu shown for one solar system node on a star map. SetSolarSystemInfo stores
 * the system id and looks up its owner starfield, and SetUIInfoByBrushType later reads both to
 * fill a starfield info panel for the active brush. SetJumpTarget keeps a growing pool of
 * jump-target entries cloned from a template and marks one entry as selected. The selected tunnel
 * id decides which label the jump button shows. CreatePopupWndWindowProcess builds the show or
 * close transition for the whole menu.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ToolUtil;
using static EllaLio.ToolUtil.Utility;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SSNodePopMenuUIController : UIControllerBase
    {
        /// <summary>
        /// Written only by SelectTunnel. Zero stands for the random-jump entry, which SetJumpTarget
        /// selects with id 0, and it is also the value before any selection is made.
        /// </summary>
        public ulong m_selectedTunnelId;

        /// <summary>
        /// Set together with m_currStarfieldId in SetSolarSystemInfo, so SetUIInfoByBrushType shows
        /// stale data if SetSolarSystemInfo was not called first.
        /// </summary>
        private int m_currSolarSystemId;
        /// <summary>
        /// The owner starfield of m_currSolarSystemId, used as the first key for the wormhole and
        /// infection lookups.
        /// </summary>
        private int m_currStarfieldId;
        /// <summary>
        /// Fetched from m_mineralTypeRootTrans in OnBindFiledsCompleted and used only by the
        /// mineral distribution brush.
        /// </summary>
        private SSNodePopMenuMineralTypeInfoUIController m_mineralTypeUICtrl;
        /// <summary>
        /// Pool of jump-target entries. Index 0 is always the template m_jumpItem itself.
        /// SetJumpTarget adds clones but never removes them, and it deactivates entries beyond the
        /// current target count.
        /// </summary>
        private readonly List<StarMapJumpTargetUIController> m_jumpTargetList = new List<StarMapJumpTargetUIController>();

        /// <summary>
        /// Root state controller, switched to "Show" or "Close" by CreatePopupWndWindowProcess.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/SolarSystemDetailInfoButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Button m_detailInfoButton;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/JumpToSolarSystemButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Button m_jumpButton;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/BaseRedeployButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Button m_baseRedeployButton;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/JumpToSolarSystemButton/Image", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarJumpDisObj;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/JumpToSolarSystemButton/Image/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_SolarJumpDisText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./PopMenuButtons/EnterStarMapForSolarSystemButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Button m_enterStarMapForSSButton;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_brushTypeUIStateCtrl;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/AllowIn", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_allowShipTypeRoot;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/SovereignInfo", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sovereignInfoRoot;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/AllowIn/LevelRoot/Level", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_holeRecommandLevel;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/ExplodedShipCountInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_explodedShipCountInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/MiningVitalityInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_miningVitalityInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/PiratesVitalityInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_piratesVitalityInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/CommercialVitalityInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_commercialVitalityInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/SovereignInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_sovereignInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/StargroupInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_stargroupInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/StarfieldInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_starfieldInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/InfectiosityInfo", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_infectStateCtrl;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/InfectiosityInfo/DetailText/InfectPercentText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectPercentText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/InfectiosityInfo/DetailText/ProgressBG/ProgressBar", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Image m_infectProgressBar;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/SecurityLevelInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_securityLevelText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/MineralTypesRoot", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_mineralTypeRootTrans;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/SignalLevelInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalLevelText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/WormHoleTypeInfo", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_wormholeTypeInfoObj;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/WormHoleTypeInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_wormholeNameText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/QuestPoolCountInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questPoolCountInfoText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./StarfieldInfoPanel/FightStargroupInfo/DetailText/Text", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemGuildBattleStatusText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_jumpPanel;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup/ContentGroup/Scroll View", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ScrollViewEventHandler m_ScrollViewHandler;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup/ContentGroup/Scroll View/Viewport/Content/JumpItemGruop", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public StarMapJumpTargetUIController m_jumpItem;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup/JumpButton", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_btnTunnelJump;
        /// <summary>
        /// Shown only while the selected tunnel id is zero, and never at the same time as
        /// m_jumpButtonTextNormal.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup/JumpButton/TextRandJump", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_jumpButtonTextRandom;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./JumpUIGroup/JumpButton/TextJump", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_jumpButtonTextNormal;

        /// <summary>
        /// Runs once the auto-bound fields are filled, so the mineral controller lookup and the
        /// template subscription can rely on them. AutoInitLocalizedString is set before the base
        /// call, so the base implementation already sees it enabled.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.m_mineralTypeUICtrl = this.m_mineralTypeRootTrans.GetComponent<SSNodePopMenuMineralTypeInfoUIController>();
            // Resets the pool to hold only the template, so that SetJumpTarget's index 0 always
            // refers to m_jumpItem.
            this.m_jumpTargetList.Clear();
            this.m_jumpTargetList.Add(this.m_jumpItem);
            this.m_jumpItem.EventOnSelected += new System.Action<ulong>(this.SelectTunnel);
        }

        public void SetSolarSystemInfo(int solarSystemId)
        {
            this.m_currSolarSystemId = solarSystemId;
            // Caches the owner starfield here, so the brush lookups do not need to query the solar
            // system info again.
            this.m_currStarfieldId = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(this.m_currSolarSystemId).OwnerStarfieldId;
            using (List<StarMapJumpTargetUIController>.Enumerator enumerator = this.m_jumpTargetList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    StarMapJumpTargetUIController current = enumerator.Current;
                    // Inactive entries are skipped. These are the ones SetJumpTarget hid because
                    // they were beyond the current target count, so only visible targets receive
                    // the new system id.
                    if (current.gameObject.activeSelf)
                    {
                        current.SetSolarSystemId(solarSystemId);
                    }
                }
            }
        }

        public int GetSolarSystemId()
        {
            return this.m_currSolarSystemId;
        }

        /// <summary>
        /// Reads m_currSolarSystemId, so SetSolarSystemInfo must come first. The switch fills only
        /// the rows for the given brush, and a brush type with no case leaves the panel state as it
        /// was. The sovereignty row and the signal level are then refreshed for every brush.
        /// </summary>
        public void SetUIInfoByBrushType(GEBrushType brushType, Dictionary<string, Object> resDict)
        {
            GDBSolarSystemSimpleInfo simpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(this.m_currSolarSystemId);
            switch (brushType)
            {
                case GEBrushType.GEBrushType_None:
                    // The None brush shows only the stargroup and starfield names. It does not
                    // touch the exploded-ship text.
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_None", false, false, null);
                    GDBStargroupInfo gdbStargroupInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStargroupBySolarSystemId(this.m_currSolarSystemId);
                    GDBStarfieldsInfo gdbStarfieldsInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(this.m_currSolarSystemId);
                    this.m_stargroupInfoText.text = StarMapUIHelper.GetStargroupName(gdbStargroupInfo);
                    this.m_starfieldInfoText.text = StarMapUIHelper.GetStarfieldName(gdbStarfieldsInfo);
                    break;
                case GEBrushType.GEBrushType_SecurityLevel:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_SecurityLevel", false, false, null);
                    // Every brush case except None and GuildBattleState writes a fixed "0" to the
                    // exploded-ship count text.
                    this.m_explodedShipCountInfoText.text = "0";
                    // The security level is truncated to an int and used as the config key. The
                    // text colour comes from the same brush colour helper the map uses.
                    int securityLevel = (int) simpleInfo.EditorChannelInfo.SecurityLevel;
                    ConfigDataSecurityLevelInfo dataSecurityLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSecurityLevelInfo(securityLevel);
                    this.m_securityLevelText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(dataSecurityLevelInfo.NameStrKey);
                    this.m_securityLevelText.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(brushType, simpleInfo);
                    break;
                case GEBrushType.GEBrushType_PlayerSovereign:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_PlayerSovereign", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    break;
                case GEBrushType.GEBrushType_Sovereign:
                // Sovereign and AllianceSovereign fall through to one shared panel state.
                case GEBrushType.GEBrushType_AllianceSovereign:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_Sovereign", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    break;
                case GEBrushType.GEBrushType_ExplodedShipCount:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_ExplodedShipCount", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    break;
                case GEBrushType.GEBrushType_WormHoleDistribution:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_WormHoleDistribution", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    ConfigDataWormholeStarGroupInfo wormholeStargroupInfo;
                    // If the lookup finds a stargroup, the allowed-ship row is shown with its
                    // recommended level. If not, that row is hidden and a not-exist string
                    // replaces the name. Either branch ends the case with its own break.
                    if (this.PlayerCtx.GetLBWormhole().TryGetWormholeStargroupInfo(this.m_currStarfieldId, this.m_currSolarSystemId, out wormholeStargroupInfo))
                    {
                        this.m_allowShipTypeRoot.SetActive(true);
                        this.m_wormholeNameText.text = SolarSystemUIHelper.GetWormholeStargroupName(wormholeStargroupInfo);
                        this.m_holeRecommandLevel.text = wormholeStargroupInfo.RecommendLevel.ToString();
                        break;
                    }
                    else
                    {
                        this.m_allowShipTypeRoot.SetActive(false);
                        this.m_wormholeNameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotExistWormhole, new object[0]);
                        break;
                    }
                case GEBrushType.GEBrushType_RareWormHoleDistribution:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_RareWormHoleDistribution", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    ConfigDataWormholeStarGroupInfo wormhole2StargroupInfo;
                    // Same pattern as the wormhole brush, but it uses the rare-wormhole lookup.
                    // The name and level fields are shared with that brush.
                    if (this.PlayerCtx.GetLBWormhole().TryGetRareWormholeStargroupInfo(this.m_currStarfieldId, this.m_currSolarSystemId, out wormhole2StargroupInfo))
                    {
                        this.m_allowShipTypeRoot.SetActive(true);
                        this.m_wormholeNameText.text = SolarSystemUIHelper.GetWormholeStargroupName(wormhole2StargroupInfo);
                        this.m_holeRecommandLevel.text = wormhole2StargroupInfo.RecommendLevel.ToString();
                        break;
                    }
                    else
                    {
                        this.m_allowShipTypeRoot.SetActive(false);
                        this.m_wormholeNameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotExistWormhole, new object[0]);
                        break;
                    }
                case GEBrushType.GEBrushType_InfectProgress:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_InfectProgress", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    LogicBlockCompInfectClient.SolarSystemInfectInfo solarSystemInfectInfo;
                    // If no infection info is found, only the "NoInfect" state is set, and the
                    // percentage and bar keep their previous values.
                    if (!this.PlayerCtx.GetLBInfect().TryGetInfectInfo(this.m_currStarfieldId, this.m_currSolarSystemId, out solarSystemInfectInfo))
                    {
                        this.m_infectStateCtrl.SetToUIStateExtra("NoInfect", false, false, null);
                        break;
                    }
                    this.m_infectStateCtrl.SetToUIStateExtra("Infect", false, false, null);
                    int percentNum = 0;
                    // When the final battle is open, the text reads 0% while the bar still fills
                    // from the raw progress.
                    if (solarSystemInfectInfo.m_isFinalBattleOpen)
                    {
                        percentNum = 0;
                    }
                    else
                    {
                        // The value is truncated, with a floor of 1, so any infected system shows
                        // at least 1%. For example, progress 0.004 gives 0.4, which truncates to 0
                        // and is raised to 1, showing "1%". Progress 0.756 gives 75.6, which
                        // truncates to 75.
                        percentNum = Mathf.Max((int) (solarSystemInfectInfo.m_infectProgress * 100f), 1);
                    }
                    this.m_infectPercentText.text = string.Format("{0}%", percentNum.ToString());
                    this.m_infectProgressBar.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_InfectProgress, simpleInfo);
                    // fillAmount takes the raw 0–1 progress, not the adjusted percentage, so the
                    // bar and the text can differ for very small values.
                    this.m_infectProgressBar.fillAmount = solarSystemInfectInfo.m_infectProgress;
                    break;
                case GEBrushType.GEBrushType_QuestPoolCount:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_QuestPoolCount", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    // The quest-pool value is turned into a percentage string without the percent
                    // sign.
                    this.m_questPoolCountInfoText.text = StringFormatUtil.ConvertFloatToPercentageStringWithoutPrecent(StarMapUIHelper.GetSolarSystemQuestPoolInfoValue(simpleInfo));
                    break;
                case GEBrushType.GEBrushType_MineralTypeDistribution:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_MineralTypeDistribution", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    // Passes the system's mineral id list and the caller's resource dictionary
                    // through to the mineral sub-controller.
                    this.m_mineralTypeUICtrl.SetMineralTypeInfoToUI(simpleInfo.EditorChannelInfo.MineralIdList, resDict);
                    break;
                case GEBrushType.GEBrushType_SignalLevel:
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_SignalLevel", false, false, null);
                    this.m_explodedShipCountInfoText.text = "0";
                    break;
                case GEBrushType.GEBrushType_GuildBattleState:
                    // The state name here is "GEBrushType_FightStargroupInfo", not the enum name
                    // used by the other cases, and it matches the FightStargroupInfo row bound
                    // above.
                    this.m_brushTypeUIStateCtrl.SetToUIStateExtra("GEBrushType_FightStargroupInfo", false, false, null);
                    this.m_solarSystemGuildBattleStatusText.text = StarMapUIHelper.GetSolarSystemGuildBattleStatusName(this.PlayerCtx.GetLBGuild().GetSolarSystemGuildBattleStatus(simpleInfo.OwnerStarfieldId, simpleInfo.Id));
                    break;
            }
            // This check runs for every brush. The sovereign row appears only when the security
            // level is exactly zero and player sovereignty is enabled for the system. Any other
            // combination hides it.
            bool showSovereignty = simpleInfo.EditorChannelInfo.SecurityLevel == 0.0 && simpleInfo.EditorChannelInfo.EnablePlayerSovereignty;
            if (showSovereignty)
            {
                UnityUtil.SetGameObjectActive(this.m_sovereignInfoRoot, true);
                this.m_sovereignInfoText.text = StarMapUIHelper.GetSolarSystemOccupyOwnerName(this.m_currSolarSystemId);
            }
            else
            {
                UnityUtil.SetGameObjectActive(this.m_sovereignInfoRoot, false);
            }
            // SignalDifficult is mapped to an integer key, with 20 as the helper's second
            // argument. That key selects the quest level config whose Level is shown, whatever
            // brush is active.
            int key = Math.NormalizeFloat2IntSpace(simpleInfo.EditorChannelInfo.SignalDifficult, 20);
            ConfigDataQuestLevelInfo dataQuestLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestLevelInfo(key);
            this.m_signalLevelText.text = dataQuestLevelInfo.Level.ToString();
        }

        /// <summary>
        /// Measures the jump distance from the player's current solar system to targetSolarId. The
        /// badge is hidden for distances of zero or less, but its text is still updated.
        /// </summary>
        public void SetSolarSystemJumpDistanceText(int targetSolarId)
        {
            int distance = this.PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(this.PlayerCtx.GetLBCharacter().GetSolarSystemId(), targetSolarId);
            this.m_solarJumpDisObj.SetActive(distance > 0);
            this.m_SolarJumpDisText.text = distance.ToString("G");
        }

        /// <summary>
        /// Fills pool entries in order: one per tunnel, then one random-jump entry if requested.
        /// Only the entry at index 0 is flagged as first and selected. Entries past the last used
        /// index are deactivated. With no tunnels and no random jump, every entry is hidden and the
        /// selection is left unchanged.
        /// </summary>
        public void SetJumpTarget(List<GuildTeleportTunnelEffectInfoClient> tunnelList, bool includeRandomJump)
        {
            int targetIdx = 0;
            using (List<GuildTeleportTunnelEffectInfoClient>.Enumerator enumerator = tunnelList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildTeleportTunnelEffectInfoClient tunnel = enumerator.Current;
                    // Grows the pool until targetIdx is a valid index. For example, with 3
                    // tunnels, a random jump and a pool of 2, this adds clones at indices 2 and 3,
                    // the tunnels fill 0–2 and the random entry fills 3. A later call with 1
                    // tunnel and no random jump fills index 0 and hides 1–3.
                    while (this.m_jumpTargetList.Count <= targetIdx)
                    {
                        StarMapJumpTargetUIController item = UnityEngine.Object.Instantiate<StarMapJumpTargetUIController>(this.m_jumpItem);
                        // Passing false to SetParent keeps the clone's local layout values, so it
                        // matches the template under the same parent.
                        item.transform.SetParent(this.m_jumpItem.transform.parent, false);
                        item.name = this.m_jumpItem.name;
                        StarMapJumpTargetUIController jumpTargetCtrl = item.GetComponent<StarMapJumpTargetUIController>();
                        // Each clone subscribes once when created. Pooled entries are reused
                        // without subscribing again.
                        jumpTargetCtrl.EventOnSelected += new System.Action<ulong>(this.SelectTunnel);
                        this.m_jumpTargetList.Add(jumpTargetCtrl);
                    }
                    // Passing true only for index 0 marks the first entry as the initially chosen
                    // one.
                    this.m_jumpTargetList[targetIdx].SetInfo(tunnel, targetIdx == 0);
                    if (targetIdx == 0)
                    {
                        this.SelectTunnel(tunnel.m_instanceId);
                    }
                    targetIdx++;
                }
            }
            // The random-jump entry gets a null tunnel and the same pool-growth logic. If there
            // were no tunnels, it becomes index 0 and selects id 0.
            if (includeRandomJump)
            {
                while (this.m_jumpTargetList.Count <= targetIdx)
                {
                    StarMapJumpTargetUIController item = UnityEngine.Object.Instantiate<StarMapJumpTargetUIController>(this.m_jumpItem);
                    item.transform.SetParent(this.m_jumpItem.transform.parent, false);
                    item.name = this.m_jumpItem.name;
                    StarMapJumpTargetUIController jumpTargetCtrl = item.GetComponent<StarMapJumpTargetUIController>();
                    jumpTargetCtrl.EventOnSelected += new System.Action<ulong>(this.SelectTunnel);
                    this.m_jumpTargetList.Add(jumpTargetCtrl);
                }
                this.m_jumpTargetList[targetIdx].SetInfo(null, targetIdx == 0);
                if (targetIdx == 0)
                {
                    this.SelectTunnel(0UL);
                }
                targetIdx++;
            }
            // Hides the leftover entries from earlier, longer lists. Visible entries are not
            // re-activated here.
            for (int i = targetIdx; i < this.m_jumpTargetList.Count; i++)
            {
                this.m_jumpTargetList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called directly by SetJumpTarget and through each entry's EventOnSelected, so user
        /// clicks and initial selection share one path.
        /// </summary>
        private void SelectTunnel(ulong tunnelId)
        {
            this.m_selectedTunnelId = tunnelId;
            // The id is unsigned, so a positive id means any non-zero tunnel and shows the normal
            // label. Zero shows the random-jump label.
            this.m_jumpButtonTextNormal.SetActive(tunnelId > 0L);
            this.m_jumpButtonTextRandom.SetActive(tunnelId <= 0L);
        }

        /// <summary>
        /// Wraps one effect on the root state controller, playing "Show" or "Close". The caller
        /// chooses whether it completes immediately and whether replaying the current state is
        /// allowed.
        /// </summary>
        public UIProcess CreatePopupWndWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState) });
        }

        /// <summary>
        /// Uses an "as" cast, so it yields null when the game's player context is not a
        /// ProjectXPlayerContext. In that case every method that reads it would throw.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
