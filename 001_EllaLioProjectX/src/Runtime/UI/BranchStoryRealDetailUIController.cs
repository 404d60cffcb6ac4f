/*
 * Lists the visible sub-quests of a branch story as rows cloned from a template row, drives a
 * reward panel, and builds the process that animates the rows. OnBindFiledsCompleted prepares the
 * reward controller and the template row. UpdateRealQuestListDetailInfo filters the quests, grows
 * the row pool, fills the rows and hides them all. GetRealQuestListShowUIProcess then chains each
 * row's state effect. Row and reward events are forwarded to this controller's own events.
 * Scrolling to the end after a row's effect finishes is deferred by about 50 ms through Update.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using ScrollView = UnityEngine.UI.ScrollRect;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BranchStoryRealDetailUIController : UIControllerBase
    {
        
        /// <summary>
        /// The template row is itself pool entry 0, and every clone is parented beside it.
        /// </summary>
        [AutoBind("./Viewport/Content/PlotGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RealQuestItem;

        [AutoBindWithParent("../AwardGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RewardPanel;
        
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollView ScrollView;
        
        /// <summary>
        /// Assigned in OnBindFiledsCompleted. Every method except EnableRewardPanel uses it without
        /// a null check.
        /// </summary>
        private BranchStoryRewardListUIController m_rewardCtrl;

        public event Action<int, QuestRewardInfo> EventOnRewardItemClick;
        public event Action<BranchStoryUITask.BranchStorySubQuestInfo> EventOnQuestGalaxyButtonClick;
        public event Action<BranchStoryUITask.BranchStorySubQuestInfo> EventOnStrkeButtonClick;//追踪设置
        /// <summary>
        /// Index i displays showQuestList[i]. The pool only ever grows, and extra rows are hidden
        /// rather than destroyed.
        /// </summary>
        private List<BranchStoryRealDetailItemUIController> m_branchStoryRealItemCtrlList = new List<BranchStoryRealDetailItemUIController>();

        /// <summary>
        /// Controllers must be created on RewardPanel and RealQuestItem before GetComponent can
        /// return them. The template is then initialised, subscribed, pooled as entry 0 and hidden.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            PrefabControllerCreater.CreateAllControllers(this.RewardPanel);
            m_rewardCtrl = RewardPanel.GetComponent<BranchStoryRewardListUIController>();
            m_rewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
            m_rewardCtrl.EventOnStrikeButtonClick += OnStrikeButtonClick;
            UnityUtil.SetGameObjectActive(m_rewardCtrl.gameObject, false);

            PrefabControllerCreater.CreateAllControllers(this.RealQuestItem);
            var realQuestCtrl = this.RealQuestItem.GetComponent<BranchStoryRealDetailItemUIController>();
            
            realQuestCtrl.Init();
            realQuestCtrl.EventOnQuestGalaxyButtonClick += OnQuestGalaxyButtonClick;
            m_branchStoryRealItemCtrlList.Add(realQuestCtrl);
            UnityUtil.SetGameObjectActive(this.RealQuestItem.gameObject, false);
        }

        public void UpdateRealQuestListDetailInfo(string categoryStr, List<BranchStoryUITask.BranchStorySubQuestInfo> subQuestList, Dictionary<string, UnityEngine.Object> resDict, bool isAllComplete,  bool resetExpandState)
        {
            // Keeps non-puzzle quests up to and including the first incomplete one. For example,
            // [A done, P puzzle, B open, C] becomes [A, B].
            List<BranchStoryUITask.BranchStorySubQuestInfo> showQuestList = new List<BranchStoryUITask.BranchStorySubQuestInfo>();
            foreach (var item in subQuestList)
            {
                //只显示正常任务
                if (item.m_isPuzzle == false)
                {
                    showQuestList.Add(item);

                    //如果当前任务未完成，后续任务不添加UI
                    if (item.m_isComplete == false)
                    {
                        break;
                    }
                }
            }

            // Clones only the shortfall: with a pool of 1 and 3 quests to show, 2 rows are
            // instantiated.
            if (m_branchStoryRealItemCtrlList.Count < showQuestList.Count)
            {
                var count2Instantiate = showQuestList.Count - m_branchStoryRealItemCtrlList.Count;
                // 根据显示的个数进行实例化
                for (int i = 0; i < count2Instantiate; ++i)
                {
                    var question = UnityEngine.Object.Instantiate(this.RealQuestItem);
                    // Passing false keeps the clone's local layout values under the shared parent.
                    question.transform.SetParent(this.RealQuestItem.transform.parent, false);
                    
                    var realQuestItemCtrl = question.GetComponent<BranchStoryRealDetailItemUIController>();
                    realQuestItemCtrl.Init();
                    realQuestItemCtrl.EventOnQuestGalaxyButtonClick += OnQuestGalaxyButtonClick;
                    m_branchStoryRealItemCtrlList.Add(realQuestItemCtrl);
                }
            }

            // Rows past showQuestList keep their old CurrItemInfo, so GetDestItemCtrl can still
            // match them.
            for (int i = 0; i < this.m_branchStoryRealItemCtrlList.Count; ++i)
            {
                if (i < showQuestList.Count)
                {
                    var realQuestItemCtrl = this.m_branchStoryRealItemCtrlList[i];
                    BranchStoryUITask.BranchStorySubQuestInfo questInfo = showQuestList[i];
                    
                    realQuestItemCtrl.UpdateRealQuestItemDetailInfo(categoryStr, questInfo, resDict, resetExpandState);
                }
                
                //先全部隐藏，动画播放时再显示
                UnityUtil.SetGameObjectActive(this.m_branchStoryRealItemCtrlList[i].gameObject, false);
            }
            
            //scrollview 到底部
            if (resetExpandState)
            {
                SetScrollViewToEnd();
            }
            
            //奖励
            m_rewardCtrl.UpdateRewardList(showQuestList[showQuestList.Count-1], subQuestList[subQuestList.Count-1], isAllComplete,resDict);
            // Puts the reward list at normalized (0,0), the same position as
            // SetRewardScrollViewToStart.
            if (resetExpandState)
            {
                m_rewardCtrl.ScrollView.normalizedPosition = new Vector2(0,0);
            }
            
        }
        
        /// <summary>
        /// In a ScrollRect, (0,0) is the bottom-left, so a vertical list shows its last rows.
        /// </summary>
        public void SetScrollViewToEnd()
        {
            this.ScrollView.normalizedPosition = new Vector2(0,0);
        }
        
        /// <summary>
        /// Uses the same (0,0) as the quest list. That is the horizontal start and the vertical
        /// bottom.
        /// </summary>
        public void SetRewardScrollViewToStart()
        {
            m_rewardCtrl.ScrollView.normalizedPosition = new Vector2(0,0);
        }
        
        
        //获取星系列表中的动画播放流程
        //从开始播放的地方开始，往后播放
        public CommonUIStateEffectProcess GetRealQuestListShowUIProcess(List<BranchStoryUITask.BranchStorySubQuestInfo> questList, int endShowQuestId)
        {
            // The serial root first runs all already-played rows in parallel, then the unplayed
            // rows one after another.
            var resProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            var childProcessItemShowInAnimAfterPlayed = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            var childProcessItemShowInAnimNotPlayed = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            
            foreach (var item in questList)
            {
                // Quests without a matching row, such as puzzles or quests after the first
                // incomplete one, add no effect but can still trigger the break.
                var content = this.GetDestItemCtrl(item.m_confId);
                if (content != null)
                {
                    // Already-played rows get isImmediate true, so they jump straight to their
                    // state.
                    var process = content.GetItemUIProcess(item.m_isComplete, item.m_isAnimPlayed);

                    //根据每个content是否播放进来的动画，决定放到不同的组合流
                    if (item.m_isAnimPlayed)
                    {
                        //已播放的，并行放，最后一个set end触发
                        if (item.m_confId == endShowQuestId || item.m_confId == questList[questList.Count-1].m_confId)
                        {
                            process.DebugOnEnd = SetScrollViewEnd;
                        }
                        childProcessItemShowInAnimAfterPlayed.AddChild(process);
                    }
                    else
                    {
                        //未播放的，链式串行放, set end触发
                        process.DebugOnEnd = SetScrollViewEnd;
                        childProcessItemShowInAnimNotPlayed.AddChild(process);
                    }
                }

                // endShowQuestId is inclusive. If it never matches, the whole list is processed.
                if (endShowQuestId == item.m_confId)
                {
                    break;
                }
            }

            resProcess.AddChild(childProcessItemShowInAnimAfterPlayed);
            resProcess.AddChild(childProcessItemShowInAnimNotPlayed);
            
            return resProcess;
        }
        
        
        /// <summary>
        /// Linear search by config id that skips null or unfilled rows and returns the first match,
        /// or null.
        /// </summary>
        protected BranchStoryRealDetailItemUIController GetDestItemCtrl(int puzzleQuestId)
        {
            foreach (var ctrl in m_branchStoryRealItemCtrlList)
            {
                if (ctrl == null || ctrl.CurrItemInfo == null)
                { 
                    continue;  
                }

                if (puzzleQuestId == ctrl.CurrItemInfo.m_confId)
                {
                    return ctrl;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Tolerates being called before OnBindFiledsCompleted has assigned the reward controller.
        /// </summary>
        public void EnableRewardPanel(bool show)
        {
            if (this.m_rewardCtrl != null)
            {
                UnityUtil.SetGameObjectActive(this.m_rewardCtrl.gameObject, show);
            }
        }

        /// <summary>
        /// Delegates directly to the reward list, which resolves the index.
        /// </summary>
        public void GetSimpleInfoPosition(int itemIndex, out Vector3 pos, out ItemSimpleInfoUITask.PositionType type)
        {
            m_rewardCtrl.GetSimpleInfoPosition(itemIndex, out pos, out type);
        }

        /// <summary>
        /// Forwards reward clicks only when this controller has subscribers.
        /// </summary>
        private void OnRewardItemClick(int index, QuestRewardInfo rewardInfo)
        {
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(index, rewardInfo);
            }
        }

        /// <summary>
        /// Forwards the reward panel's strike click only when this controller has subscribers.
        /// </summary>
        private void OnStrikeButtonClick(BranchStoryUITask.BranchStorySubQuestInfo questInfo)
        {
            if (EventOnStrkeButtonClick != null) {
                EventOnStrkeButtonClick(questInfo);
            }
        }

        /// <summary>
        /// Forwards galaxy clicks from any pooled row, including clones subscribed in
        /// UpdateRealQuestListDetailInfo.
        /// </summary>
        private void OnQuestGalaxyButtonClick(BranchStoryUITask.BranchStorySubQuestInfo questInfo)
        {
            if (EventOnQuestGalaxyButtonClick != null) {
                EventOnQuestGalaxyButtonClick(questInfo);
            }
        }
        
        /// <summary>
        /// DateTime.MaxValue means no scroll is pending.
        /// </summary>
        private DateTime m_setScrollViewEndTime = DateTime.MaxValue;

        /// <summary>
        /// Polled every frame against wall-clock DateTime.Now. Once the deadline passes, it scrolls
        /// once and clears the deadline.
        /// </summary>
        protected void Update()
        {
            if (m_setScrollViewEndTime < DateTime.Now) {
                SetScrollViewToEnd();
                m_setScrollViewEndTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Each call overwrites the deadline. If callbacks arrive less than 50 ms apart, only one
        /// scroll happens, after the last of them.
        /// </summary>
        private void SetScrollViewEnd()
        {
            
            m_setScrollViewEndTime = System.DateTime.Now.AddMilliseconds(50);
        }

    }
}
