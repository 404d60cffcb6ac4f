/*
 * Drives one row of a scrollable guild message list and shows it as a normal message, a
 * deleted-message notice or a trailing row that offers to load more or reports that everything is
 * loaded. OnBindFiledsCompleted instantiates the captain and guild icon prefabs and finds the
 * scroll item controller; Init, which needs those, then wires the scroll and button listeners.
 * UpdateMessageInfo is called with each row's data. Clicks are re-raised as this controller's
 * events with the row itself as sender, and Update redraws the relative send time when the
 * scheduled refresh moment passes.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildMessageItemUIController : UIControllerBase, IClickableScrollItem
	{
		/// <summary>
		/// State names for m_lastItemStateCtrl, which is used only when the row is the trailing
		/// row.
		/// </summary>
		const string StateLoadMore = "ToLoad";
		const string StateAllMessage = "Empty";

		/// <summary>
		/// State names for m_stateCtrl, which picks which of the row's groups is shown.
		/// </summary>
		const string StateNormal = "Normal";
		const string StateDelete = "Deleted";
		const string StateLast = "Last";

		/// <summary>
		/// State names for m_messageStateCtrl, which picks between the guild logo layout and the
		/// captain icon layout.
		/// </summary>
		const string StateGuild = "Guild";
		const string StatePlayer = "Player";

		/// <summary>
		/// Keys passed to GetAssetInContainer to fetch the icon prefabs.
		/// </summary>
		const string AssetPathCaptainIcon = "CaptainIconUIPrefab";
		const string AssetPathGuildIcon = "GuildIconUIPrefab";

		public ScrollItemBaseUIController m_scrollCtrl;

		public CommonCaptainIconUIController m_captainIconUICtrl;
		public GuildLogoController m_guildIconUICtrl;

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_stateCtrl;

		[AutoBind("./MessageGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_messageStateCtrl;

		[AutoBind("./MessageGroup/MessageImage/DummyGroup/GuildDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_guildIconDummy;

		/// <summary>
		/// Bound to the same node as m_guildIconDummy, so the logo's container is also its click
		/// target.
		/// </summary>
		[AutoBind("./MessageGroup/MessageImage/DummyGroup/GuildDummy", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_guildIconButton;

		[AutoBind("./MessageGroup/MessageImage/DummyGroup/CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_playerIconDummy;

		[AutoBind("./MessageGroup/MessageImage/FixedMessageImage/PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_playerNameText;

		/// <summary>
		/// Shares its node with m_playerNameText, so clicking the name text triggers this button.
		/// </summary>
		[AutoBind("./MessageGroup/MessageImage/FixedMessageImage/PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Button m_playerNameButton;

		[AutoBind("./MessageGroup/MessageImage/FixedMessageImage/TimeImage/TimeText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_timeText;

		[AutoBind("./MessageGroup/MessageImage/LeaveWordText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_messageText;

		[AutoBind("./MessageGroup/MessageImage/Button/TranslateButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_translateButton;

		[AutoBind("./MessageGroup/MessageImage/Button/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_deleteButton;

		[AutoBind("./DeletedInfromationGroup/DeletedInfromationImage/DeletedInfromationText", AutoBindAttribute.InitState.NotInit, false)]
		public TextExpand m_deletedMessageText;

		[AutoBind("./ToLoadGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_lastItemStateCtrl;

		[AutoBind("./ToLoadGroup/ToLoadImage", AutoBindAttribute.InitState.NotInit, false)]
		public Button m_loadMoreMessageButton;

		[AutoBind("./PlayerSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform m_playerSimpleInfoPanelDummy;

		/// <summary>
		/// DateTime.MaxValue means no refresh is scheduled, because Update's comparison can then
		/// never succeed.
		/// </summary>
		DateTime m_nextTimeRefreshTime = DateTime.MaxValue;
		DateTime m_messageSendTime = DateTime.MaxValue;

		/// <summary>
		/// Polls every frame and redraws the time label only once the moment set by
		/// UpdateNextTimeRefreshTime has passed.
		/// </summary>
		void Update()
		{
			if (DateTime.Now > m_nextTimeRefreshTime)
			{
				UpdateMessageTime();
			}
		}

		protected override void OnBindFiledsCompleted()
		{
			AutoInitLocalizedString = true;

			base.OnBindFiledsCompleted();
			var captainIconUIPrefab = GetAssetInContainer(AssetPathCaptainIcon) as GameObject;
			var captainIconUI = Object.Instantiate(captainIconUIPrefab);
			// Passing false keeps the prefab's local layout instead of its world position, so it
			// fits the dummy slot.
			captainIconUI.transform.SetParent(m_playerIconDummy, false);
			PrefabControllerCreater.CreateAllControllers(captainIconUI);
			m_captainIconUICtrl = captainIconUI.GetComponent<CommonCaptainIconUIController>();

			var guildIconUIPrefab = GetAssetInContainer(AssetPathGuildIcon) as GameObject;
			var guildIconUI = Object.Instantiate(guildIconUIPrefab);
			guildIconUI.transform.SetParent(m_guildIconDummy, false);
			PrefabControllerCreater.CreateAllControllers(guildIconUI);
			m_guildIconUICtrl = guildIconUI.GetComponent<GuildLogoController>();
			m_scrollCtrl = this.gameObject.GetComponent<ScrollItemBaseUIController>();
			m_translateButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Must run after OnBindFiledsCompleted, which assigns m_scrollCtrl and
		/// m_captainIconUICtrl. Each call adds the listeners again.
		/// </summary>
		public void Init()
		{
			m_scrollCtrl.Init(this);

			m_captainIconUICtrl.Init();
			m_captainIconUICtrl.RegisterItemClickEvent(OnMessageIconClick);

			m_deletedMessageText.onLinkClick.AddListener(OnDeleteTextButtonClick);
			m_deleteButton.onClick.AddListener(OnDeleteButtonClick);
			m_loadMoreMessageButton.onClick.AddListener(OnLoadMoreButtonClick);
			m_playerNameButton.onClick.AddListener(OnPlayerNameClick);
			m_guildIconButton.onClick.AddListener(OnGuildIconClick);
		}

		/// <summary>
		/// A null messageInfo marks the trailing row, and showAll chooses between the all-loaded
		/// and load-more states. The refresh schedule is cleared first so a reused row does not
		/// keep refreshing a previous message's time. Only the normal path schedules a new refresh,
		/// through UpdateMessageTime.
		/// </summary>
		public void UpdateMessageInfo(GuildMessageInfo messageInfo, bool showAll, bool hasDeletePermission, Dictionary<string, Object> resDict)
		{
			m_nextTimeRefreshTime = DateTime.MaxValue;
			if (messageInfo == null)
			{
				SetToLastMode(showAll);
				return;
			}

			if (messageInfo.m_delete)
			{
				SetToDeleteMode(messageInfo);
			}
			else
			{
				// Must be set before SetToNormalMode, because that method calls UpdateMessageTime,
				// which reads this field.
				m_messageSendTime = messageInfo.m_time;

				SetToNormalMode(messageInfo, hasDeletePermission, resDict);
			}

		}

		public Vector3 GetSimplePlayerPos()
		{
			return m_playerSimpleInfoPanelDummy.position;
		}

		public void RegisterItemClickEvent(Action<UIControllerBase> action)
		{
			m_scrollCtrl.EventOnUIItemClick += action;
		}

		public void UnregisterItemClickEvent(Action<UIControllerBase> action)
		{
			m_scrollCtrl.EventOnUIItemClick -= action;
		}

		/// <summary>
		/// Left empty, so double clicks on this row raise nothing.
		/// </summary>
		public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
		{
		}

		public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
		{
			m_scrollCtrl.EventOnUIItemNeedFill += action;
		}

		public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
		{
			m_scrollCtrl.EventOnUIItemNeedFill -= action;
		}

		public int GetItemIndex()
		{
			return m_scrollCtrl.ItemIndex;
		}

		public void SetItemIndex(int index)
		{
			m_scrollCtrl.ItemIndex = index;
		}

		/// <summary>
		/// Guild logo clicks and captain icon clicks raise the same event, so listeners cannot tell
		/// them apart.
		/// </summary>
		void OnGuildIconClick()
		{
			if (EventOnMessageIconClick != null)
			{
				EventOnMessageIconClick(this);
			}
		}

		/// <summary>
		/// The controller passed in by the icon is ignored, and this row is sent instead.
		/// </summary>
		void OnMessageIconClick(UIControllerBase ctrl)
		{
			if (EventOnMessageIconClick != null)
			{
				EventOnMessageIconClick(this);
			}
		}

		void OnPlayerNameClick()
		{
			if (EventOnPlayerNameClick != null)
			{
				EventOnPlayerNameClick(this);
			}
		}

		/// <summary>
		/// Raised without a sender because only the trailing row shows this button.
		/// </summary>
		void OnLoadMoreButtonClick()
		{
			if (EventOnLoadMoreButtonClick != null)
			{
				EventOnLoadMoreButtonClick();
			}
		}

		void OnDeleteButtonClick()
		{
			if (EventOnDeleteButtonClick != null)
			{
				EventOnDeleteButtonClick(this);
			}
		}

		/// <summary>
		/// str is the link string reported by the deleted-notice text's onLinkClick, and it is
		/// forwarded unchanged.
		/// </summary>
		void OnDeleteTextButtonClick(string str)
		{
			if (EventOnDeleteTextButtonClick != null)
			{
				EventOnDeleteTextButtonClick(this, str);
			}
		}

		void SetToLastMode(bool showAll)
		{
			m_stateCtrl.SetToUIStateExtra(StateLast);
			m_lastItemStateCtrl.SetToUIStateExtra(showAll ? StateAllMessage : StateLoadMore);
		}

		void SetToNormalMode(GuildMessageInfo messageInfo, bool showDeleteButton, Dictionary<string, Object> resDict)
		{
			m_stateCtrl.SetToUIStateExtra(StateNormal);
			var playerGuildInfo = messageInfo.m_playerGuildInfo;
			// A guild sender shows a full name built from the player name and the guild's code
			// name, plus the guild logo. Otherwise the captain icon is filled from
			// m_playerSimpleInfo and the plain player name is shown.
			if (playerGuildInfo != null)
			{
				m_messageStateCtrl.SetToUIStateExtra(StateGuild);
				m_playerNameText.text = CharacterUIHelper.GetPlayerFullName(messageInfo.m_playerName, playerGuildInfo.m_codeName);
				m_guildIconUICtrl.SetLogo(playerGuildInfo.m_logoInfo, resDict);
			}
			else
			{
				m_messageStateCtrl.SetToUIStateExtra(StatePlayer);
				m_captainIconUICtrl.SetCommanderInfo(messageInfo.m_playerSimpleInfo.m_avatarId, messageInfo.m_playerSimpleInfo.m_profession, messageInfo.m_playerSimpleInfo.m_level, resDict);
				m_playerNameText.text = messageInfo.m_playerName;
			}

			m_messageText.text = messageInfo.m_content;

			UpdateMessageTime();

			m_deleteButton.gameObject.SetActive(showDeleteButton);
		}

		void UpdateMessageTime()
		{
			// Elapsed time is measured against the server clock. The refresh delay derived from it
			// is then applied to the local clock, which is the clock Update compares against.
			var time = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetCurrServerTime() - m_messageSendTime;
			UpdateNextTimeRefreshTime(time);
			m_timeText.text = StringFormatUtil.GetTimeStringWithPostfix(time);
		}

		void SetToDeleteMode(GuildMessageInfo messageInfo)
		{
			m_stateCtrl.SetToUIStateExtra(StateDelete);
			// Fills the localized deleted-message template with the author's name and the name of
			// the admin who deleted it.
			m_deletedMessageText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DeletedGuildMessage), messageInfo.m_playerName,
				messageInfo.m_deleteAdminName);
		}

		/// <summary>
		/// Schedules the next redraw for the moment the largest nonzero unit of the elapsed time
		/// rolls over. For example, at 2h15m elapsed, Hours is 2, so FromHours(3) minus 2h15m gives
		/// a refresh in 45 minutes. Past 30 days the method returns without changing the schedule.
		/// </summary>
		void UpdateNextTimeRefreshTime(TimeSpan time)
		{
			if (time.Days > 30)
			{
				return;
			}
			if (time.Days > 0)
			{
				// For 2 days 5 hours elapsed, FromDays(3) minus the elapsed time gives a refresh
				// in 19 hours.
				m_nextTimeRefreshTime = DateTime.Now.Add(TimeSpan.FromDays(time.Days + 1) - time);
			}
			else if (time.Hours > 0)
			{
				m_nextTimeRefreshTime = DateTime.Now.Add(TimeSpan.FromHours(time.Hours + 1) - time);
			}
			else if (time.Minutes > 0)
			{
				m_nextTimeRefreshTime = DateTime.Now.Add(TimeSpan.FromMinutes(time.Minutes + 1) - time);
			}
			else
			{
				// Under a minute elapsed, for example 20 seconds, the next redraw comes in 40
				// seconds, when the first full minute is reached.
				m_nextTimeRefreshTime = DateTime.Now.Add(TimeSpan.FromMinutes(1) - time);
			}
		}

		/// <summary>
		/// Every event except EventOnLoadMoreButtonClick passes this row as its sender.
		/// </summary>
		public event Action<UIControllerBase> EventOnMessageIconClick;
		public event Action<UIControllerBase> EventOnPlayerNameClick;
		public event Action<UIControllerBase> EventOnDeleteButtonClick;
		public event Action<UIControllerBase, string> EventOnDeleteTextButtonClick;
		public event Action EventOnLoadMoreButtonClick;
	}
}
