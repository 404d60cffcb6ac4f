#if !HOTFIX_ENABLE

namespace EllaLio.ProjectX.Runtime.UI
{
	using System;
	using System.Collections.Generic;
	using EllaLio.ZendaNex.Runtime.Prefab;
	using EllaLio.ZendaNex.Runtime.UI;
	using UnityEngine;
	using UnityEngine.UI;

	public class BranchStoryPuzzleDetailUIController : UIControllerBase
	{
		[AutoBind("./Viewport/Content/ThreadGroup")]
		public GameObject PuzzleQuestItem;
		[AutoBind(".")]
		public ScrollRect	ScrollView;
		List<BranchStoryPuzzleDetailItemUIController> m_puzzleQuestItemDetailCtrlList = new List<BranchStoryPuzzleDetailItemUIController>();
		private DateTime m_setScrollViewEndTime = DateTime.MaxValue;

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			PrefabControllerCreater.CreateAllControllers(	PuzzleQuestItem);
			BranchStoryPuzzleDetailItemUIController puzzleDetailCtrl = PuzzleQuestItem.GetComponent<BranchStoryPuzzleDetailItemUIController>();
			UnityUtil.SetGameObjectActive(puzzleDetailCtrl.gameObject, false);
		}

		public void UpdatePuzzleQuestListDetailInfo(BranchStoryUITask.BranchStoryItemInfo branchStoryInfo, bool isResetExpandState)
		{
			List<BranchStoryUITask.BranchStorySubQuestInfo> showList = new List<BranchStoryUITask.BranchStorySubQuestInfo>();
			foreach (BranchStoryUITask.BranchStorySubQuestInfo info in branchStoryInfo.m_subQuestList)
			{
				if (info.m_isPuzzle)
				{
					showList.Add(info);
					if (!info.m_isComplete)
						break;
				}
			}

			if (m_puzzleQuestItemDetailCtrlList.Count < showList.Count)
			{
				int count = showList.Count - m_puzzleQuestItemDetailCtrlList.Count;
				for (int i = 0; i < count; i++)
				{
					GameObject go = GameObject.Instantiate(PuzzleQuestItem);
					go.transform.SetParent(PuzzleQuestItem.transform.parent, false);
					BranchStoryPuzzleDetailItemUIController puzzleCtrl = go.GetComponent<BranchStoryPuzzleDetailItemUIController>();
					puzzleCtrl.Init();
					puzzleCtrl.EventOnShowTipButtonClick += OnItemShowTipButtonClick;
					m_puzzleQuestItemDetailCtrlList.Add(puzzleCtrl);
				}
			}

			for (int i = 0; i < m_puzzleQuestItemDetailCtrlList.Count; i++)
			{
				if (i < showList.Count)
				{
					m_puzzleQuestItemDetailCtrlList[i].UpdatePuzzleQuestDetailInfo(showList[i]);
				}
				UnityUtil.SetGameObjectActive(m_puzzleQuestItemDetailCtrlList[i].gameObject, false);
			}

			if (isResetExpandState)
			{
				SetScrollViewToEnd();
			}
		}

		public void SetScrollViewToEnd()
		{
			ScrollView.normalizedPosition = new UnityEngine.Vector2(0, 0);
		}

		public CommonUIStateEffectProcess GetPuzzleQuestListShowUIProcess(List<BranchStoryUITask.BranchStorySubQuestInfo> questList,int endShowQuestId)
		{
			var rootProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[] { });

			var serialProcess1 = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { });
			var serialProcess2 = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[] { });
			
			int showIndex = 0;
			foreach (BranchStoryUITask.BranchStorySubQuestInfo info in questList)
			{
				BranchStoryPuzzleDetailItemUIController ctrl = GetDestItemCtrl(info.m_confId);
				if (ctrl != null)
				{
					var uiProcess = ctrl.GetItemUIProcess(info.m_isComplete, info.m_isAnimPlayed);
					if (info.m_isAnimPlayed)
					{
						if (info.m_confId == endShowQuestId || info.m_confId==questList[questList.Count-1].m_confId)
						{
							uiProcess.DebugOnEnd = SetScrollViewEnd;
						}
						serialProcess1.AddChild(uiProcess);
					}
					else
					{
						uiProcess.DebugOnEnd = SetScrollViewEnd;
						serialProcess2.AddChild(uiProcess);
					}
				}
				if (endShowQuestId == info.m_confId)
					break;
			}
			rootProcess.AddChild(serialProcess1);
			rootProcess.AddChild(serialProcess2);
			return rootProcess;
		}

		protected void Update()
		{
			if (m_setScrollViewEndTime < DateTime.Now)
			{
				SetScrollViewToEnd();
				m_setScrollViewEndTime = DateTime.MaxValue;
			}
		}

		protected BranchStoryPuzzleDetailItemUIController GetDestItemCtrl(int puzzleQuestId)
		{
			foreach (BranchStoryPuzzleDetailItemUIController item in m_puzzleQuestItemDetailCtrlList)
			{
				if (item==null || item.CurrItemInfo == null)
					continue;
				if (puzzleQuestId == item.CurrItemInfo.m_confId)
				{
					return item;
				}
			}
			return null;
		}

		private void SetScrollViewEnd()
		{
			m_setScrollViewEndTime = DateTime.Now.AddMilliseconds(50);
		}

		void OnItemShowTipButtonClick(UnityEngine.Vector3 pos)
		{
			if (EventOnItemShowTipButtonClick!=null)
				EventOnItemShowTipButtonClick(pos);
		}

		public event Action<UnityEngine.Vector3> EventOnItemShowTipButtonClick;
	}
}
#endif
