/*
 * Controls one quest row in the branch story list. It switches a state controller among "NoQuest",
 * "HaveQuest" and "Accomplish" according to the story's state, and fills in the name, the progress
 * text and a red point. Selection changes made from code hold back the toggle handler with a flag,
 * so only a user turning the toggle on raises EventOnQuestItemClick, carrying the info stored by
 * the last UpdateQuestItem call. A parent subscribes either directly or through RegisterUIEvent.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BranchStoryListQuestItemUIController : UIControllerBase
    {
        public event Action<BranchStoryUITask.BranchStoryItemInfo> EventOnQuestItemClick;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx ItemToggle;
        [AutoBind("./QuestNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;
        [AutoBind("./JumpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemProcessText;
        [AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RedPoint;
        [AutoBind("./EmptyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EmptyText;

        /// <summary>
        /// Null until the first UpdateQuestItem call; this is the value sent with a click and
        /// returned by ItemInfo.
        /// </summary>
        private BranchStoryUITask.BranchStoryItemInfo m_currItemInfo;
        /// <summary>
        /// Lowered while code writes ItemToggle.isOn, so those writes do not count as user clicks.
        /// </summary>
        private bool m_isTriggerEvent = true;
        /// <summary>
        /// Marks that the toggle listener is attached, so RegisterUIEvent does not attach it a
        /// second time.
        /// </summary>
        private bool m_isInit;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            ItemToggle.onValueChanged.AddListener(OnToggleValueChange);
            m_isInit = true;
        }

        /// <summary>
        /// Calling this again swaps in the new callback instead of adding another one, because the
        /// event is reset to null before the subscription.
        /// </summary>
        public void RegisterUIEvent(Action<BranchStoryUITask.BranchStoryItemInfo> onItemClick)
        {
            //此事件只会由父Controller监听，所以先进行清除
            if (!m_isInit)
            {
                ItemToggle.onValueChanged.AddListener(OnToggleValueChange);
                m_isInit = true;
            }
            EventOnQuestItemClick = null;
            this.EventOnQuestItemClick += onItemClick;
        }

        public void UpdateQuestItem(BranchStoryUITask.BranchStoryItemInfo itemInfo, bool isSelect)
        {
            m_currItemInfo = itemInfo;

            // Locked states show only the name in EmptyText and no red point. Processing and
            // complete states show the name, a red point if the info flags one, and progress such
            // as "3/5". A state outside these cases still stores the info and selection but leaves
            // the visuals as they were.
            switch (itemInfo.m_state)
            {
                case BranchStoryUITask.BranchStoryState.UnOpen:
                case BranchStoryUITask.BranchStoryState.CanOpen:
                    ItemStateCtrl.SetToUIStateExtra("NoQuest", false, true, null);
                    EmptyText.text = itemInfo.m_name;
                    UnityUtil.SetGameObjectActive(RedPoint, false);
                    break;
                case BranchStoryUITask.BranchStoryState.PuzzleQuestProcessing:
                case BranchStoryUITask.BranchStoryState.RealQuestProcessing:
                    //已解锁但未完成显示进度
                    ItemStateCtrl.SetToUIStateExtra("HaveQuest", false, true, null);
                    UnityUtil.SetGameObjectActive(RedPoint, itemInfo.m_redPointTip);
                    ItemNameText.text = itemInfo.m_name;
                    ItemProcessText.text = string.Format("{0}/{1}", itemInfo.m_completedRealQuestCount, itemInfo.m_allRealQuestCount);
                    break;
                case BranchStoryUITask.BranchStoryState.Complete:
                    //完成显示已完成
                    ItemStateCtrl.SetToUIStateExtra("Accomplish", false, true, null);
                    UnityUtil.SetGameObjectActive(RedPoint, itemInfo.m_redPointTip);
                    ItemNameText.text = itemInfo.m_name;
                    ItemProcessText.text = string.Format("{0}/{1}", itemInfo.m_completedRealQuestCount, itemInfo.m_allRealQuestCount);
                    break;
            }
            // Sets selection silently; a row selected here raises no click event.
            m_isTriggerEvent = false;
            ItemToggle.isOn = isSelect;
            m_isTriggerEvent = true;
        }

        public void UpdateRedPoint(BranchStoryUITask.BranchStoryItemInfo itemInfo, bool isSelect)
        {
            // A selected row never shows its red point; an unselected row shows it only when the
            // info flags it.
            UnityUtil.SetGameObjectActive(RedPoint, !isSelect && itemInfo.m_redPointTip);
        }

        public void UpdateQuestItemSelectState(bool isSelect)
        {
            //isSelect为false时，自己不一定是被取消选择的目标（根据CategoryGroup调用时），所以不能写if (ItemToggle.isOn != isSelect)
            m_isTriggerEvent = false;
            ItemToggle.isOn = isSelect;
            m_isTriggerEvent = true;
        }

        /// <summary>
        /// Only a user turning the toggle on raises the event; turning it off is ignored.
        /// </summary>
        private void OnToggleValueChange(bool select)
        {
            if (!m_isTriggerEvent)
            {
                return;
            }
            if (select)
            {
                if (this.EventOnQuestItemClick != null)
                {
                    this.EventOnQuestItemClick(this.m_currItemInfo);
                }
            }
        }

        public BranchStoryUITask.BranchStoryItemInfo ItemInfo
        {
            get
            {
                return m_currItemInfo;
            }
        }
    }
}
