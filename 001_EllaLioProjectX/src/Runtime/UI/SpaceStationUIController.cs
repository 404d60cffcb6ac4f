/*
 * Drives the space station main HUD. After field binding it creates the building-tag template,
 * player list, emoji parser, quest info panel, two recommended-item panels and rescue button under
 * their anchor objects. It then exposes setters that callers use to toggle buttons, red points and
 * panels. The menu, guild and player-list buttons are mutually exclusive: selecting one calls the
 * other two updaters with false. Building tags are cloned lazily, one per building type, and
 * placed from viewport coordinates against the canvas rect. A two-slot chat ticker alternates
 * between lines A and B: SetNewMessage fills a slot, and DoChatScroll is polled with
 * Time.deltaTime to slide the lines, then hold.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class SpaceStationUIController : UIControllerBase
	{
		private const string m_buildingTagAssetName = "SpaceStationBuildingTag";
		/// <summary>
		/// One tag controller per building type, compared with the custom comparer. It is filled
		/// lazily by UpdateBuildingTagInfo and never cleared here.
		/// </summary>
		private Dictionary<SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType, SpaceStationBuildingTagController> m_buildingTagDic = new Dictionary<SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType, SpaceStationBuildingTagController>(new SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingTypeComparer());

		/// <summary>
		/// Hidden template that every building tag is cloned from. It stays inactive, and each
		/// clone is activated on its own.
		/// </summary>
		private GameObject m_buildingTagInstance;

		public CommonNewAreaInfoUIController m_newAreaInfoUICtrl;

		private CommonQuestInfoUIController m_questInfoUICtrl;

		private CommonItemIconUIController[] m_CommonItemIconCtr;

		private List<RecommendWeaponOrChipItemInfoUIController> m_recommedInfoUICtrlList;

		private RectTransform m_canvasRecTrans;

		public SpaceStationPlayerListUIController m_playerListUICtrl;

		public RescueSignalButtonUIControllerBase m_rescueSignalButtonCtrl;

		private const string EmojiInfoTxtName = "EmojiInfo";

		private const string EmojiShowAssetName = "EmojiShowImage";

		EmojiParseController m_emojiHelper;

		[AutoBind("./TalkFrame/Mask/MsgTextA/NameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_nameTextA;

		[AutoBind("./TalkFrame/Mask/MsgTextA/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_chatTextA;

		[AutoBind("./TalkFrame/Mask/MsgTextA", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_textA;

		[AutoBind("./TalkFrame/Mask/MsgTextB/NameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_nameTextB;

		[AutoBind("./TalkFrame/Mask/MsgTextB/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_chatTextB;

		[AutoBind("./TalkFrame/Mask/MsgTextB", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_textB;

		[AutoBind("./FunctionButtons/ChatMessageImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject ChatUnReadTip; // "聊天未读提示"

		[AutoBind("./FunctionButtons/ChatMessageImage/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text ChatUnReadCountText; // "聊天未读数提示文本"

		[AutoBind("./FunctionButtons/MenuFunctionButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx MenuFunctionButton; // "菜单按钮"

		[AutoBind("./FunctionButtons/MenuFunctionButton", AutoBindAttribute.InitState.NotInit, false)]
		private CommonUIStateController MenuFunctionButtonStateCtrl; // "菜单的状态"

		[AutoBind("./FunctionButtons/MenuFunctionButton/MailNumberImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject MenuFunctionButtonRedPoint; // 菜单按钮的红点


		[AutoBind("./FunctionButtons/GuildButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_guildButton; // 军团的按钮

		[AutoBind("./FunctionButtons/GuildButton", AutoBindAttribute.InitState.NotInit, false)]
		private CommonUIStateController m_guildButtonStateCtrl; // 军团状态

		[AutoBind("./FunctionButtons/GuildButton/MailNumberImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject GuildButtonRedPoint; // 军团的红点

		[AutoBind("./FunctionButtons/PlayerListFunctionButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx PlayerListFunctionButton; // "玩家列表"按钮

		[AutoBind("./FunctionButtons/PlayerListFunctionButton", AutoBindAttribute.InitState.NotInit, false)]
		private CommonUIStateController PlayerListFunctionStateCtrl; // "玩家列表"的状态

		[AutoBind("./FunctionButtons/PlayerListFunctionButton/ChatMessageImage/Text", AutoBindAttribute.InitState.NotInit, false)]
		private Text PlayerListCountText; // 文本

		[AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
		private RectTransform m_marginTransform; // "边缘"

		[AutoBind("./Margin/PlayerListPanel", AutoBindAttribute.InitState.NotInit, false)]
		private CommonUIStateController PlayerListDummyStateCtrl; // "玩家列表"挂载点

		[AutoBind("./Margin/PlayerListPanel/SortTypePanel", AutoBindAttribute.InitState.NotInit, false)]
		private CommonUIStateController SortTypeGroupPanel; // "排序按钮"

		[AutoBind("./StrikeButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx StrikeButton; // "攻击按钮"

		[AutoBind("./Margin/MenuPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject MenuPanelDummy; // "菜单挂载点"

		[AutoBind("./BackgroundImage", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx SpaceStaionBGButton; // "空间站背景"

		[AutoBind("./Margin/QuestButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx ActionButton; // "行动按钮"

		[AutoBind("./Margin/QuestButton/NumberBG", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController ActionButtonCountStateCtrl; // "行动按钮数量状态"

		[AutoBind("./Margin/QuestButton/NumberBG/Text", AutoBindAttribute.InitState.NotInit, false)]
		public Text ActionButtonCountText; // "行动按钮数量"

		[AutoBind("./Margin/SOSButton", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject RescueButtonGo; // "求救按钮"

		[AutoBind("./Margin/ConsultButton", AutoBindAttribute.InitState.NotInit, false)]
		public Button UserInfoButton; // "资讯按钮"

		[AutoBind("./Margin/ConsultButton/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject UserInfoRedPoint; // "资讯按钮的红点"

		[AutoBind("./MotherShipPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject MotherShipPanelDummy; // 母舰面板挂载点

		[AutoBind("./BuildingTagDummy", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject BuildingTagDummy; // 建筑标记挂载点

		[AutoBind("./StationArriveInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject StationArriveInfoDummy; // 到达提示

		[AutoBind("./QuestInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject QuestInfoDummy; // 任务提示

		[AutoBind("./RecommenItemInfoDummy01", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject RecommenItemInfoDummy01; // 推荐武器1

		[AutoBind("./RecommenItemInfoDummy02", AutoBindAttribute.InitState.NotInit, false)]
		private GameObject RecommenItemInfoDummy02; // 推荐武器2

		[AutoBind("./FunctionButtons/ChatMsgButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_chatMsgBtn; // 聊天按钮
		/// <summary>
		/// Hold countdown that starts after a scroll finishes. While it is positive, DoChatScroll
		/// pins both lines in place and ignores pending messages.
		/// </summary>
		private float m_chatStainTime;

		/// <summary>
		/// Remaining scroll time. SetNewMessage resets it to m_chatScrollTime, and DoChatScroll
		/// counts it down to zero.
		/// </summary>
		private float m_chatMoveTime;

		/// <summary>
		/// True from SetNewMessage until the scroll completes; DoChatScroll returns it so the
		/// caller knows whether to keep polling.
		/// </summary>
		public bool m_newMessage;

		private const float m_chatLineHight = 48.0f;

		private Transform m_nextChatTrans;

		private Transform m_currentChatTrans;

		/// <summary>
		/// Picks the slot (A or B) that receives the next message. It flips only when a scroll
		/// completes.
		/// </summary>
		private bool m_nextIsA;

		public float m_chatScrollTime = 0.5f;

		public float m_chatStayTime = 0.5f;

		private const string ButtonState_UnSelected = "UnSelected";

		private const string ButtonState_Selected = "Selected";

		private const string ButtonState_Gray = "Gray";

		private const string PlayerListState_PanelOpen = "PanelOpen";

		private const string PlayerListState_PanelClose = "PanelClose";

		/// <summary>
		/// A plain delegate field rather than an event, so outside code can assign or invoke it
		/// directly. OnApplicationPause forwards to it.
		/// </summary>
		public Action<bool> EventOnApplicationPause;

		public event Action<FakeLBStoreItem> EventOnRecommendItemClicked;

		public event Action<FakeLBStoreItem> EventOnRecommendItemClose;

		/// <summary>
		/// The base call runs first so every AutoBind field below is populated before it is used.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
			this.AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();

			// The tag template is instantiated once, parented under BuildingTagDummy and
			// deactivated. The controllers are built on it so the clones made later start from
			// this prepared object.
			UnityEngine.Object assetBase = GetAssetInContainer(m_buildingTagAssetName);
			m_buildingTagInstance = UnityEngine.Object.Instantiate(assetBase as GameObject);
			m_buildingTagInstance.transform.SetParent(BuildingTagDummy.transform, false);
			m_buildingTagInstance.SetActive(false);
			PrefabControllerCreater.CreateAllControllers(m_buildingTagInstance);
			PrefabControllerCreater.CreateAllControllers(PlayerListDummyStateCtrl.gameObject);
			// Read after its controllers are created on the panel. GetPlayerListOpenOrHideProcess
			// depends on it being set.
			m_playerListUICtrl = PlayerListDummyStateCtrl.GetComponent<SpaceStationPlayerListUIController>();

			//emoji 表情相关
			var textAsset = GetAssetInContainer<TextAsset>(EmojiInfoTxtName);
			var go = GetAssetInContainer<GameObject>(EmojiShowAssetName);
			// EmojiParseDesc on this same GameObject supplies the emoji size, offsets and spacing
			// passed to the parser.
			var emojiParseDesc = GetComponent<EmojiParseDesc>();
			m_emojiHelper = gameObject.AddComponent<EmojiParseController>();
			m_emojiHelper.InitEmojiParseHelper(textAsset, go, emojiParseDesc.m_emojiSize, emojiParseDesc.m_offsetX, emojiParseDesc.m_offsetY,emojiParseDesc.m_emSpace);

			// The quest info panel is created once and left inactive; ShowQuestCompleteInfo
			// activates it explicitly before playing its effect.
			GameObject infoGo = GetAssetInContainer<GameObject>("QuestInfoUIPrefab");
			GameObject infoPrefabGo = UnityEngine.Object.Instantiate(infoGo);
			infoPrefabGo.transform.SetParent(QuestInfoDummy.transform, false);
			PrefabControllerCreater.CreateAllControllers(infoPrefabGo);
			m_questInfoUICtrl = infoPrefabGo.GetComponent<CommonQuestInfoUIController>();
			infoPrefabGo.SetActive(false);

			// The call order fixes the list order: index 0 is under Dummy01 and index 1 under
			// Dummy02. UpdateRecommendItem addresses the panels by these positions.
			InitRecommendWeaponOrChipItemInfoUIController(RecommenItemInfoDummy01);
			InitRecommendWeaponOrChipItemInfoUIController(RecommenItemInfoDummy02);

			PrefabControllerCreater.CreateAllControllers(RescueButtonGo);
			m_rescueSignalButtonCtrl = this.RescueButtonGo.GetComponent<RescueSignalButtonUIControllerBase>();

			UnityUtil.SetGameObjectActive(UserInfoRedPoint, false);
			// The info button is hidden whenever SDKHelper.IsIosReview is true;
			// UpdateCommonButtonsState repeats the same check when showing buttons.
			UnityUtil.SetGameObjectActive(UserInfoButton.gameObject, !SDK.SDKHelper.IsIosReview);

			GraphicSettingHelper.MarginAdjustHorizontal(m_marginTransform);
		}

		/// <summary>
		/// Unity calls this on pause and resume, and it is forwarded to EventOnApplicationPause
		/// when one is assigned.
		/// </summary>
		private void OnApplicationPause(bool isPause)
		{
			if (this.EventOnApplicationPause != null)
			{
				this.EventOnApplicationPause(isPause);
			}
		}

		public void SetSpaceStationNPCList()
		{
		}

		#region 建筑标记 Building Tag

		/// <summary>
		/// Creates the tag for this type on first use, then repositions it every call. The viewport
		/// position (0..1) is mapped around the canvas center and raised 100 units. Example: a
		/// 1920x1080 canvas with viewport (0.75, 0.5) gives x = 1920 * 0.25 = 480 and y = 0 + 100 =
		/// 100.
		/// </summary>
		public void UpdateBuildingTagInfo(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType, Vector3 goViewportPos)
		{
			SpaceStationBuildingTagController buildingTagCtrl = null;
			if (m_buildingTagDic.ContainsKey(buildingType))
			{
				buildingTagCtrl = m_buildingTagDic[buildingType];
			}
			else
			{
				// The clone is activated because the template is kept inactive. SetParent with
				// false keeps the clone's local layout rather than its world position.
				var buildingTagGo = GameObject.Instantiate(this.m_buildingTagInstance);
				buildingTagGo.SetActive(true);
				buildingTagGo.transform.SetParent(this.BuildingTagDummy.transform, false);
				buildingTagCtrl = buildingTagGo.GetComponent<SpaceStationBuildingTagController>();
				buildingTagCtrl.SetBuildingName(GetDisplayNameFromBuildingType(buildingType));
				if (buildingTagCtrl != null)
				{
					m_buildingTagDic.Add(buildingType, buildingTagCtrl);
				}
			}
			if (buildingTagCtrl != null)
			{
				buildingTagCtrl.transform.localPosition = new Vector3(CanvasRect.width * (goViewportPos.x - 0.5f), CanvasRect.height * (goViewportPos.y - 0.5f) + 100, 0);
			}
		}
		#endregion
		/// <summary>
		/// Selecting the menu button unselects the other two. The false branches of all three
		/// updaters never call back into each other, so this mutual recursion stops after one
		/// level.
		/// </summary>
		public void UpdateMenuFunctionButtonState(bool isShow)
		{
			if (isShow)
			{
				this.MenuFunctionButtonStateCtrl.SetToUIStateExtra(ButtonState_Selected);
				UpdatePlayerListFunctionButtonState(false);
				this.UpdateGuildButtonState(false);
			}
			else
			{
				this.MenuFunctionButtonStateCtrl.SetToUIStateExtra(ButtonState_UnSelected);
			}
		}

		public void UpdateGuildButtonState(bool isShow)
		{
			if (isShow)
			{
				this.UpdateMenuFunctionButtonState(false);
				this.UpdatePlayerListFunctionButtonState(false);
				this.m_guildButtonStateCtrl.SetToUIStateExtra(ButtonState_Selected);
			}
			else
			{
				// When unselected, the guild button goes gray if the guild function is not open,
				// and its red point is forced off in that case.
				var isOpen = FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_Guild);
				this.m_guildButtonStateCtrl.SetToUIStateExtra(isOpen ? ButtonState_UnSelected : ButtonState_Gray);
				if (!isOpen)
				{
					SetGuildButtonRedPoint(false);
				}
			}
		}

		public void UpdatePlayerListFunctionButtonState(bool isshow)
		{
			if (isshow)
			{
				this.UpdateMenuFunctionButtonState(false);
				this.UpdateGuildButtonState(false);
				this.PlayerListFunctionStateCtrl.SetToUIStateExtra(ButtonState_Selected);
			}
			else
			{
				this.PlayerListFunctionStateCtrl.SetToUIStateExtra(ButtonState_UnSelected);
			}
		}

		/// <summary>
		/// Shows or hides the action, info and rescue buttons as a group. On show, the rescue
		/// button appears only when the rescue controller reports a signal type other than None.
		/// </summary>
		public void UpdateCommonButtonsState(bool isShow)
		{
			if (isShow)
			{
				this.ActionButton.gameObject.SetActive(true);
				UnityUtil.SetGameObjectActive(UserInfoButton.gameObject, !SDK.SDKHelper.IsIosReview);
				this.RescueButtonGo.SetActive(m_rescueSignalButtonCtrl.CurRescueSignalType != RescueSignalType.None);
			}
			else
			{
				this.ActionButton.gameObject.SetActive(false);
				this.RescueButtonGo.SetActive(false);
				UnityUtil.SetGameObjectActive(UserInfoButton.gameObject, false);
			}
		}

		/// <summary>
		/// Plays both transitions in parallel. The sort panel is also closed only when hiding while
		/// it is currently open; otherwise the second array entry is null.
		/// </summary>
		public CommonUIStateEffectProcess GetPlayerListOpenOrHideProcess(bool isShow, bool isImmediately)
		{
			UIPlayingEffectInfo playerlistInfo = new UIPlayingEffectInfo(PlayerListDummyStateCtrl, isShow ? PlayerListState_PanelOpen : PlayerListState_PanelClose, isImmediately);
			UIPlayingEffectInfo sortTypeinfo = (!isShow && m_playerListUICtrl.SortTypeChangePanel.CheckCurrentState(PlayerListState_PanelOpen)) ? new UIPlayingEffectInfo(SortTypeGroupPanel, PlayerListState_PanelClose, isImmediately) : null;
			return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { playerlistInfo, sortTypeinfo });
		}

		/// <summary>
		/// A zero count hides the badge, which is the text's parent object. Any other count is
		/// shown through ConvertCountClampToString with 99 as the limit.
		/// </summary>
		public void SetPlayerListCount(int count)
		{
			if (count != 0)
			{
				this.PlayerListCountText.transform.parent.gameObject.SetActive(true);
				this.PlayerListCountText.text = StringFormatUtil.ConvertCountClampToString(count, 99);
			}
			else
			{
				this.PlayerListCountText.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Returns the anchor's world position; the conversion to Vector2 drops z.
		/// </summary>
		public Vector2 GetMenuPanelDummyPosition()
		{
			return this.MenuPanelDummy.transform.position;
		}

		public Vector2 GetMotherShipPanelDummyPosition()
		{
			return this.MotherShipPanelDummy.transform.position;
		}

		/// <summary>
		/// Activation is changed only on a real difference. activeSelf is compared, so an
		/// inactive parent does not affect the check.
		/// </summary>
		public void SetChatUnReadTipState(bool active, int unReadCount = 0)
		{
			if (this.ChatUnReadTip.activeSelf != active)
			{
				this.ChatUnReadTip.SetActive(active);
			}
			if (active)
			{
				this.ChatUnReadCountText.text = StringFormatUtil.ConvertCountClampToString(unReadCount, 99);
			}
		}

		public void SetMenuFunctionButtonRedPoint(bool showRedPoint)
		{
			this.MenuFunctionButtonRedPoint.SetActive(showRedPoint);
		}

		public void SetGuildButtonRedPoint(bool showRedPoint)
		{
			UnityUtil.SetGameObjectActive(this.GuildButtonRedPoint, showRedPoint);
		}

		public void EnableSpaceStationBGImage(bool enable)
		{
			this.SpaceStaionBGButton.gameObject.SetActive(enable);
		}

		/// <summary>
		/// Passes the text component and raw input to the emoji parser created in
		/// OnBindFiledsCompleted.
		/// </summary>
		public void SetEmojiAndText4ChatItem(Text text,string inputStr)
		{
			m_emojiHelper.SetEmojiAndText4ChatItem(text, inputStr);
		}

		public void ShowSpaceStationInfo(string stationName, int solarSystemId, Dictionary<string, UnityEngine.Object> resDict)
		{
			StartCoroutine(ShowSpaceStationInfoImpl(stationName, solarSystemId, resDict));
		}

		/// <summary>
		/// Waits 1.5 seconds, then creates the arrival panel on first use and reuses it afterwards.
		/// Because the field is public, a value assigned from outside skips the creation.
		/// </summary>
		private IEnumerator ShowSpaceStationInfoImpl(string stationName, int solarSystemId, Dictionary<string, UnityEngine.Object> resDict)
		{
			yield return new WaitForSeconds(1.5f);
			if (this.m_newAreaInfoUICtrl == null)
			{
				GameObject infoGo = this.GetAssetInContainer<GameObject>("NewAreaArriveInfoUIPrefab");
				GameObject infoPrefabGo = UnityEngine.Object.Instantiate(infoGo);
				infoPrefabGo.transform.SetParent(this.StationArriveInfoDummy.transform, false);
				PrefabControllerCreater.CreateAllControllers(infoPrefabGo);
				this.m_newAreaInfoUICtrl = infoPrefabGo.GetComponent<CommonNewAreaInfoUIController>();
			}
			this.m_newAreaInfoUICtrl.ShowSpaceStationInfo(stationName, solarSystemId, resDict);
		}

		public void ShowQuestMsg(string nameStr, string detailStr)
		{
			this.m_questInfoUICtrl.ShowQuestInfo(nameStr, detailStr, false);
		}

		public void HideQuestMsg()
		{
			this.m_questInfoUICtrl.HideQuestInfo();
		}

		/// <summary>
		/// The panel is created inactive, so it must be activated before its completion effect is
		/// played.
		/// </summary>
		public void ShowQuestCompleteInfo()
		{
			this.m_questInfoUICtrl.gameObject.SetActive(true);
			this.m_questInfoUICtrl.ShowQuestCompleteEffect(false);
		}

		/// <summary>
		/// If there is no red point and count is 0, the badge is hidden. With a red point it
		/// switches to the "Red" state and the count text is left as is. Otherwise the count is
		/// written and the state is "NotGet" or "Get". Example: (false, true, 3) shows "3" in
		/// "NotGet".
		/// </summary>
		public void UpdateActionButtonInfo(bool isRedPoint, bool isRedCount, int count)
		{
			if (!isRedPoint && count == 0)
			{
				this.ActionButtonCountStateCtrl.gameObject.SetActive(false);
			}
			else
			{
				this.ActionButtonCountStateCtrl.gameObject.SetActive(true);
				if (isRedPoint)
				{
					this.ActionButtonCountStateCtrl.SetToUIStateExtra("Red");
				}
				else
				{
					this.ActionButtonCountText.text = count.ToString();
					if (isRedCount)
					{
						this.ActionButtonCountStateCtrl.SetToUIStateExtra("NotGet");
					}
					else
					{
						this.ActionButtonCountStateCtrl.SetToUIStateExtra("Get");
					}
				}
			}
		}

		public void UpdateUserInfoButtonState(bool hasRedPoint)
		{
			UnityUtil.SetGameObjectActive(this.UserInfoRedPoint, hasRedPoint);
		}

		/// <summary>
		/// Maps a building type to its string-table key and then to localized text. A type missing
		/// from the switch passes a null key to the lookup.
		/// </summary>
		private string GetDisplayNameFromBuildingType(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType)
		{
			string stringKeyInStringTableWithId = null;
			switch (buildingType)
			{
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Bar:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Bar);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Billboard:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Billboard);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.BlackMarket:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_BlackMarket);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.HeadQuarter:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_HeadQuarter);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Ranking:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Ranking);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Shop:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Shop);
					break;
				case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.TradingCenter:
					stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_TradingCenter);
					break;
			}
			return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringKeyInStringTableWithId);
		}

		/// <summary>
		/// Expected to be called every frame, since it subtracts Time.deltaTime. It has two phases:
		/// hold, then scroll. A message set during the hold waits until the hold runs out, because
		/// the hold branch is checked first.
		/// </summary>
		public bool DoChatScroll()
		{
			if (m_chatStainTime > 0)
			{
				// Hold phase: both lines stay at their resting places, with the next slot one line
				// below (-48) and the current one at 0.
				m_nextChatTrans = m_nextIsA ? m_textA : m_textB;
				m_currentChatTrans = m_nextIsA ? m_textB : m_textA;

				m_chatStainTime -= Time.deltaTime;
				m_nextChatTrans.localPosition = new Vector3(m_nextChatTrans.localPosition.x, -48, 0);
				m_currentChatTrans.localPosition = new Vector3(m_currentChatTrans.localPosition.x, 0, 0);
			}
			else if (m_newMessage)
			{
				m_nextChatTrans = m_nextIsA ? m_textA : m_textB;
				m_currentChatTrans = m_nextIsA ? m_textB : m_textA;

				// The offset is driven by the fraction of m_chatScrollTime remaining.
				// With m_chatLineHight 48 and half the scroll time left, the next line sits at -24
				// and the current line at 24. The start offset is -48 for any scroll time.
				m_chatMoveTime -= Time.deltaTime;
				// Scroll done: the new line snaps to 0, the old one to -48, and the hold timer
				// starts. The slot flips so the next message goes to the other line, and the
				// pending flag clears.
				if (m_chatMoveTime <= 0)
				{
					m_nextChatTrans.localPosition = new Vector3(m_nextChatTrans.localPosition.x, 0, 0);
					m_currentChatTrans.localPosition = new Vector3(m_currentChatTrans.localPosition.x, -m_chatLineHight, 0);
					m_chatStainTime = m_chatStayTime;
					m_nextIsA = !m_nextIsA;
					m_newMessage = false;
				}
				else
				{
					m_nextChatTrans.localPosition = new Vector3(m_nextChatTrans.localPosition.x, -(m_chatMoveTime / m_chatScrollTime) * m_chatLineHight, 0);
					m_currentChatTrans.localPosition = new Vector3(m_currentChatTrans.localPosition.x, m_chatLineHight - (m_chatMoveTime / m_chatScrollTime) * m_chatLineHight, 0);
				}
			}
			return m_newMessage;
		}

		/// <summary>
		/// Writes into the slot chosen by m_nextIsA and restarts the scroll timer. A second call
		/// before the scroll finishes overwrites that same slot and starts the scroll again from
		/// the beginning.
		/// </summary>
		public void SetNewMessage(string pname, string content)
		{
			if (m_nextIsA)
			{
				m_nameTextA.text = pname;
				SetEmojiAndText4ChatItem(m_chatTextA, content);
			}
			else
			{
				m_nameTextB.text = pname;
				SetEmojiAndText4ChatItem(m_chatTextB, content);
			}

			m_newMessage = true;
			m_chatMoveTime = m_chatScrollTime;
		}

		/// <summary>
		/// Snaps both lines to the resting layout for the current m_nextIsA. The timers and the
		/// pending flag are left untouched.
		/// </summary>
		public void FixChatMessagePosition()
		{
			m_nextChatTrans = m_nextIsA ? m_textA : m_textB;
			m_currentChatTrans = m_nextIsA ? m_textB : m_textA;

			m_nextChatTrans.localPosition = new Vector3(m_nextChatTrans.localPosition.x, -48, 0);
			m_currentChatTrans.localPosition = new Vector3(m_currentChatTrans.localPosition.x, 0, 0);

		}

		/// <summary>
		/// Instantiates one recommended-item panel under the given anchor. Its open and close
		/// buttons are wired to handlers that raise the matching events.
		/// </summary>
		private void InitRecommendWeaponOrChipItemInfoUIController(GameObject dummy)
		{
			var prefab = this.GetAssetInContainer<GameObject>("RecommenItemInfoPrefab");
			var go = UnityEngine.Object.Instantiate(prefab);
			go.transform.SetParent(dummy.transform, false);
			PrefabControllerCreater.CreateAllControllers(go);
			var ctrl = go.GetComponent<RecommendWeaponOrChipItemInfoUIController>();
			ctrl.SetButtonClickListener("RecommendItemOpenBtn", OnRecommendItemClick);
			ctrl.SetButtonClickListener("RecommendItemCloseBtn", OnRecommendItemCloseClick);
			prefab.gameObject.SetActive(false);
			if (this.m_recommedInfoUICtrlList == null)
			{
				// Capacity 2 matches the two anchors passed from OnBindFiledsCompleted.
				this.m_recommedInfoUICtrlList = new List<RecommendWeaponOrChipItemInfoUIController>(2);
			}
			this.m_recommedInfoUICtrlList.Add(ctrl);
		}

		/// <summary>
		/// Finds the first panel whose stored item equals storeItem under ==, and clears it. If no
		/// panel matches, nothing happens.
		/// </summary>
		public void HidRecommendItem(FakeLBStoreItem storeItem)
		{
			var itemCtr = this.m_recommedInfoUICtrlList.Find(item => item.m_FakeLBStoreItem == storeItem);
			if (itemCtr != null)
			{
				itemCtr.ClearRecommend();
			}
		}

		public void HidRecommendItemAll()
		{
			foreach (var itemCtr in this.m_recommedInfoUICtrlList)
			{
				itemCtr.ClearRecommend();
			}
		}

		/// <summary>
		/// Casts the clicked controller back to the panel type and forwards its stored store item
		/// to the subscribers.
		/// </summary>
		private void OnRecommendItemClick(UIControllerBase ctr)
		{
			var itemCtr = ctr as RecommendWeaponOrChipItemInfoUIController;
			if (this.EventOnRecommendItemClicked != null)
			{
				this.EventOnRecommendItemClicked(itemCtr.m_FakeLBStoreItem);
			}
		}

		/// <summary>
		/// Same forwarding as OnRecommendItemClick, but for the close button and its event.
		/// </summary>
		private void OnRecommendItemCloseClick(UIControllerBase ctr)
		{
			var itemCtr = ctr as RecommendWeaponOrChipItemInfoUIController;
			if (this.EventOnRecommendItemClose != null)
			{
				this.EventOnRecommendItemClose(itemCtr.m_FakeLBStoreItem);
			}
		}

		/// <summary>
		/// Item i goes to panel i. Chip items are skipped when chipClose is set, and all other
		/// items when weaponClose is set. A skipped panel keeps whatever it showed before.
		/// </summary>
		public void UpdateRecommendItem(List<FakeLBStoreItem> itemList, bool weaponClose, bool chipClose, Dictionary<string, UnityEngine.Object> resDict)
		{
			for (var i = 0; i < itemList.Count; i++)
			{
				var item = itemList[i];
				if (item.GetItemType() == StoreItemType.StoreItemType_Chip)
				{
					if (!chipClose)
					{
						this.m_recommedInfoUICtrlList[i].UpdateRecommendItem(item, resDict);
					}
				}
				else
				{
					if (!weaponClose)
					{
						this.m_recommedInfoUICtrlList[i].UpdateRecommendItem(item, resDict);
					}
				}
			}
		}

		/// <summary>
		/// Finds the RectTransform of the Canvas on this object or on the nearest ancestor that has
		/// one, caches it on first access, and returns its current rect.
		/// </summary>
		private Rect CanvasRect
		{
			get
			{
				if (m_canvasRecTrans == null)
				{
					Canvas canvas = base.gameObject.GetComponent<Canvas>();
					if (canvas == null)
					{
						Transform parent = base.transform.parent;
						while (canvas == null)
						{
							canvas = parent.GetComponent<Canvas>();
							parent = parent.parent;
						}
					}
					m_canvasRecTrans = canvas.gameObject.GetComponent<RectTransform>();
				}
				return m_canvasRecTrans.rect;
			}
		}
	}
}
