/*
 * Drives an alliance panel with two tabs: the alliance's member guilds and a guild search list,
 * each a LoopVerticalScrollRect fed by an EasyObjectPool. Whenever a pool creates a row, the row
 * is initialised and its fill request is routed back here, where it is re-raised with the row's
 * index to outside subscribers who supply the data. SetMode keeps both toggles, the content state
 * and the mode-changed subscribers in step. Callers set list sizes with SetMemberCount or
 * SetSearchResultCount, which refill the lists and trigger those fill events.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using MarchingBytes;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class AllianceMemberUIController: UIControllerBase
	{
		/// <summary>
		/// Backing delegates for the public events below; ClearAllEvents drops every subscriber at
		/// once.
		/// </summary>
		private Action<AllianceMemberItemUIController, int> EventOnMemberItemFillData;
		private Action<AllianceGuildForInviteItemUIController, int> EventOnSearchGuildResultItemFillData;
		private Action<Mode> EventOnModeChanged;
		public enum Mode
		{
			MemberGuild,
			AllGuild,
		}
		/// <summary>
		/// Index of each controller in the task's controller array.
		/// </summary>
		public enum CtrlType
		{
			Main,
		}
		[AutoBind("./",AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.CommonUIStateController m_mainStateController;
		[AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit,false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_closeButton;
		[AutoBind("./ToggleGroup/MemberToggle",AutoBindAttribute.InitState.NotInit,false)]
		public EllaLio.ZendaNex.Runtime.UI.ToggleEx m_memberToggle;
		[AutoBind("./ToggleGroup/GuildListToggle",AutoBindAttribute.InitState.NotInit,false)]
		public EllaLio.ZendaNex.Runtime.UI.ToggleEx m_guildListToggle;
		[AutoBind("./ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_contentGroup;

		[AutoBind("./ContentGroup/MemberGroup/Scroll View",AutoBindAttribute.InitState.NotInit,false)]
		public EasyObjectPool m_memberObjectPool;
		[AutoBind("./ContentGroup/MemberGroup/Scroll View",AutoBindAttribute.InitState.NotInit,false)]
		public LoopVerticalScrollRect m_memberScrollRect;

		[AutoBind("./ContentGroup/GuildListGroup/SearchButton",AutoBindAttribute.InitState.NotInit,false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_searchBtn;
		[AutoBind("./ContentGroup/GuildListGroup/SortGroup",AutoBindAttribute.InitState.NotInit,false)]
		public Dropdown m_searchType;
		[AutoBind("./ContentGroup/GuildListGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
		public InputField m_keyInputField;
		[AutoBind("./ContentGroup/GuildListGroup/Scroll View",AutoBindAttribute.InitState.NotInit,false)]
		public EasyObjectPool m_searchObjectPool;
		[AutoBind("./ContentGroup/GuildListGroup/Scroll View",AutoBindAttribute.InitState.NotInit,false)]
		public LoopVerticalScrollRect m_searchScrollRect;
		/// <summary>
		/// State names passed to the UI state controllers: Show and Close for the main panel,
		/// Member and GuildList for the content group.
		/// </summary>
		const string Show = "Show";
		const string Close = "Close";
		const string Member = "Member";
		const string GuildList = "GuildList";

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			// Only the switch to on is handled, so turning a toggle off never calls SetMode.
			m_memberToggle.onValueChanged.AddListener((bool isOn) => {
				if(isOn)
				{
					SetMode(AllianceMemberUIController.Mode.MemberGuild);
				}
			});

			m_guildListToggle.onValueChanged.AddListener((bool isOn) => {
				if(isOn)
				{
					SetMode(AllianceMemberUIController.Mode.AllGuild);
				}
			});

			// Subscribed before CreatePools so the rows it creates get Init and a fill hook.
			m_memberObjectPool.EventOnPoolObjectCreated += this.EventOnMemberPoolObjectCreated;
			m_memberObjectPool.CreatePools();

			m_searchObjectPool.EventOnPoolObjectCreated += this.EventOnSearchPoolObjectCreated;
			m_searchObjectPool.CreatePools();
		}

		private void EventOnMemberPoolObjectCreated(string str, GameObject obj)
		{
			// Controllers on the new object are created first, so GetComponent can find the row
			// controller below.
			PrefabControllerCreater.CreateAllControllers (obj);
			AllianceMemberItemUIController ctrl = obj.GetComponent<AllianceMemberItemUIController> ();
			if (ctrl != null) {
				ctrl.Init ();
				ctrl.RegisterItemNeedFillEvent (MemberItemFillEvent);
			} else {
				Debug.LogError ("AllianceMemberItemUIController GetComponent<AllianceMemberItemUIController>() == null");
			}
		}

		private void EventOnSearchPoolObjectCreated(string str, GameObject obj)
		{
			PrefabControllerCreater.CreateAllControllers (obj);
			AllianceGuildForInviteItemUIController ctrl = obj.GetComponent<AllianceGuildForInviteItemUIController> ();
			if (ctrl != null) {
				ctrl.Init ();
				ctrl.RegisterItemNeedFillEvent (SearchGuildResultItemFillEvent);
			} else {
				Debug.LogError ("AllianceGuildForInviteItemUIController GetComponent<AllianceGuildForInviteItemUIController>() == null");
			}
		}

		private void MemberItemFillEvent(UIControllerBase ctrl)
		{
			AllianceMemberItemUIController memberItemCtrl = ctrl as AllianceMemberItemUIController;
			if (memberItemCtrl != null) {
				var itemIndex = memberItemCtrl.GetItemIndex ();
				if (EventOnMemberItemFillData != null) {
					// Passes the row and its index; the subscriber is expected to call SetData for
					// the entry at that index.
					EventOnMemberItemFillData (memberItemCtrl, itemIndex);
				}
			}
		}

		private void SearchGuildResultItemFillEvent(UIControllerBase ctrl)
		{
			// Same routing as MemberItemFillEvent, for rows of the search result list.
			AllianceGuildForInviteItemUIController memberItemCtrl = ctrl as AllianceGuildForInviteItemUIController;
			if (memberItemCtrl != null) {
				var itemIndex = memberItemCtrl.GetItemIndex ();
				if (EventOnSearchGuildResultItemFillData != null) {
					EventOnSearchGuildResultItemFillData (memberItemCtrl, itemIndex);
				}
			}
		}

		public void ClearAllEvents()
		{
			// Clears subscribers only; toggle and pool hooks stay in place.
			EventOnMemberItemFillData = null;
			EventOnSearchGuildResultItemFillData = null;
			EventOnModeChanged = null;
		}

		public event Action<AllianceMemberItemUIController, int> EventMemberItemFillData
		{
			add
			{
				EventOnMemberItemFillData += value;
			}
			remove
			{
				EventOnMemberItemFillData -= value;
			}
		}

		public event Action<AllianceGuildForInviteItemUIController, int> EventSearchGuildResultItemFillData
		{
			add
			{
				EventOnSearchGuildResultItemFillData += value;
			}
			remove
			{
				EventOnSearchGuildResultItemFillData -= value;
			}
		}

		public void SetMode(Mode mode)
		{
			// Each toggle is written only when its state differs from the requested mode; turning
			// one on runs its listener, which re-enters SetMode with the same mode.
			if (m_memberToggle.isOn != (mode == Mode.MemberGuild)) {
				m_memberToggle.isOn = mode == Mode.MemberGuild;
			}
			if (m_guildListToggle.isOn != (mode == Mode.AllGuild)) {
				m_guildListToggle.isOn = mode == Mode.AllGuild;
			}
			// "Member" state for MemberGuild, "GuildList" state for AllGuild.
			m_contentGroup.SetToUIStateExtra (mode == Mode.MemberGuild ? Member : GuildList, false, true, null);
			if (EventOnModeChanged != null) {
				EventOnModeChanged (mode);
			}
		}

		public void SetKeyText(string text)
		{
			// A null text becomes empty.
			m_keyInputField.text = text ?? string.Empty;
		}

		public string GetKeyText()
		{
			return m_keyInputField.text;
		}

		public void SetSearchType(int type)
		{
			m_searchType.value = type;
			// Without this the dropdown caption can keep showing the previous option.
			m_searchType.RefreshShownValue ();			
		}

		public int GetSearchType()
		{
			return m_searchType.value;
		}

		public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
		{
			// Picks the "Show" or "Close" state of the main state controller for the caller to
			// play.
			return new UIPlayingEffectInfo (m_mainStateController, isShow ? Show : Close, false, false);	
		}

		public void SetMemberCount(int count)
		{
			m_memberScrollRect.totalCount = count;
			// Refills from item 0 after the count changes, so the visible rows request their data
			// again through the fill events.
			m_memberScrollRect.RefillCells(0);
		}

		public void SetSearchResultCount(int count)
		{
			m_searchScrollRect.totalCount = count;
			// Same as SetMemberCount, for the search result list.
			m_searchScrollRect.RefillCells (0);
		}

		public event Action<Mode> EventOnChangeMode
		{
			add
			{
				// Raised by SetMode after the toggles and content state are updated.
				EventOnModeChanged += value;
			}
			remove
			{
				EventOnModeChanged -= value;
			}
		}
	}
}
