/*
 * Drives one pooled row of the staffing log list, which shows either a log entry or the trailing
 * load-more marker. OnBindFiledsCompleted caches the ScrollItemBaseUIController. Init and every
 * Register method use it, so binding must finish first. UpdateView turns a log into a title chosen
 * by log type, announcement text and an elapsed-time label, and shows the content group.
 * UpdateLast instead shows the load group in its "ToLoad" or "Empty" state. Because rows are
 * reused, each of these two methods sets the visibility of both groups. A click on the get-more
 * image is re-raised as EventOnGetMoreBtnClick for the list controller.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildMemberStaffingLogItemController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
	{
		public ScrollItemBaseUIController m_srollItem;

		[AutoBind("./ContentGroup/Title", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_title;

		[AutoBind("./ContentGroup/Content", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_content;

		[AutoBind("./ContentGroup/Time", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_time;

		[AutoBind("./ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_contentGroup;

		[AutoBind("./ToLoadGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_loadMore;

		[AutoBind("./ToLoadGroup/ToLoadImage", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_getMore;

		[AutoBind("./ToLoadGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_loadState;

		[AutoBind("./ContentGroup/Title", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_titleState;

		public event Action EventOnGetMoreBtnClick;

		protected override void OnBindFiledsCompleted()
		{
			AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
			m_srollItem = GetComponent<ScrollItemBaseUIController>();
		}

		public void Init()
		{
			// The listener is added once per pooled item, because the list controller calls Init
			// only when the pool creates the item.
			m_srollItem.Init(this, true);
			m_getMore.onClick.AddListener(OnGetMoreBtnClick);
		}

		public int GetItemIndex()
		{
			return m_srollItem.ItemIndex;
		}

		public void SetItemIndex(int index)
		{
			m_srollItem.ItemIndex = index;
		}

		public void UpdateView(GuildStaffingLogInfo log)
		{
			string empty = string.Empty;
			// Log types that share a meaning share a title: a confirmed join and an auto-add both
			// use the join string and the "Add" state, and leave and kick both use "Quit". Any
			// other type leaves the title empty and the title state unchanged.
			switch (log.m_type)
			{
			case GuildStaffingLogType.JobAppoint:
				empty = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StaffingLog_JobAppoint);
				m_titleState.SetToUIStateExtra("TakeOffice", false, true);
				break;
			case GuildStaffingLogType.MemberJoinConfirm:
			case GuildStaffingLogType.MemberAutoAdd:
				empty = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StaffingLog_Join);
				m_titleState.SetToUIStateExtra("Add", false, true);
				break;
			case GuildStaffingLogType.MemberLeave:
			case GuildStaffingLogType.MemberKick:
				empty = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StaffingLog_Leave);
				m_titleState.SetToUIStateExtra("Quit", false, true);
				break;
			case GuildStaffingLogType.JobFire:
				empty = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StaffingLog_JobFire);
				m_titleState.SetToUIStateExtra("RemoveOffic", false, true);
				break;
			default:
				break;
			}
			m_title.text = empty;
			// The body text is built from the log's template id and its format parameter list.
			m_content.text = ChatUIHelper.GetAnnouncementString(log.m_stringTemplateId, string.Empty, log.m_formatStrParamList);
			SetLogTime(log.m_time);
			// A reused row may last have been the trailing marker, so the load group is hidden and
			// the content group is shown again.
			m_loadMore.SetActive(false);
			m_contentGroup.SetActive(true);
		}

		public void UpdateLast(bool hasMore)
		{
			m_loadMore.SetActive(true);
			m_contentGroup.SetActive(false);
			// The has-more flag only chooses which state the load group shows.
			string toUserStateName = (hasMore ? "ToLoad" : "Empty");
			m_loadState.SetToUIStateExtra(toUserStateName, false, true);
		}

		public void RegisterItemClickEvent(Action<UIControllerBase> action)
		{
			m_srollItem.EventOnUIItemClick += action;
		}

		public void UnregisterItemClickEvent(Action<UIControllerBase> action)
		{
			m_srollItem.EventOnUIItemClick -= action;
		}

		private void SetLogTime(DateTime regTime)
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// If the context is not a ProjectXPlayerContext, m_time keeps whatever text the row
			// last showed.
			if (projectXPlayerContext != null)
			{
				// The elapsed time is measured against the server's current time, not the local
				// clock.
				TimeSpan timeSpan = projectXPlayerContext.GetCurrServerTime() - regTime;
				string timeSpanMaxUnitString = StringFormatUtil.GetTimeSpanMaxUnitString(timeSpan);
				string logTimeText;
				// An empty max-unit string gets the string-table "just" text instead of a relative
				// time.
				if (string.IsNullOrEmpty(timeSpanMaxUnitString))
				{
					string stringKeyInStringTableWithId = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_JustTime);
					logTimeText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringKeyInStringTableWithId);
				}
				else
				{
					string beforeStringKey = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Before);
					string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(beforeStringKey);
					// Otherwise the largest-unit span is followed directly by the table's "before"
					// text, with no separator.
					logTimeText = $"{timeSpanMaxUnitString}{stringInDefaultStringTable}";
				}
				m_time.text = logTimeText;
			}
		}

		public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
		{
			m_srollItem.EventOnUIItemNeedFill += action;
		}

		public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
		{
		}

		public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
		{
		}

		private void OnGetMoreBtnClick()
		{
			if (this.EventOnGetMoreBtnClick != null)
			{
				this.EventOnGetMoreBtnClick();
			}
		}
	}
}
