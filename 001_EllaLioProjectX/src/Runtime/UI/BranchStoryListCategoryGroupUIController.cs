/*
 * Controls one collapsible category in the branch story list: a header toggle that expands or
 * collapses the group, and a pool of quest row controllers under it. At bind time the QuestItem
 * template becomes the first pooled row. CreateCategoryGroupUI clones the template until the pool
 * is as large as a given list, and UpdateQuestList fills the first N rows and hides the others.
 * ExpandCategoryRoot shows or hides those N rows, using the m_isExpand and m_branchStoryCount
 * values it shares with UpdateQuestList. Row clicks bubble up through EventOnQuestItemClick.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BranchStoryListCategoryGroupUIController : UIControllerBase
    {
        public event Action<BranchStoryUITask.BranchStoryItemInfo> EventOnQuestItemClick;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx CategoryToggle;
        [AutoBind("./CategoryTitle/ArrowImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image DownImage;
        [AutoBind("./CategoryTitle/ArrowImage2", AutoBindAttribute.InitState.NotInit, false)]
        public Image UpImage;
        [AutoBind("./CategoryTitle/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CategoryNameText;
        [AutoBind("./QuestListItemPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestItem;

        /// <summary>
        /// Cleared while code sets CategoryToggle.isOn, so the toggle's own handler does not flip
        /// the expand state a second time.
        /// </summary>
        private bool m_isTriggerToggleEvent = true;
        /// <summary>
        /// Set once the toggle listener has been added, whether by the bind hook or by Init, so the
        /// listener is never added twice.
        /// </summary>
        private bool m_isInit;
        private bool m_isExpand;
        private int m_category;
        /// <summary>
        /// 对应的故事线数量
        /// </summary>
        private int m_branchStoryCount;

        /// <summary>
        /// Row pool that only ever grows; entry 0 is the QuestItem template object itself, and the
        /// other entries are clones of it.
        /// </summary>
        private List<BranchStoryListQuestItemUIController> m_questItemCtrlList = new List<BranchStoryListQuestItemUIController>();

        /// <summary>
        /// The template row is subscribed directly through its event and then hidden; later clones
        /// are wired through RegisterUIEvent instead.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            CategoryToggle.onValueChanged.AddListener(OnCategoryToggleValueChange);

            //动态绑定QuestItem
            PrefabControllerCreater.CreateAllControllers(QuestItem);
            var qusetItem = QuestItem.GetComponent<BranchStoryListQuestItemUIController>();
            qusetItem.EventOnQuestItemClick += OnQuestItemClick;
            m_questItemCtrlList.Add(qusetItem);
            UnityUtil.SetGameObjectActive(qusetItem.gameObject, false);
            m_isInit = true;
        }

        /// <summary>
        /// Adds the toggle listener only when the bind hook has not already done so.
        /// </summary>
        public void Init()
        {
            //此处可能重复调用，所以加一个标记处理
            if (!m_isInit)
            {
                CategoryToggle.onValueChanged.AddListener(OnCategoryToggleValueChange);
                m_isInit = true;
            }
        }

        /// <summary>
        /// 创建CategoryGroup，用于数量大于已创建的Item数量时
        /// </summary>
        /// <param name="questList"></param>
        public void CreateCategoryGroupUI(List<BranchStoryUITask.BranchStoryItemInfo> questList)
        {
            // Grows the pool but never shrinks it. For example, a pool of 1 and a list of 4
            // creates 3 clones; a list of 4 or fewer against a pool of 4 creates none.
            if (m_questItemCtrlList.Count < questList.Count)
            {
                int createCount = questList.Count - m_questItemCtrlList.Count;
                for (int i = 0; i < createCount; ++i)
                {
                    var questItem = GameObject.Instantiate(QuestItem);
                    // Passing false for worldPositionStays keeps the clone's local layout values
                    // under this group's transform.
                    questItem.transform.SetParent(this.transform, false);
                    var questItemUICtrl = questItem.GetComponent<BranchStoryListQuestItemUIController>();
                    // RegisterUIEvent drops any earlier subscriber on the clone before adding this
                    // handler, so each row reports to this group only once.
                    questItemUICtrl.RegisterUIEvent(OnQuestItemClick);
                    m_questItemCtrlList.Add(questItemUICtrl);
                    UnityUtil.SetGameObjectActive(questItemUICtrl.gameObject, false);
                }
            }
        }
        /// <summary>
        /// 更新Category UI信息
        /// </summary>
        /// <param name="category"></param>
        public void InitCategoryUI(int category)
        {
            var configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryCategoryInfo(category);
            // The header shows the string-table text for the category config's name key.
            CategoryNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configData.NameStrKey);
        }

        /// <summary>
        /// Requires a pool at least as large as questList, so call CreateCategoryGroupUI first. The
        /// first loop gives data to the first N rows and hides the rest, and a row counts as
        /// selected when its config id equals selectBranchId. For example, a pool of 4 and a list
        /// of 2 updates rows 0 and 1 and hides rows 2 and 3.
        /// </summary>
        public void UpdateQuestList(int selectBranchId, int category, List<BranchStoryUITask.BranchStoryItemInfo> questList)
        {
            m_branchStoryCount = questList.Count;
            m_category = category;
            //去除掉多余的和缺少的
            for (int i = 0; i < m_questItemCtrlList.Count; ++i)
            {
                if (i < m_branchStoryCount)
                {
                    m_questItemCtrlList[i].UpdateQuestItem(questList[i], questList[i].m_branchStoryConfId == selectBranchId);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(m_questItemCtrlList[i].gameObject, false);
                }
            }

            // The filled rows follow the current expand state, so a collapsed group stays
            // collapsed after new data arrives.
            for (int i = 0; i < m_branchStoryCount; ++i)
            {
                UnityUtil.SetGameObjectActive(m_questItemCtrlList[i].gameObject, m_isExpand);
            }
        }

        /// <summary>
        /// Indexes the pool by list position, so it has the same pool-size precondition as
        /// UpdateQuestList.
        /// </summary>
        public void UpdateRedPoints(int selectBranchId, List<BranchStoryUITask.BranchStoryItemInfo> questList)
        {
            for (int i = 0; i < questList.Count; ++i)
            {
                m_questItemCtrlList[i].UpdateRedPoint(questList[i], questList[i].m_branchStoryConfId == selectBranchId);
            }
        }
        /// <summary>
        /// 展开分类的界面
        /// </summary>
        /// <param name="expand"></param>
        public void ExpandCategoryRoot(bool expand)
        {
            // Raises the flag around the isOn assignment so that setting the toggle from code does
            // not re-enter OnCategoryToggleValueChange.
            m_isExpand = expand;
            m_isTriggerToggleEvent = false;
            CategoryToggle.isOn = m_isExpand;
            m_isTriggerToggleEvent = true;

            UnityUtil.SetGameObjectActive(UpImage.gameObject, m_isExpand);
            UnityUtil.SetGameObjectActive(DownImage.gameObject, !m_isExpand);
            // Only the first m_branchStoryCount rows are touched, so spare pooled rows stay hidden
            // when the group expands.
            for (int i = 0; i < m_branchStoryCount; ++i)
            {
                UnityUtil.SetGameObjectActive(m_questItemCtrlList[i].gameObject, m_isExpand);
            }
        }

        /// <summary>
        /// 当前分支剧情可能不属于这个分组，更新这个分组中的故事选中状态
        /// </summary>
        /// <param name="selectQuestId"></param>
        public void UpdateQuestItemSelectState(int selectQuestId)
        {
            // Walks the whole pool, including hidden rows; any row whose info is null or has a
            // different id is deselected.
            foreach(var item in m_questItemCtrlList)
            {
                item.UpdateQuestItemSelectState(item.ItemInfo != null && item.ItemInfo.m_branchStoryConfId == selectQuestId);
            }
        }

        /// <summary>
        /// Ignores the value it receives and inverts the stored state, so each user click on the
        /// header alternates between expanded and collapsed.
        /// </summary>
        private void OnCategoryToggleValueChange(bool select)
        {
            if (m_isTriggerToggleEvent)
            {
                ExpandCategoryRoot(!m_isExpand);
            }
        }

        private void OnQuestItemClick(BranchStoryUITask.BranchStoryItemInfo itemInfo)
        {
            if (this.EventOnQuestItemClick != null)
            {
                this.EventOnQuestItemClick(itemInfo);
            }
        }

        /// <summary>
        /// Returns the category last passed to UpdateQuestList; InitCategoryUI does not set it.
        /// </summary>
        public int Category
        {
            get
            {
                return m_category;
            }
        }
    }
}
