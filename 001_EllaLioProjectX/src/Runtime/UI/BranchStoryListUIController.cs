#if !HOTFIX_ENABLE

namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using UnityEngine;

    public class BranchStoryListUIController : UIControllerBase
    {
        [AutoBind("./Viewport/Content/StoryQuestGroup")]
        public GameObject CategoryGroupItem;
        [AutoBind("./Viewport/Content")] public Transform Content;
        public event Action<BranchStoryUITask.BranchStoryItemInfo> EventOnQuestItemClick;
        private BranchStoryListCategoryGroupUIController[] m_categoryGroupCtrlList = new BranchStoryListCategoryGroupUIController[5];

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            PrefabControllerCreater.CreateAllControllers(CategoryGroupItem);
        }

        public void CreateBranchStoryListUI(Dictionary<int, List<BranchStoryUITask.BranchStoryItemInfo>> branchStoryDict)
        {
            List<BranchStoryListCategoryGroupUIController> ctrlList = new List<BranchStoryListCategoryGroupUIController>();
            BranchStoryListCategoryGroupUIController ctrl =
                CategoryGroupItem.GetComponent<BranchStoryListCategoryGroupUIController>();
            ctrl.Init();
            ctrl.EventOnQuestItemClick += OnQuestItemClick;
            ctrlList.Add(ctrl);
            int count = branchStoryDict.Keys.Count - ctrlList.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject go = GameObject.Instantiate(CategoryGroupItem);
                go.transform.SetParent(Content, false);
                BranchStoryListCategoryGroupUIController puzzleCtrl =
                    go.GetComponent<BranchStoryListCategoryGroupUIController>();
                puzzleCtrl.Init();
                puzzleCtrl.EventOnQuestItemClick += OnQuestItemClick;
                ctrlList.Add(puzzleCtrl);
            }

            int categoryGroupIndex = 0;
            foreach (KeyValuePair<int, List<BranchStoryUITask.BranchStoryItemInfo>> kv in branchStoryDict)
            {
                m_categoryGroupCtrlList[kv.Key] = ctrlList[categoryGroupIndex];
                ctrlList[categoryGroupIndex].InitCategoryUI(kv.Key);
                ctrlList[categoryGroupIndex].CreateCategoryGroupUI(kv.Value);
                categoryGroupIndex++;
            }
        }

        public void UpdateQuestList(int selectBranchId,Dictionary<int, List<BranchStoryUITask.BranchStoryItemInfo>> branchStoryDict, bool isResetExpandState)
        {
            foreach (KeyValuePair<int,List<BranchStoryUITask.BranchStoryItemInfo>> kv in branchStoryDict)
            {
                m_categoryGroupCtrlList[kv.Key].UpdateQuestList(selectBranchId,kv.Key, kv.Value);
                if (isResetExpandState)
                {
                    m_categoryGroupCtrlList[kv.Key].ExpandCategoryRoot(false);
                }
            }
        }

        public void UpdateRedPoints(int selectBranchId,Dictionary<int, List<BranchStoryUITask.BranchStoryItemInfo>> branchStoryDict)
        {
            foreach (KeyValuePair<int,List<BranchStoryUITask.BranchStoryItemInfo>> kv in branchStoryDict)
            {
                m_categoryGroupCtrlList[kv.Key].UpdateRedPoints(selectBranchId,kv.Value);
            }
        }

        public void ResetListExpandState(BranchStoryUITask.BranchStoryItemInfo selectBranch)
        {
            foreach (BranchStoryListCategoryGroupUIController ctrl in m_categoryGroupCtrlList)
            {
                if (ctrl==null)
                    continue;
                if (ctrl.Category==selectBranch.m_category)
                {
                    ctrl.UpdateQuestItemSelectState(selectBranch.m_branchStoryConfId);
                    ctrl.ExpandCategoryRoot(true);
                }
                else
                {
                    ctrl.ExpandCategoryRoot(false);
                }
            }
        }

        void OnQuestItemClick(BranchStoryUITask.BranchStoryItemInfo itemInfo)
        {
            if (EventOnQuestItemClick!=null)
                EventOnQuestItemClick(itemInfo);
        }
    }
}
#endif
