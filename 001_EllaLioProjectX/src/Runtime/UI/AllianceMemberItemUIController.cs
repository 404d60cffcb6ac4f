/*
 * Shows one guild of an alliance as a row in a recycled scroll list: its tag and name, member
 * count, logo, language and base location with jump distance, plus leader-transfer, remove and
 * quit buttons. Init wires the buttons once, then SetData is called each time the row is filled,
 * overwriting the ids, callbacks and every visible field. The buttons forward the stored guild id
 * (and formatted name) to whatever callbacks the latest SetData supplied. The row index and fill
 * event go through the ScrollItemBaseUIController bound at the row's root.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceMemberItemUIController : UIControllerBase, IScrollItem
    {
		/// <summary>
		/// 公会编号
		/// </summary>
		private uint m_guildId;

		/// <summary>
		/// 当前联盟会长编号
		/// </summary>
		private uint m_allianceLeaderId;

		/// <summary>
		/// 公会名称
		/// </summary>
		private string m_guildNameStr;

		/// <summary>
		/// 点击回调
		/// </summary>
		private Action<uint> m_onClickEvent;

		/// <summary>
		/// 点击公会列表会长转移回调
		/// </summary>
		private Action<uint, string> m_onClickLeaderTransferEvent;

		/// <summary>
		/// 点击公会列表踢出回调
		/// </summary>
		private Action<uint, string> m_onClickRemoveEvent;

		/// <summary>
		/// 点击当前公会列表退出回调
		/// </summary>
		private Action m_onClickQuitEvent;

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController m_scrollCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_detailBtn;

        [AutoBind("./GuildNameText", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Text m_guildName;

        [AutoBind("./MemberCountText", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Text m_memberCount;

		[AutoBind("./SignGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GuildLogoController m_guildLogo;

		[AutoBind("./LanguageText", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Text m_regionName;

		[AutoBind("./BaseLocationText", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Text m_baseLocationText;

		[AutoBind("./DisplayItems/LeaderIcon", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_leaderIcon;

		/// <summary>
		/// 会长转移按钮
		/// </summary>
		[AutoBind("./DisplayItems/LeadderTransferButton", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_leaderTransferBtn;

		/// <summary>
		/// 公会列表踢出按钮
		/// </summary>
		[AutoBind("./DisplayItems/GuildRemoveButton", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_removeBtn;

		/// <summary>
		/// 当前公会列表退出按钮
		/// </summary>
		[AutoBind("./DisplayItems/GuildQuitButton", AutoBindAttribute.InitState.NotInit, false)]
		public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_quitBtn;

		private const string GuildNameFormat = "[{0}]{1}";

		private const string StarNameFormat = "{0}-{1} ({2})";

        public void Init()
        {

			// Must run before SetData; removing listeners first keeps a repeated Init from
			// stacking a second handler on each button.
			m_scrollCtrl.Init (this, true);

			m_detailBtn.onClick.RemoveAllListeners ();
			m_detailBtn.onClick.AddListener (OnClick);

			m_leaderTransferBtn.onClick.RemoveAllListeners ();
			m_leaderTransferBtn.onClick.AddListener (OnLeaderTransferClick);

			m_removeBtn.onClick.RemoveAllListeners ();
			m_removeBtn.onClick.AddListener (OnRemoveClick);

			m_quitBtn.onClick.RemoveAllListeners ();
			m_quitBtn.onClick.AddListener (OnQuitClick);
        }
		/// <summary>
		/// 显示数据
		/// </summary>
		/// <param name="guildInfo">成员公会信息</param>
		/// <param name="allianceInfo">联盟信息</param>
		/// <param name="resDict">资源字典</param>
		/// <param name="clickEvent">显示右侧公会信息回调</param>
		/// <param name="clickLeaderTransferEvent">会长转移回调</param>
		/// <param name="clickRemoveEvent">踢出公会回调</param>
		/// <param name="clickQuitEvent">退出所在公会回调</param>
		public void SetData(AllianceMemberInfo guildInfo,
			AllianceInfo allianceInfo,
			Dictionary<string, UnityEngine.Object> resDict,
			Action<uint> clickEvent,
			Action<uint, string> clickLeaderTransferEvent = null,
			Action<uint, string> clickRemoveEvent = null,
			Action clickQuitEvent = null)
		{

			// All state is replaced on every call because the row object is reused for different
			// guilds as the list scrolls.
			m_guildId = guildInfo.m_guildId;
			m_allianceLeaderId = allianceInfo.m_basicInfo.m_leaderGuildId;
			m_onClickEvent = clickEvent;
			// These three callbacks default to null, so the matching click handlers check for null
			// before invoking.
			m_onClickLeaderTransferEvent = clickLeaderTransferEvent;
			m_onClickRemoveEvent = clickRemoveEvent;
			m_onClickQuitEvent = clickQuitEvent;

			// IsSelfGuild reads the player's guild through the player context, so it depends on
			// that context at this point.
			var isLeader = IsLeaderGuild();
			var isSelfGuild = IsSelfGuild();

			m_leaderIcon.SetActive(isLeader);
			// The leader's own row never offers transfer or remove; for other rows the
			// alliance-level permission check decides.
			m_leaderTransferBtn.gameObject.SetActive(!isLeader && AllianceHelper.CanOperateLeaderTransfer(allianceInfo));
			m_removeBtn.gameObject.SetActive(!isLeader && AllianceHelper.CanOperateMemberRemove(allianceInfo));
			// Quit appears only on the player's own guild, and not when that guild leads the
			// alliance.
			m_quitBtn.gameObject.SetActive(isSelfGuild && !isLeader && AllianceHelper.CanOperateJoinLeaveAlliance());

			// With code name "ABC" and name "Stars" this gives "[ABC]Stars"; the same string is
			// passed to the transfer and remove callbacks.
			m_guildNameStr = string.Format(GuildNameFormat, guildInfo.m_guildInfo.m_codeName, guildInfo.m_guildInfo.m_name);
			m_guildName.text = m_guildNameStr;
			m_memberCount.text = guildInfo.m_guildInfo.m_memberCount.ToString ();
			m_guildLogo.SetLogo(guildInfo.m_guildInfo.m_logoInfo, resDict, true);

			var languageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo ((int)guildInfo.m_guildInfo.m_languageType);
			// With no language config entry the text is cleared, so a recycled row does not keep
			// another guild's language.
			if (languageInfo != null) {
				m_regionName.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable (languageInfo.NameStrKey);
			} else {
				m_regionName.text = string.Empty;
			}

			var starField = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId (guildInfo.m_guildInfo.m_baseSolarSystem);
			var solarSystem = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo (guildInfo.m_guildInfo.m_baseSolarSystem);
			var starFieldName = StarMapUIHelper.GetStarfieldName (starField);
			var solarSystemName = StarMapUIHelper.GetSolarSystemName (solarSystem);
			// Stays 0 when there is no ProjectX player context, so the label still formats.
			int distance = 0;
			if (GetPlayerCtx () != null) {
				// Jump count from the player character's current solar system to the guild's base
				// solar system.
				distance = GetPlayerCtx ().GetGDBHelper ().CalcSolarSystemJumpDistance(GetPlayerCtx().GetLBCharacter().GetSolarSystemId(), guildInfo.m_guildInfo.m_baseSolarSystem);
			}
			var distanceInfo = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo), distance);
			// Gives "starfield-system (distance text)", where the distance text comes from a
			// string-table format filled with the jump count.
			m_baseLocationText.text = string.Format (StarNameFormat, starFieldName, solarSystemName, distanceInfo);
		}

		/// <summary>
		/// 是否是会长公会
		/// </summary>
		/// <returns></returns>
		bool IsLeaderGuild()
		{
			// Compares against the leader guild id from the AllianceInfo given to the latest
			// SetData.
			return m_guildId == m_allianceLeaderId;
		}

		/// <summary>
		/// 是否是自己的公会
		/// </summary>
		/// <returns></returns>
		bool IsSelfGuild()
		{
			var lbGuild = GetPlayerCtx ().GetLBGuild ();
			if (lbGuild != null) {
				// False when the player has no guild.
				return m_guildId == lbGuild.GetGuildId ();
			}
			return false;
		}

		void OnClick()
		{
			if (m_onClickEvent != null) {
				// Reports only the guild id, the value captured by the latest SetData.
				m_onClickEvent (m_guildId);
			}
		}

		void OnLeaderTransferClick()
		{
			if (m_onClickLeaderTransferEvent != null) {
				m_onClickLeaderTransferEvent (m_guildId, m_guildNameStr);
			}
		}

		void OnRemoveClick()
		{
			if (m_onClickRemoveEvent != null) {
				m_onClickRemoveEvent (m_guildId, m_guildNameStr);
			}
		}

		void OnQuitClick()
		{
			if (m_onClickQuitEvent != null) {
				m_onClickQuitEvent ();
			}
		}

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // The scroll controller raises this when the row needs fresh data; the owning list
            // subscribes here.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index lives on the scroll controller, not on this class.
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }

        /// <summary>
        /// 获取玩家上下文
        /// </summary>
        /// <returns></returns>
		ProjectXPlayerContext GetPlayerCtx()
		{
			// The `as` cast yields null when the current context is not a ProjectXPlayerContext.
			return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
		}
    }
}
