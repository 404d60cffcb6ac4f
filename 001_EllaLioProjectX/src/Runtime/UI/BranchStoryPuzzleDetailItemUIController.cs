#if !HOTFIX_ENABLE

namespace EllaLio.ProjectX.Runtime.UI
{
	using System;
	using EllaLio.ZendaNex.Runtime.Prefab;
	using EllaLio.ZendaNex.Runtime.UI;
	using EllaLio.ConfigData;
	using UnityEngine;
	using UnityEngine.UI;

	public class BranchStoryPuzzleDetailItemUIController : UIControllerBase
	{
		private bool m_isInit = false;
		private bool m_isExpand = false;

		[AutoBind("./ThreadText")] public Text QuestDescText;
		[AutoBind("./FinishGroup/Image/SiteText")] public Text CompleteDescText;
		[AutoBind("./ThreadTitleImage/ArrowUpImage")] public Image ArrowUpImage;
		[AutoBind("./ThreadTitleImage/ArrowDownImage")] public Image ArrowDownImage;
		[AutoBind("./ThreadTitleImage/FinishImage")] public Image FinishImage;
		[AutoBind("./ThreadTitleImage/FinishText")] public Text FinishText;
		[AutoBind("./ThreadTitleImage/InfoButton")] public ButtonEx ShowTipButton;
		[AutoBind("./ThreadTitleImage/BranchDetailInfoPanelDummy")] public GameObject TipDummy;
		[AutoBind("./FinishGroup")] public GameObject FinishGroup;
		[AutoBind(".")]
		public CommonUIStateController ItemUIStateCtrl;
		public event Action<Vector3> EventOnShowTipButtonClick;
		private BranchStoryUITask.BranchStorySubQuestInfo m_currItemInfo = null;

		public void Init()
		{
			if (!m_isInit)
			{
				ShowTipButton.onClick.AddListener(OnShowTipButtonClick);
				m_isInit = true;
			}
		}

		public void UpdatePuzzleQuestDetailInfo(BranchStoryUITask.BranchStorySubQuestInfo puzzleQuestInfo)
		{
			m_currItemInfo = puzzleQuestInfo;
			QuestDescText.text = puzzleQuestInfo.m_questDesc;
			CompleteDescText.text = puzzleQuestInfo.m_completeDesc;
			UnityUtil.SetGameObjectActive(FinishImage.gameObject, puzzleQuestInfo.m_isComplete);
			UnityUtil.SetGameObjectActive(FinishText.gameObject, puzzleQuestInfo.m_isComplete);
			UnityUtil.SetGameObjectActive(FinishGroup.gameObject, puzzleQuestInfo.m_isComplete);
			ExpandDetailPanel4Item(true);
			UnityUtil.SetGameObjectActive(ItemUIStateCtrl.gameObject, false);
		}

		public CommonUIStateEffectProcess GetItemUIProcess(bool isQuestComplete, bool isImmediate)
		{
			var effectInfo = new UIPlayingEffectInfo(ItemUIStateCtrl, isQuestComplete ? "ShowFinishGroup" : "ShowUnfinished", isImmediate, true);
			return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
		}

		private void OnShowTipButtonClick()
		{
			if (EventOnShowTipButtonClick != null)
				EventOnShowTipButtonClick(TipDummy.transform.position);
		}

		private void ExpandDetailPanel4Item(bool show)
		{
			UnityUtil.SetGameObjectActive(ArrowUpImage.gameObject, false);
			UnityUtil.SetGameObjectActive(ArrowDownImage.gameObject, false);
			UnityUtil.SetGameObjectActive(QuestDescText.gameObject, show);
			UnityUtil.SetGameObjectActive(FinishGroup, show && m_currItemInfo.m_isComplete);
		}

		public BranchStoryUITask.BranchStorySubQuestInfo CurrItemInfo
		{
			get
			{
				return m_currItemInfo;
			}
		}
	}
}
#endif
