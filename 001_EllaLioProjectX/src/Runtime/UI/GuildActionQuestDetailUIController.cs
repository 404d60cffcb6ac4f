/*
 * Drives a guild action detail panel in two modes. UpdateView with a GuildActionInfo shows a
 * running action with a live countdown and strike and star-map buttons, while UpdateView with a
 * ConfigDataGuildActionInfo shows an action template that can be issued, with its
 * information-point cost and a permission state. Each overload records the active mode by setting
 * one of m_actionInfo or m_actionData and nulling the other, then both use UpdateViewCommon to
 * fill ship-type limits, art, texts and rewards from config data and the caller's preloaded
 * resource dictionary. OnBindFiledsCompleted must run first, since it builds the child controllers
 * and wires the buttons; Update then refreshes a running action's countdown at most twice a
 * second. Strike, star map, confirm, reward item and loss warning clicks are passed out as events
 * for the owner to handle, and each method other than the constructor first defers to its static
 * DelegateBridge when one is set.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using IL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// One instance serves both modes in turn, so every field that depends on the mode is rewritten
	/// by whichever UpdateView overload runs last; handlers read m_actionInfo or m_actionData
	/// without knowing which overload set them.
	/// </summary>
	public class GuildActionQuestDetailUIController : UIControllerBase
	{
		/// <summary>
		/// Backing fields for the public events declared at the end of the class. The add and
		/// remove accessors swap them atomically, and the click handlers read them and invoke them
		/// only when they are non-null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<int> m_eventOnConfirmIssueBtnClick;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<ulong> m_eventOnStrikeBtnClick;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<ulong> m_eventOnStarMapBtnClick;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<CommonItemIconUIController> m_eventOnRewardItemClick;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action m_eventOnLossWarningClick;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action m_eventShowIssueHintCtrlClick;

		/// <summary>
		/// Pool of reward item icons created on demand in UpdateViewCommon. It only grows; entries
		/// beyond the current reward count are deactivated rather than destroyed, so a later view
		/// with more items reuses them first.
		/// </summary>
		private List<CommonItemIconUIController> m_itemCtrls = new List<CommonItemIconUIController>();
		/// <summary>
		/// Maps each ship type to its badge state controller. It is filled once in
		/// OnBindFiledsCompleted with six entries, and UpdateViewCommon walks it to set each badge
		/// to Normal or Gray.
		/// </summary>
		private Dictionary<ShipType, CommonUIStateController> m_shipLimitStates = new Dictionary<ShipType, CommonUIStateController>();

		/// <summary>
		/// Set only in running-action mode and null in issue mode. Update and the strike and
		/// star-map handlers read it, and a null value makes Update skip its countdown work.
		/// </summary>
		private GuildActionInfo m_actionInfo;
		/// <summary>
		/// Set only in issue mode and null in running-action mode. OnConfirmIssueButtonClick raises
		/// its ID, and OnAllowInShipClick prefers it over m_actionInfo when both are checked.
		/// </summary>
		private ConfigDataGuildActionInfo m_actionData;
		private CommonRewardMoneyItemsUIController m_rewardMoneyCtrl;
		private AllowInShipGroupUIController m_allowInShipCtrl;
		/// <summary>
		/// Hidden template that each pooled reward icon is cloned from. It is created at 0.8 scale
		/// in OnBindFiledsCompleted, so every clone made from it starts at that scale as well.
		/// </summary>
		private UnityEngine.GameObject m_itemTemplateObj;
		/// <summary>
		/// Issue confirmation panel, created hidden in OnBindFiledsCompleted. UpdateView in issue
		/// mode gives it the template and price, and its confirm click is routed to
		/// OnConfirmIssueButtonClick.
		/// </summary>
		private GuidActionIssueHintUIController m_issueHintCtrl;

		/// <summary>
		/// Throttle for Update: m_nextUpdateTime starts at 0, so the first frame always runs the
		/// refresh, and each refresh then pushes the next one m_updateInterval seconds ahead on the
		/// real-time clock.
		/// </summary>
		private float m_nextUpdateTime;
		private float m_updateInterval = 0.5f;

		/// <summary>
		/// Root state controller toggled between its Show and Close states by Show.
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_state;

		[AutoBind("./TopImagePanel/ActionImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_solarSystemBkg;

		[AutoBind("./TopImagePanel/Description", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_description;

		[AutoBind("./TopImagePanel/TitleText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_actionNameText;

		/// <summary>
		/// Countdown or expiry text. Both UpdateView overloads and Update write it, and its colour
		/// is always set together with m_timeTitleText.
		/// </summary>
		[AutoBind("./Scroll View/Viewport/Content/DoubtlessRewardPanel/TitleImage/TimeBkg/LeftTimeText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_leftTime;

		[AutoBind("./Scroll View/Viewport/Content/DoubtlessRewardPanel/TitleImage/TimeBkg/TimeTitleText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_timeTitleText;

		// AllowInShip
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController BattleCruiserState;
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/Cruiser", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController CruiserState;
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/Destroyer", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController DestroyerState;
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/Frigate", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController FrigateState;
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/BattleShip", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController BattleShipState;
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType/IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController IndustryShipState;

		/// <summary>
		/// The whole ship-type badge row acts as one button, which opens the allowed-ship tip
		/// through OnAllowInShipClick.
		/// </summary>
		[AutoBind("./TopImagePanel/DescriptionTitleGroup/AllowInShipType", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx AllowInShipButton;
		[AutoBind("./AllowShipTipDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform AllowShipTipDummy;

		// LossWarning
		[AutoBind("./TopImagePanel/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController LossWarningState;
		/// <summary>
		/// Bound to the same object as LossWarningState: the state controller handles its look, and
		/// this Button takes the click that raises EventOnLossWarningClick.
		/// </summary>
		[AutoBind("./TopImagePanel/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
		public Button m_lossWarningButton;
		[AutoBind("./LossWarningDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_lossWarningDummy;

		[AutoBind("./Scroll View/Viewport/Content/DoubtlessRewardPanel/BGImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_rewardMoneyCtrlObj;

		/// <summary>
		/// Parent of the hidden item template. The visible reward icons are parented to
		/// m_rewardItemRoot instead.
		/// </summary>
		[AutoBind("./Scroll View/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemTemplateRoot;

		[AutoBind("./Scroll View/Viewport/Content/PossibleRewardPanel/BGImage/PossibleMoneyGroup/MoneyReward1/IconImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_currencyImage;
		[AutoBind("./Scroll View/Viewport/Content/PossibleRewardPanel/BGImage/PossibleMoneyGroup/MoneyReward1/ValueText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_currencyText;

		[AutoBind("./Scroll View/Viewport/Content/PossibleRewardPanel/BGImage/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_rewardItemRoot;

		[AutoBind("./IssueHintRoot", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_issueHintRoot;

		/// <summary>
		/// Switches the bottom buttons between the Strike state, used by running actions, and the
		/// Issue state, used by templates.
		/// </summary>
		[AutoBind("./ButtonStateGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_buttonGroupStates;
		[AutoBind("./ButtonStateGroup/StrikeButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_strikeButton;
		[AutoBind("./ButtonStateGroup/StrikeButton/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_strikeButtonText;
		/// <summary>
		/// m_issueButton, m_issueBtnState and m_confirmIssueButton are all bound to the same
		/// ConfirmButton object. Only m_issueButton gets a click listener, and m_issueBtnState
		/// shows Normal or Gray according to permission.
		/// </summary>
		[AutoBind("./ButtonStateGroup/IssueButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_issueButton;
		[AutoBind("./ButtonStateGroup/IssueButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_issueBtnState;
		/// <summary>
		/// Shown only when the jump multiplier computed in issue mode is above zero, next to the
		/// cost text.
		/// </summary>
		[AutoBind("./ButtonStateGroup/IssueButtonGroup/ConfirmButton/ConfirmText/Image", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_costIncreaseImage;
		[AutoBind("./ButtonStateGroup/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_detailButtonState;
		[AutoBind("./ButtonStateGroup/DetailButton/DealParticularsButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_detailButton;
		/// <summary>
		/// Popup whose state OnDetailButtonClick toggles between PanelOpen and PanelClose.
		/// </summary>
		[AutoBind("./ButtonStateGroup/DetailButton/DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_detailState;
		/// <summary>
		/// Wired to the same toggle handler as m_detailButton, so a click on this background flips
		/// the popup exactly as the detail button does.
		/// </summary>
		[AutoBind("./ButtonStateGroup/DetailButton/DetailInfoPanel/CloseFrameBkgBtn", AutoBindAttribute.InitState.NotInit, false)]
		public Button m_closeFrameBkgBtn;
		[AutoBind("./ButtonStateGroup/DetailButton/DetailInfoPanel/FrameImage/BGImage/DetailInfo/TitleGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_detailIconImage;
		[AutoBind("./ButtonStateGroup/DetailButton/DetailInfoPanel/FrameImage/BGImage/DetailInfo/TitleGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_detailNumerText;
		[AutoBind("./ButtonStateGroup/DetailButton/DetailInfoPanel/FrameImage/BGImage/DetailInfo/TitleGroup/DescText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_detailDesText;

		[AutoBind("./ButtonStateGroup/IssueButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_confirmIssueButton;
		[AutoBind("./ButtonStateGroup/IssueButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_confirmIssueButtonState;
		[AutoBind("./ButtonStateGroup/IssueButtonGroup/ConfirmButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_issueCostText;

		/// <summary>
		/// Distance row, filled only in running-action mode with the target system name and the
		/// jump distance from GetQuestDistance.
		/// </summary>
		[AutoBind("./DistanceGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_galaxyNameText;
		[AutoBind("./DistanceGroup/DistanceValueText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_distanceValueText;
		[AutoBind("./DistanceGroup/StarMapButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_starMapButton;

		/// <summary>
		/// One static bridge per method and per event accessor. While a bridge is null its member
		/// runs the body shown here; once it is set, that member passes its arguments to the bridge
		/// and returns without running the body.
		/// </summary>
		private static DelegateBridge __Hotfix_Show = null;
		private static DelegateBridge __Hotfix_ShowIssueHint = null;
		private static DelegateBridge __Hotfix_UpdateView_0 = null;
		private static DelegateBridge __Hotfix_UpdateView_1 = null;
		private static DelegateBridge __Hotfix_UpdateViewCommon = null;
		private static DelegateBridge __Hotfix_Update = null;
		private static DelegateBridge __Hotfix_GetQuestDistance = null;
		private static DelegateBridge __Hotfix_OnBindFiledsCompleted = null;
		private static DelegateBridge __Hotfix_OnDetailButtonClick = null;
		private static DelegateBridge __Hotfix_OnStrikeButtonClick = null;
		private static DelegateBridge __Hotfix_OnIssueButtonClick = null;
		private static DelegateBridge __Hotfix_OnStarMapButtonClick = null;
		private static DelegateBridge __Hotfix_OnConfirmIssueButtonClick = null;
		private static DelegateBridge __Hotfix_OnRewardItemClick = null;
		private static DelegateBridge __Hotfix_OnLossWarningClick = null;
		private static DelegateBridge __Hotfix_OnAllowInShipClick = null;
		private static DelegateBridge __Hotfix_OnAllowInShipTipBGClick = null;
		private static DelegateBridge __Hotfix_add_EventOnConfirmIssueBtnClick;
		private static DelegateBridge __Hotfix_remove_EventOnConfirmIssueBtnClick;
		private static DelegateBridge __Hotfix_add_EventOnStrikeBtnClick;
		private static DelegateBridge __Hotfix_remove_EventOnStrikeBtnClick;
		private static DelegateBridge __Hotfix_add_EventOnStarMapBtnClick;
		private static DelegateBridge __Hotfix_remove_EventOnStarMapBtnClick;
		private static DelegateBridge __Hotfix_add_EventOnRewardItemClick;
		private static DelegateBridge __Hotfix_remove_EventOnRewardItemClick;
		private static DelegateBridge __Hotfix_add_EventOnLossWarningClick;
		private static DelegateBridge __Hotfix_remove_EventOnLossWarningClick;
		private static DelegateBridge __Hotfix_add_EventShowIssueHintCtrlClick;
		private static DelegateBridge __Hotfix_remove_EventShowIssueHintCtrlClick;

		public GuildActionQuestDetailUIController()
		{
		}

		/// <summary>
		/// Plays the root Show or Close state. The immediate flag is passed straight through, and
		/// both UpdateView overloads pass true.
		/// </summary>
		public void Show(bool show, bool immediate)
		{
			DelegateBridge bridge = __Hotfix_Show;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp74(this, show, immediate);
			}
			else
			{
				string stateName;
				if (show)
				{
					stateName = "Show";
				}
				else
				{
					stateName = "Close";
				}
				this.m_state.SetToUIStateExtra(stateName, immediate, true, null);
			}
		}

		/// <summary>
		/// Only makes the issue hint panel visible; its contents come from the last issue-mode
		/// UpdateView call.
		/// </summary>
		public void ShowIssueHint()
		{
			DelegateBridge bridge = __Hotfix_ShowIssueHint;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp1(this);
			}
			else
			{
				this.m_issueHintCtrl.Show(true);
			}
		}

		/// <summary>
		/// Running-action mode. A null info hides the panel and leaves all previous fields
		/// untouched; otherwise the panel is shown, the mode fields are switched, and the
		/// countdown, strike label, shared content and distance row are filled.
		/// </summary>
		public void UpdateView(GuildActionInfo info, Dictionary<string, UObject> resDict)
		{
            DelegateBridge bridge = __Hotfix_UpdateView_0;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp26(this, info, resDict);
            }
            else if (info == null)
            {
                this.Show(false, true);
            }
            else
            {
                this.Show(true, true);
                // Clearing m_actionData here keeps OnAllowInShipClick and the confirm handler from
                // reading a template left over from an earlier issue-mode view.
                this.m_actionInfo = info;
                this.m_actionData = null;
                ConfigDataGuildActionInfo guildActionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(info.m_configId);
                ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
                Color color = Color.white;
                // Compared against server time rather than local time, so the expiry check matches
                // the clock that m_expiryTime is expressed in.
                bool isExpired = this.m_actionInfo.m_expiryTime < playerContext.GetCurrServerTime();
                if (isExpired)
                {
                    this.m_leftTime.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OutOfDate, new object[0]);
                    color = Color.red;
                }
                else if (info.m_isFail || (this.m_actionInfo.m_process < 99.99))
                {
                    // Reached when the action is not expired and is either failed or below 99.99
                    // progress. Failed actions show their remaining time in red. An action at
                    // 99.99 or above falls through this branch, keeps its previous m_leftTime
                    // text, and Update replaces it with the closing countdown on its next tick.
                    TimeSpan span = this.m_actionInfo.m_expiryTime - playerContext.GetCurrServerTime();
                    if (this.m_actionInfo.m_isFail)
                    {
                        color = Color.red;
                    }
                    this.m_leftTime.text = StringFormatUtil.ConvertTimeWithUnitToString(span, false, true, true, true);
                }
                // The title is always the left-time string here, even when m_leftTime holds the
                // out-of-date text; Update later switches the title for completed actions.
                this.m_timeTitleText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LeftTime, new object[0]);
                this.m_timeTitleText.color = color;
                this.m_leftTime.color = color;
                string forgetText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ForgetAction, new object[0]);
                string goNowText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GoNow, new object[0]);
                // Expired and failed actions both get the forget label on the same strike button,
                // and everything else gets the go-now label. The click event is the same in both
                // cases, so the owner must tell the cases apart.
                string strikeText = (isExpired || info.m_isFail) ? forgetText : goNowText;
                this.m_strikeButtonText.text = strikeText;
                // Switches the bottom buttons to Strike.
                this.m_buttonGroupStates.SetToUIStateExtra("Strike", false, true, null);
                // The difficulty level and mineral list come from the action's own solar system,
                // so the reward tier shown matches where the action takes place.
                int solarSystemDifficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(info.m_solarSystemId, null);
                GDBSolarSystemSimpleInfo gDBSolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(info.m_solarSystemId);
                this.UpdateViewCommon(guildActionInfo, solarSystemDifficultLevel, gDBSolarSystemSimpleInfo.SpecialMineralList, resDict);
                this.m_galaxyNameText.text = CommonLogicUtil.GetSolarSystemName(info.m_solarSystemId);
                // Distance is measured from the character's current solar system at the time of
                // this call and is not refreshed by Update.
                this.m_distanceValueText.text = this.GetQuestDistance(info.m_solarSystemId);
            }
        }

		/// <summary>
		/// Issue mode for a template about to be issued in curEnterSolarSysId. A null data hides
		/// the panel; otherwise the time limit, cost, jump multiplier and permission state are
		/// derived from the player's own guild.
		/// </summary>
		public void UpdateView(ConfigDataGuildActionInfo data, int curEnterSolarSysId, Dictionary<string, UObject> resDict)
		{
            DelegateBridge bridge = __Hotfix_UpdateView_1;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp304(this, data, curEnterSolarSysId, resDict);
            }
            else if (data == null)
            {
                this.Show(false, true);
            }
            else
            {
                this.Show(true, true);
                // Nulling m_actionInfo stops Update's countdown and marks the panel as a template
                // view for OnAllowInShipClick.
                this.m_actionInfo = null;
                this.m_actionData = data;
                // Switches the bottom buttons to Issue.
                this.m_buttonGroupStates.SetToUIStateExtra("Issue", false, true, null);
                this.m_timeTitleText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TimeLimit, new object[0]);
                this.m_timeTitleText.color = Color.red;
                this.m_leftTime.color = Color.red;
                // ExpiryTime is read as a duration in seconds rather than a date, so this is a
                // fixed time limit and is shown in red without any ticking; for example 7200
                // becomes a two-hour span.
                TimeSpan time = TimeSpan.FromSeconds((double) data.ExpiryTime);
                this.m_leftTime.text = StringFormatUtil.ConvertTimeWithUnitToString(time, false, true, true, true);
                ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
                LogicBlockGuildClient lBGuild = playerContext.GetLBGuild();
                GuildClient selfGuild = lBGuild.GetSelfGuild();
                // The guild's minimum jump distance to the target system feeds both the cost and
                // the multiplier below, so it is computed once and reused.
                int distance = selfGuild.CalcGuildMinJumpDistance2TargetSolarSystem(playerContext.GDBHelper, curEnterSolarSysId);
                // The cost depends on the template, the target system and the distance together,
                // and the same price is handed to the issue hint panel so both show one value.
                ulong price = selfGuild.CalcGuildActionInfomationPointCost(data, curEnterSolarSysId, distance);
                this.m_issueCostText.text = price.ToString();
                this.m_issueHintCtrl.UpdateView(data, price);
                int difficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(curEnterSolarSysId, null);
                GDBSolarSystemSimpleInfo gDBSolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(curEnterSolarSysId);
                this.UpdateViewCommon(data, difficultLevel, gDBSolarSystemSimpleInfo.SpecialMineralList, resDict);
                // A multiplier above zero is shown as a percentage: 0.25 gives 0.25 * 100 = 25 and
                // the text "+25%". At zero or below the text is empty, the cost-increase image is
                // hidden and the detail button goes to its Empty state.
                float dropInfoPointJumpMulti = selfGuild.CalcInfoPointJumpMulti(data, distance);
                string costIncreaseText = (dropInfoPointJumpMulti > 0f) ? $"+{dropInfoPointJumpMulti * 100f}%" : string.Empty;
                this.m_detailNumerText.text = costIncreaseText;
                UnityUtil.SetGameObjectActive(this.m_costIncreaseImage.gameObject, dropInfoPointJumpMulti > 0f);
                string detailStateName = (dropInfoPointJumpMulti > 0f) ? "Normal" : "Empty";
                this.m_detailButtonState.SetToUIStateExtra(detailStateName, false, true, null);
                // Permission is only reflected visually here. OnIssueButtonClick checks it again
                // at click time, so a gray button still shows a tip when pressed.
                bool hasPermission = lBGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildActionAdmin);
                this.m_issueBtnState.SetToUIStateExtra(hasPermission ? "Normal" : "Gray", false, true, null);
            }
        }

		/// <summary>
		/// Shared filling for both modes: ship-limit badges, art, name and description, the
		/// guaranteed reward tier chosen by systemDifficultLevel, the player's currency reward, and
		/// the pooled item icons for the drop list. Every sprite is taken from resDict, so the
		/// caller must have loaded those resources beforehand.
		/// </summary>
		private void UpdateViewCommon(ConfigDataGuildActionInfo actionInfo, int systemDifficultLevel, List<IdWeightInfo> mineralIds, Dictionary<string, UObject> resDict)
		{
            DelegateBridge bridge = __Hotfix_UpdateViewCommon;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp4204(this, actionInfo, systemDifficultLevel, mineralIds, resDict);
            }
            else
            {
                foreach (KeyValuePair<ShipType, CommonUIStateController> pair in this.m_shipLimitStates)
                {
                    // An empty ShipTypeLimit means no restriction and lights every badge. For
                    // example, a limit of Frigate and Cruiser leaves those two badges Normal and
                    // the other four Gray.
                    string stateName = ((actionInfo.ShipTypeLimit.Count == 0) || actionInfo.ShipTypeLimit.Contains(pair.Key)) ? "Normal" : "Gray";
                    this.m_shipLimitStates[pair.Key].SetToUIStateExtra(stateName, false, true, null);
                }
                // The picture name from config is joined to the activity image folder, and the
                // sprite is looked up in resDict under that full path.
                string iconSpriteResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", actionInfo.PicResString);
                this.m_solarSystemBkg.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteResFullPath, true);
                this.m_description.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(actionInfo.DescStrKey);
                this.m_actionNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(actionInfo.NameStrKey);
                ConfigDataGuildActionAdditionRewardListInfo listInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionAdditionRewardListInfo(actionInfo.RewardListId);
                // The difficulty level is used directly as an index into the addition reward list,
                // so the list needs an entry for every level a solar system can report; an
                // out-of-range level throws here.
                int rewardId = listInfo.AdditionRewardList[systemDifficultLevel];
                ConfigDataGuildActionAdditionRewardInfo configDataGuildActionAdditionRewardInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionAdditionRewardInfo(rewardId);
                this.m_rewardMoneyCtrl.SetQuestRewardInfo(configDataGuildActionAdditionRewardInfo.RewardList, resDict, null, mineralIds);
                string key = null;
                int value = 0;
                // Key and value come back through out parameters. An empty key leaves the previous
                // currency sprite in place while the value text is still updated.
                GuildActionUITask.GetGuildActionSelfCurrencyReward(actionInfo, systemDifficultLevel, out key, out value);
                // The cast yields null when the resource is not a Sprite, which leaves the image
                // without a sprite.
                if (!string.IsNullOrEmpty(key) && resDict.TryGetValue(key, out UObject currencyIcon))
                {
                    this.m_currencyImage.sprite = currencyIcon as UnityEngine.Sprite;
                }
                this.m_currencyText.text = value.ToString();
                ConfigDataItemDropInfo configDataItemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(actionInfo.DropReward);
                // Only the shortfall is created. With 5 reward items and 3 pooled icons, 2 new
                // icons are added; with 2 items the count is negative, the loop does not run and
                // the existing pool is reused.
                int newItemCount = configDataItemDropInfo.UIShowItemList.Count - this.m_itemCtrls.Count;
                for (int i = 0; i < newItemCount; i++)
                {
                    // Each clone is parented without keeping world position, initialised, and
                    // given the item click handler once at creation. Reused icons therefore never
                    // register the handler a second time.
                    GameObject itemObj = UObject.Instantiate<GameObject>(this.m_itemTemplateObj);
                    itemObj.transform.SetParent(this.m_rewardItemRoot.transform, false);
                    CommonItemIconUIController itemIconCtrl = itemObj.GetComponent<CommonItemIconUIController>();
                    this.m_itemCtrls.Add(itemIconCtrl);
                    itemIconCtrl.Init(true);
                    itemIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnRewardItemClick));
                }
                // The first N pooled icons are shown and the rest hidden, so the pool always has
                // exactly as many visible icons as the drop list has entries.
                for (int j = 0; j < configDataItemDropInfo.UIShowItemList.Count; j++)
                {
                    this.m_itemCtrls[j].gameObject.SetActive(true);
                }
                for (int k = configDataItemDropInfo.UIShowItemList.Count; k < this.m_itemCtrls.Count; k++)
                {
                    this.m_itemCtrls[k].gameObject.SetActive(false);
                }
                // Icons are fed by index from UIShowItemList, and each one gets an ItemInfo with
                // count 0 built from the entry's config id, type and bind flag.
                for (int m = 0; m < configDataItemDropInfo.UIShowItemList.Count; m++)
                {
                    CommonItemIconUIController controller = this.m_itemCtrls[m];
                    string itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(configDataItemDropInfo.UIShowItemList[m].type, configDataItemDropInfo.UIShowItemList[m].configId);
                    // The icon path is derived from the item type and config id, and must already
                    // be present in resDict. When it is missing, this icon keeps whatever data it
                    // showed before while staying active, and a warning is logged.
                    if (!string.IsNullOrEmpty(itemIconResFullPath) && resDict.TryGetValue(itemIconResFullPath, out UObject itemIcon))
                    {
                        ItemInfo itemInfo = new ItemInfo {
                            m_configId = configDataItemDropInfo.UIShowItemList[m].configId
                        };
                        itemInfo.m_type = configDataItemDropInfo.UIShowItemList[m].type;
                        itemInfo.m_isBind = configDataItemDropInfo.UIShowItemList[m].itemIsBind != 0;
                        itemInfo.m_count = 0;
                        controller.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                        // FakeLBStoreItem wraps the ItemInfo so the shared icon helper can draw
                        // it; the last argument is true only when the entry's isBigPR is 0.
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo), controller, resDict, false, configDataItemDropInfo.UIShowItemList[m].isBigPR == 0);
                    }
                    else
                    {
                        // Logged once per missing icon, with no item identifier in the message.
                        Debug.LogWarning("Quest reward item icon resource not loaded!");
                    }
                }
            }
        }

		/// <summary>
		/// Runs only for running actions and at most once per m_updateInterval. A completed action
		/// shows a will-close countdown in red; an active action gets its left time refreshed in
		/// white. An expired action is left with the text and colour UpdateView set.
		/// </summary>
		private void Update()
		{
            DelegateBridge bridge = __Hotfix_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else if (this.m_nextUpdateTime <= Time.realtimeSinceStartup)
            {
                // The next time is measured from now rather than from the previous deadline, so a
                // long frame delays later refreshes instead of causing a burst of catch-up
                // updates.
                this.m_nextUpdateTime = Time.realtimeSinceStartup + this.m_updateInterval;
                // In issue mode m_actionInfo is null, so the static time limit set by UpdateView
                // is never overwritten here.
                if (this.m_actionInfo != null)
                {
                    ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
                    Color color = Color.white;
                    DateTime currServerTime = playerContext.GetCurrServerTime();
                    bool isExpired = this.m_actionInfo.m_expiryTime < currServerTime;
                    // Completed branch: not expired, not failed and progress at or above 99.99,
                    // which is the exact complement of the condition UpdateView uses for its
                    // countdown.
                    if (!isExpired && (!this.m_actionInfo.m_isFail && (this.m_actionInfo.m_process >= 99.99)))
                    {
                        color = Color.red;
                        // The close time is the completion time plus a configured delay in
                        // seconds. For example, with a delay of 300 and completion at 12:00:00
                        // server time, the panel shows 300 seconds left at 12:00:00 and 60 at
                        // 12:04:00.
                        int closeDelaySeconds = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildActionCompletedCloseTime).Value;
                        DateTime closeTime = this.m_actionInfo.m_completedTime.AddSeconds(closeDelaySeconds);
                        string willCloseText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WillClose, new object[0]);
                        this.m_timeTitleText.text = willCloseText;
                        // Casting TotalSeconds to int drops the fraction, so 59.8 seconds left is
                        // shown as 59.
                        if (closeTime >= currServerTime)
                        {
                            TimeSpan span = closeTime - currServerTime;
                            Text leftTimeText = this.m_leftTime;
                            int totalSeconds = (int) span.TotalSeconds;
                            leftTimeText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(totalSeconds.ToString(), StringFormatUtil.GetUnitSecondString());
                        }
                        else
                        {
                            // Once the close time has passed, the text is held at 0 seconds rather
                            // than going negative.
                            this.m_leftTime.text = StringFormatUtil.GetStringByTwoNounsConcatenation("0", StringFormatUtil.GetUnitSecondString());
                        }
                        this.m_timeTitleText.color = color;
                        this.m_leftTime.color = color;
                    }
                    else if (!isExpired)
                    {
                        // Always true when this branch is reached, because the completed case was
                        // handled above, so the left time is recomputed on every tick. This branch
                        // always writes white, replacing the red UpdateView gives a failed action.
                        if (this.m_actionInfo.m_isFail || (this.m_actionInfo.m_process < 99.99))
                        {
                            TimeSpan leftSpan = this.m_actionInfo.m_expiryTime - playerContext.GetCurrServerTime();
                            this.m_leftTime.text = StringFormatUtil.ConvertTimeWithUnitToString(leftSpan, false, true, true, true);
                        }
                        // Restores the left-time title in case an earlier tick wrote the
                        // will-close title.
                        this.m_timeTitleText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LeftTime, new object[0]);
                        this.m_timeTitleText.color = color;
                        this.m_leftTime.color = color;
                    }
                }
            }
        }

		/// <summary>
		/// Builds the distance label for the running-action view: the jump count from the
		/// character's current solar system to the given one, followed by the text of a fixed
		/// string-table entry.
		/// </summary>
		private string GetQuestDistance(int solarSystemId)
		{
            DelegateBridge bridge = __Hotfix_GetQuestDistance;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1643(this, solarSystemId);
            }
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            // Both ends of the distance come from live player state, so the result reflects where
            // the character is at the time of this call.
            int jumpDistance = playerContext.GetGDBHelper().CalcSolarSystemJumpDistance(playerContext.GetLBCharacter().GetSolarSystemId(), solarSystemId);
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
            ClientConfigDataLoader configDataLoader = (ClientConfigDataLoader) GameManager.Instance.ConfigDataLoader;
            // The int jump count is joined to the string with +, giving text such as "3" followed
            // by the entry's localized text.
            return (jumpDistance + stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(0x75).ValueStrKey));
        }

		/// <summary>
		/// One-time setup after the AutoBind fields are filled: it maps the ship-type badges,
		/// creates the reward-money, item template, issue hint and allowed-ship controllers from
		/// prefabs, and wires every button. Both UpdateView overloads depend on all of this being
		/// done.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
            DelegateBridge bridge = __Hotfix_OnBindFiledsCompleted;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Set before the base call so the base setup sees it enabled.
                this.AutoInitLocalizedString = true;
                base.OnBindFiledsCompleted();
                // Dictionary.Add throws on a duplicate key, so this setup must not run twice on
                // the same instance.
                this.m_shipLimitStates.Add(ShipType.ShipType_Frigate, this.FrigateState);
                this.m_shipLimitStates.Add(ShipType.ShipType_BattleCruiser, this.BattleCruiserState);
                this.m_shipLimitStates.Add(ShipType.ShipType_BattleShip, this.BattleShipState);
                this.m_shipLimitStates.Add(ShipType.ShipType_Cruiser, this.CruiserState);
                this.m_shipLimitStates.Add(ShipType.ShipType_Destroyer, this.DestroyerState);
                this.m_shipLimitStates.Add(ShipType.ShipType_Industry, this.IndustryShipState);
                // The child controllers must be created before GetComponent can find the
                // reward-money controller on this object.
                PrefabControllerCreater.CreateAllControllers(this.m_rewardMoneyCtrlObj);
                this.m_rewardMoneyCtrl = this.m_rewardMoneyCtrlObj.GetComponent<CommonRewardMoneyItemsUIController>();
                this.m_rewardMoneyCtrl.EventOnRewardItemClick += new Action<CommonItemIconUIController>(this.OnRewardItemClick);
                // The template is cloned from the container prefab, scaled to 0.8, given its
                // controllers and then parked under m_itemTemplateRoot. Later clones copy both its
                // scale and its controllers.
                GameObject itemPrefab = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
                this.m_itemTemplateObj = UObject.Instantiate<GameObject>(itemPrefab);
                this.m_itemTemplateObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                PrefabControllerCreater.CreateAllControllers(this.m_itemTemplateObj);
                this.m_itemTemplateObj.transform.SetParent(this.m_itemTemplateRoot.transform, false);
                // The issue hint is placed under its root with unit scale and zero local position,
                // its confirm click is routed to OnConfirmIssueButtonClick, and it starts hidden
                // until ShowIssueHint is called.
                GameObject issueHintPrefab = base.GetAssetInContainer<GameObject>("GuildActionIssueHintGroupPrefab");
                GameObject issueHintObj = UObject.Instantiate<GameObject>(issueHintPrefab);
                PrefabControllerCreater.CreateAllControllers(issueHintObj);
                issueHintObj.transform.SetParent(this.m_issueHintRoot, false);
                issueHintObj.transform.localScale = Vector3.one;
                issueHintObj.transform.localPosition = Vector3.zero;
                this.m_issueHintCtrl = issueHintObj.GetComponent<GuidActionIssueHintUIController>();
                this.m_issueHintCtrl.EventOnConfirmClick += new Action(this.OnConfirmIssueButtonClick);
                this.m_issueHintCtrl.Show(false);
                // The allowed-ship tip sits under AllowShipTipDummy and starts inactive. Its
                // background button hides it again through OnAllowInShipTipBGClick.
                GameObject allowInShipPrefab = base.GetAssetInContainer<GameObject>("AllowInShipGroupUIPrefab");
                GameObject allowInShipObj = UObject.Instantiate<GameObject>(allowInShipPrefab);
                PrefabControllerCreater.CreateAllControllers(allowInShipObj);
                allowInShipObj.transform.SetParent(this.AllowShipTipDummy, false);
                this.m_allowInShipCtrl = allowInShipObj.GetComponent<AllowInShipGroupUIController>();
                this.m_allowInShipCtrl.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnAllowInShipTipBGClick));
                this.m_allowInShipCtrl.gameObject.SetActive(false);
                // Listeners are registered by field name, so each string must match the field it
                // refers to.
                base.SetButtonClickListener("m_detailButton", new Action<UIControllerBase>(this.OnDetailButtonClick));
                base.SetButtonClickListener("m_strikeButton", new Action<UIControllerBase>(this.OnStrikeButtonClick));
                base.SetButtonClickListener("m_starMapButton", new Action<UIControllerBase>(this.OnStarMapButtonClick));
                base.SetButtonClickListener("m_issueButton", new Action<UIControllerBase>(this.OnIssueButtonClick));
                // The popup background shares the detail toggle handler.
                base.SetButtonClickListener("m_closeFrameBkgBtn", new Action<UIControllerBase>(this.OnDetailButtonClick));
                base.SetButtonClickListener("m_lossWarningButton", new Action<UIControllerBase>(this.OnLossWarningClick));
                base.SetButtonClickListener("AllowInShipButton", new Action<UIControllerBase>(this.OnAllowInShipClick));
            }
        }

		/// <summary>
		/// Toggles the detail popup: it opens unless the current state is PanelOpen, in which case
		/// it closes. A controller with no current state therefore opens on the first click.
		/// </summary>
		private void OnDetailButtonClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnDetailButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                string stateName = "PanelOpen";
                UIStateDesc currentUIState = this.m_detailState.GetCurrentUIState();
                if ((currentUIState != null) && (currentUIState.StateName == "PanelOpen"))
                {
                    stateName = "PanelClose";
                }
                this.m_detailState.SetToUIStateExtra(stateName, false, true, null);
            }
        }

		/// <summary>
		/// Raises the running action's instance id. The owner decides between going there and
		/// forgetting the action from the same event.
		/// </summary>
		private void OnStrikeButtonClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnStrikeButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                if (this.m_eventOnStrikeBtnClick != null)
                {
                    this.m_eventOnStrikeBtnClick(this.m_actionInfo.m_instanceId);
                }
            }
        }

		/// <summary>
		/// Checks guild-action admin permission at click time. With permission it raises
		/// EventShowIssueHintCtrlClick so the owner can call ShowIssueHint; without it a
		/// no-permission tip window is shown and nothing is raised.
		/// </summary>
		private void OnIssueButtonClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnIssueButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
                LogicBlockGuildClient lBGuild = playerContext.GetLBGuild();
                bool hasPermission = lBGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildActionAdmin);
                if (hasPermission)
                {
                    if (this.m_eventShowIssueHintCtrlClick != null)
                    {
                        this.m_eventShowIssueHintCtrlClick();
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NoPermissionIssueGuildAction, new object[0]);
                }
            }
        }

		/// <summary>
		/// Raises the running action's instance id so the owner can open the star map for it.
		/// </summary>
		private void OnStarMapButtonClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnStarMapButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                if (this.m_eventOnStarMapBtnClick != null)
                {
                    this.m_eventOnStarMapBtnClick(this.m_actionInfo.m_instanceId);
                }
            }
        }

		/// <summary>
		/// Raised by the issue hint's confirm button and passes the template's config ID, so it
		/// relies on the issue-mode m_actionData being set.
		/// </summary>
		private void OnConfirmIssueButtonClick()
		{
            DelegateBridge bridge = __Hotfix_OnConfirmIssueButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                if (this.m_eventOnConfirmIssueBtnClick != null)
                {
                    this.m_eventOnConfirmIssueBtnClick(this.m_actionData.ID);
                }
            }
        }

		/// <summary>
		/// Handles clicks from both the pooled item icons and the reward-money controller's items,
		/// and passes the clicked icon's controller on to subscribers.
		/// </summary>
		private void OnRewardItemClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnRewardItemClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                // The icon controller is fetched from the sender's GameObject before the
                // subscriber check, so it is looked up even when nothing is subscribed.
                CommonItemIconUIController itemIconCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
                if (this.m_eventOnRewardItemClick != null)
                {
                    this.m_eventOnRewardItemClick(itemIconCtrl);
                }
            }
        }

		/// <summary>
		/// Re-raises the loss warning click with no data.
		/// </summary>
		private void OnLossWarningClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnLossWarningClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                if (this.m_eventOnLossWarningClick != null)
                {
                    this.m_eventOnLossWarningClick();
                }
            }
        }

		/// <summary>
		/// Opens the allowed-ship tip with the current ship-type limit: the template's list in
		/// issue mode, otherwise the running action's list read from config by its config id. When
		/// neither mode field is set, null is passed.
		/// </summary>
		private void OnAllowInShipClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnAllowInShipClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                List<ShipType> list = null;
                if (this.m_actionData != null)
                {
                    list = this.m_actionData.ShipTypeLimit;
                }
                else if (this.m_actionInfo != null)
                {
                    ConfigDataGuildActionInfo guildActionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(this.m_actionInfo.m_configId);
                    list = guildActionInfo.ShipTypeLimit;
                }
                // The show call returns an effect process that must be started for the panel to
                // animate in.
                CommonUIStateEffectProcess process = this.m_allowInShipCtrl.ShowAllowInShipTypePanel(list);
                process.Start(null);
            }
        }

		/// <summary>
		/// Plays the tip's effect process and deactivates the tip only in its completion callback,
		/// so the effect can finish before the object is hidden.
		/// </summary>
		private void OnAllowInShipTipBGClick(UIControllerBase ctrl)
		{
            DelegateBridge bridge = __Hotfix_OnAllowInShipTipBGClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                CommonUIStateEffectProcess effectProcess = this.m_allowInShipCtrl.GetEffectProcess();
                effectProcess.Start(delegate (UIProcess p, bool ret) {
                    this.m_allowInShipCtrl.gameObject.SetActive(false);
                });
            }
        }

		/// <summary>
		/// Subscribers receive the config ID of the template confirmed for issue.
		/// </summary>
		public event Action<int> EventOnConfirmIssueBtnClick
		{
			add
			{
				Action<int> eventOnConfirmIssueBtnClick;
				DelegateBridge bridge = __Hotfix_add_EventOnConfirmIssueBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free add: take a snapshot, combine it with value, then CompareExchange
                // writes the result only if the field still holds the snapshot and returns what it
                // found. When another thread changed the field in between, the loop retries with
                // the newer delegate, so no subscription is lost.
                eventOnConfirmIssueBtnClick = this.m_eventOnConfirmIssueBtnClick;
                while (true)
                {
                    Action<int> previous = eventOnConfirmIssueBtnClick;
                    Action<int> updated = (Action<int>)Delegate.Combine(previous, value);
                    eventOnConfirmIssueBtnClick = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnConfirmIssueBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnConfirmIssueBtnClick, previous))
                    {
                        return;
                    }
                }
			}
			// Same retry loop as add, but Delegate.Remove drops the most recent matching
			// subscription, and removing a handler that is not subscribed leaves the field
			// unchanged.
			remove
			{
				Action<int> eventOnConfirmIssueBtnClick;
				DelegateBridge bridge = __Hotfix_remove_EventOnConfirmIssueBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnConfirmIssueBtnClick = this.m_eventOnConfirmIssueBtnClick;
                while (true)
                {
                    Action<int> previous = eventOnConfirmIssueBtnClick;
                    Action<int> updated = (Action<int>)Delegate.Remove(previous, value);
                    eventOnConfirmIssueBtnClick = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnConfirmIssueBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnConfirmIssueBtnClick, previous))
                    {
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Subscribers receive the running action's instance id from the strike button; the add and
		/// remove accessors use the same compare-exchange retry loop as above.
		/// </summary>
		public event Action<ulong> EventOnStrikeBtnClick
		{
			add
			{
				Action<ulong> eventOnStrikeBtnClick;
				DelegateBridge bridge = __Hotfix_add_EventOnStrikeBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnStrikeBtnClick = this.m_eventOnStrikeBtnClick;
                while (true)
                {
                    Action<ulong> previous = eventOnStrikeBtnClick;
                    Action<ulong> updated = (Action<ulong>)Delegate.Combine(previous, value);
                    eventOnStrikeBtnClick = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnStrikeBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnStrikeBtnClick, previous))
                    {
                        return;
                    }
                }
			}
			remove
			{
				Action<ulong> eventOnStrikeBtnClick;
				DelegateBridge bridge = __Hotfix_remove_EventOnStrikeBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnStrikeBtnClick = this.m_eventOnStrikeBtnClick;
                while (true)
                {
                    Action<ulong> previous = eventOnStrikeBtnClick;
                    Action<ulong> updated = (Action<ulong>)Delegate.Remove(previous, value);
                    eventOnStrikeBtnClick = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnStrikeBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnStrikeBtnClick, previous))
                    {
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Subscribers receive the running action's instance id from the star-map button, and
		/// subscriptions change through the same atomic retry loop.
		/// </summary>
		public event Action<ulong> EventOnStarMapBtnClick
		{
			add
			{
				Action<ulong> eventOnStarMapBtnClick;
				DelegateBridge bridge = __Hotfix_add_EventOnStarMapBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnStarMapBtnClick = this.m_eventOnStarMapBtnClick;
                while (true)
                {
                    Action<ulong> previous = eventOnStarMapBtnClick;
                    Action<ulong> updated = (Action<ulong>)Delegate.Combine(previous, value);
                    eventOnStarMapBtnClick = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnStarMapBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnStarMapBtnClick, previous))
                    {
                        return;
                    }
                }
			}
			remove
			{
				Action<ulong> eventOnStarMapBtnClick;
				DelegateBridge bridge = __Hotfix_remove_EventOnStarMapBtnClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnStarMapBtnClick = this.m_eventOnStarMapBtnClick;
                while (true)
                {
                    Action<ulong> previous = eventOnStarMapBtnClick;
                    Action<ulong> updated = (Action<ulong>)Delegate.Remove(previous, value);
                    eventOnStarMapBtnClick = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnStarMapBtnClick, updated, previous);
                    if (ReferenceEquals(eventOnStarMapBtnClick, previous))
                    {
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Subscribers receive the item icon controller that was clicked, from either the pooled
		/// icons or the reward-money controller.
		/// </summary>
		public event Action<CommonItemIconUIController> EventOnRewardItemClick
		{
			add
			{
				Action<CommonItemIconUIController> eventOnRewardItemClick;
				DelegateBridge bridge = __Hotfix_add_EventOnRewardItemClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnRewardItemClick = this.m_eventOnRewardItemClick;
                while (true)
                {
                    Action<CommonItemIconUIController> previous = eventOnRewardItemClick;
                    Action<CommonItemIconUIController> updated = (Action<CommonItemIconUIController>)Delegate.Combine(previous, value);
                    eventOnRewardItemClick = Interlocked.CompareExchange<Action<CommonItemIconUIController>>(ref this.m_eventOnRewardItemClick, updated, previous);
                    if (ReferenceEquals(eventOnRewardItemClick, previous))
                    {
                        return;
                    }
                }
			}
			remove
			{
				Action<CommonItemIconUIController> eventOnRewardItemClick;
				DelegateBridge bridge = __Hotfix_remove_EventOnRewardItemClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnRewardItemClick = this.m_eventOnRewardItemClick;
                while (true)
                {
                    Action<CommonItemIconUIController> previous = eventOnRewardItemClick;
                    Action<CommonItemIconUIController> updated = (Action<CommonItemIconUIController>)Delegate.Remove(previous, value);
                    eventOnRewardItemClick = Interlocked.CompareExchange<Action<CommonItemIconUIController>>(ref this.m_eventOnRewardItemClick, updated, previous);
                    if (ReferenceEquals(eventOnRewardItemClick, previous))
                    {
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Carries no data; it is raised only from the loss warning button.
		/// </summary>
		public event Action EventOnLossWarningClick
		{
			add
			{
				Action eventOnLossWarningClick;
				DelegateBridge bridge = __Hotfix_add_EventOnLossWarningClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnLossWarningClick = this.m_eventOnLossWarningClick;
                while (true)
                {
                    Action previous = eventOnLossWarningClick;
                    Action updated = (Action)Delegate.Combine(previous, value);
                    eventOnLossWarningClick = Interlocked.CompareExchange<Action>(ref this.m_eventOnLossWarningClick, updated, previous);
                    if (ReferenceEquals(eventOnLossWarningClick, previous))
                    {
                        return;
                    }
                }
			}
			remove
			{
				Action eventOnLossWarningClick;
				DelegateBridge bridge = __Hotfix_remove_EventOnLossWarningClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventOnLossWarningClick = this.m_eventOnLossWarningClick;
                while (true)
                {
                    Action previous = eventOnLossWarningClick;
                    Action updated = (Action)Delegate.Remove(previous, value);
                    eventOnLossWarningClick = Interlocked.CompareExchange<Action>(ref this.m_eventOnLossWarningClick, updated, previous);
                    if (ReferenceEquals(eventOnLossWarningClick, previous))
                    {
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Raised only when the player has guild-action admin permission. The owner is expected to
		/// respond, for example by calling ShowIssueHint.
		/// </summary>
		public event Action EventShowIssueHintCtrlClick
		{
			add
			{
				Action eventShowIssueHintCtrlClick;
				DelegateBridge bridge = __Hotfix_add_EventShowIssueHintCtrlClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventShowIssueHintCtrlClick = this.m_eventShowIssueHintCtrlClick;
                while (true)
                {
                    Action previous = eventShowIssueHintCtrlClick;
                    Action updated = (Action)Delegate.Combine(previous, value);
                    eventShowIssueHintCtrlClick = Interlocked.CompareExchange<Action>(ref this.m_eventShowIssueHintCtrlClick, updated, previous);
                    if (ReferenceEquals(eventShowIssueHintCtrlClick, previous))
                    {
                        return;
                    }
                }
			}
			remove
			{
				Action eventShowIssueHintCtrlClick;
				DelegateBridge bridge = __Hotfix_remove_EventShowIssueHintCtrlClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                eventShowIssueHintCtrlClick = this.m_eventShowIssueHintCtrlClick;
                while (true)
                {
                    Action previous = eventShowIssueHintCtrlClick;
                    Action updated = (Action)Delegate.Remove(previous, value);
                    eventShowIssueHintCtrlClick = Interlocked.CompareExchange<Action>(ref this.m_eventShowIssueHintCtrlClick, updated, previous);
                    if (ReferenceEquals(eventShowIssueHintCtrlClick, previous))
                    {
                        return;
                    }
                }
			}
		}
	}
}
