/*
 * Shows the guild staffing log in a pooled, recycling vertical scroll list, with one extra
 * trailing cell that offers to load more. OnBindFiledsCompleted must run first: it clones the item
 * prefab, makes the clone the pool's prefab and builds the pools, so every pooled item is wired in
 * OnMemberItemCreated. UpdateView stores the list and the has-more flag and refills the cells.
 * OnMemberItemFill then fills each cell from that stored list. Clicks on an item's get-more button
 * are forwarded through this controller's own EventOnGetMoreBtnClick.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildMemberStaffingLogController : UIControllerBase
	{
		private bool m_hasMoreLog;

		private List<GuildStaffingLogInfo> m_logList;

		[AutoBind("./PeopleGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemRoot;

		[AutoBind("./PeopleGroup/ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_content;

		[AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
		public LoopVerticalScrollRect m_loopScrollView;

		[AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
		public MarchingBytes.EasyObjectPool m_easyPool;

		[AutoBind("./Empty", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_empty;

		public event Action EventOnGetMoreBtnClick;

		protected override void OnBindFiledsCompleted()
		{
			AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
			GameObject assetInContainer = GetAssetInContainer<GameObject>("GuildMemerbStaffingLogItemPrefab");
			GameObject logItemTemplate = UnityEngine.Object.Instantiate(assetInContainer);
			logItemTemplate.transform.SetParent(m_itemRoot.transform, false);
			PrefabControllerCreater.CreateAllControllers(logItemTemplate);
			MarchingBytes.PoolInfo poolInfoByName = m_easyPool.GetPoolInfoByName("GuildMemerbStaffingLogItemPrefab");
			// The pool creates its items from this clone under m_itemRoot, and the clone already
			// has its controllers created.
			poolInfoByName.prefab = logItemTemplate;
			m_easyPool.EventOnPoolObjectCreated += OnMemberItemCreated;
			m_easyPool.CreatePools();
		}

		public void UpdateView(List<GuildStaffingLogInfo> logList, bool hasMore)
		{
			// The index of the first visible item is recorded so that the refill keeps the current
			// scroll position; it is 0 when no item is visible.
			GameObject firstGameObjectInViewRect = m_loopScrollView.GetFirstGameObjectInViewRect();
			ScrollItemBaseUIController scrollItemBaseUIController = ((null == firstGameObjectInViewRect) ? null : firstGameObjectInViewRect.GetComponent<ScrollItemBaseUIController>());
			int itemIndex = ((null == scrollItemBaseUIController) ? 0 : scrollItemBaseUIController.ItemIndex);
			m_logList = logList;
			m_hasMoreLog = hasMore;
			// One extra cell is added after the logs for the load-more or end marker. For example,
			// 5 logs give totalCount 6, and the cell at index 5 becomes the marker. An empty list
			// gives 0 cells, so no marker is shown either.
			m_loopScrollView.totalCount = ((logList.Count > 0) ? (logList.Count + 1) : 0);
			m_loopScrollView.RefillCells(itemIndex);
			// The empty-state object is shown only when the list has no entries.
			m_empty.SetActive(0 == logList.Count);
		}

		public UIProcess GetProcess(bool show, bool isImmediateComplete)
		{
			// Always returns null.
			return null;
		}

		private void OnMemberItemCreated(string poolName, GameObject item)
		{
			GuildMemberStaffingLogItemController logItemCtrl = item.GetComponent<GuildMemberStaffingLogItemController>();
			logItemCtrl.Init();
			logItemCtrl.RegisterItemNeedFillEvent(OnMemberItemFill);
			logItemCtrl.EventOnGetMoreBtnClick += OnGetMoreBtnClick;
		}

		private void OnMemberItemFill(UIControllerBase ctrl)
		{
			GuildMemberStaffingLogItemController guildMemberStaffingLogItemController = ctrl as GuildMemberStaffingLogItemController;
			int itemIndex = guildMemberStaffingLogItemController.GetItemIndex();
			// An index past the end of the list, which in practice is the trailing cell (index 5
			// of 5 logs), shows the marker. The same happens while m_logList is still null.
			if (m_logList != null && m_logList.Count > itemIndex)
			{
				guildMemberStaffingLogItemController.UpdateView(m_logList[itemIndex]);
			}
			else
			{
				guildMemberStaffingLogItemController.UpdateLast(m_hasMoreLog);
			}
			// The layout is rebuilt right away so the cell's size matches the text just set.
			LayoutRebuilder.ForceRebuildLayoutImmediate(m_loopScrollView.content);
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
