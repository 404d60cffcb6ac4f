/*
 * Shows one sub-quest row of a branch story: its number, category, name, two descriptions,
 * background sprite, an "underway"/"Finish" state, and a solar-system jump label. Init must run
 * once before use; it wires the expand toggle and the jump button. UpdateRealQuestItemDetailInfo
 * fills the row and stores the quest info, which the expand logic, the jump event and CurrItemInfo
 * read back later. The jump label comes from the player's first processing quest with the same
 * config id. GetItemUIProcess builds an effect process that plays the row's state.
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
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using Object = System.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BranchStoryRealDetailItemUIController : UIControllerBase
    {
        /// <summary>
        /// The button and the text are bound to the same NameAndJumpText node, so hiding the text's
        /// GameObject also hides the clickable jump button.
        /// </summary>
        [AutoBind("./PlotTitleGroup/NameAndJumpText", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CompleteGalaxyButton;

        [AutoBind("./PlotTitleGroup/NameAndJumpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CompleteGalaxyText;

        [AutoBind("./StoryText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CompleteDescText;

        [AutoBind("./PlotTitleGroup/TypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TypeText;

        [AutoBind("./PlotTitleGroup/PlotNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestNameText;

        [AutoBind("./PlotTitleGroup/PlotNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PartNumText;

        [AutoBind("./PlotTitleGroup/PlotText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestDescText;

        /// <summary>
        /// Bound to ".", the row's own root, so deactivating ItemStateCtrl.gameObject hides the
        /// whole row.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;

        [AutoBind("./PlotTitleGroup/PutAndDownGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ExpandStateCtrl;

        [AutoBind("./PlotTitleGroup/PutAndDownGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShowDetailButton;

        [AutoBind("./PlotTitleGroup/PlotBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BgImage;

        /// <summary>
        /// Guards Init so the click listeners are added only once, even if Init is called
        /// repeatedly.
        /// </summary>
        private bool m_isInit = false;
        private bool m_isExpand = false;
        /// <summary>
        /// Null until the first update; ExpandRealQuestDetail4Item treats null as "not complete".
        /// </summary>
        private BranchStoryUITask.BranchStorySubQuestInfo m_currRealQuestInfo;
        public event Action<BranchStoryUITask.BranchStorySubQuestInfo> EventOnQuestGalaxyButtonClick;
        
        /// <summary>
        /// The collapse runs before any quest info is stored, so the story text starts hidden and
        /// the expand state starts at "Down".
        /// </summary>
        public void Init()
        {
            if (m_isInit == false)
            {
                ShowDetailButton.onClick.AddListener(OnShowDetialButtonClick);
                CompleteGalaxyButton.onClick.AddListener(OnCompleteGalaxyButtonClick);
                this.ExpandRealQuestDetail4Item(false);
                m_isInit = true;
            }
        }
        
        /// <summary>
        /// resetExpandState collapses only completed quests; an unfinished row keeps its current
        /// expand state. The index is zero-based, so m_index 0 is shown as "1".
        /// </summary>
        public void UpdateRealQuestItemDetailInfo(string categoryStr, BranchStoryUITask.BranchStorySubQuestInfo questInfo, Dictionary<string, UnityEngine.Object> resDict,  bool resetExpandState = false)
        {
            m_currRealQuestInfo = questInfo;
            
            // 序号
            PartNumText.text = (questInfo.m_index + 1).ToString();
            
            // 类型: 如任务、剧情
            TypeText.text = categoryStr;
            // 任务名字符串
            QuestNameText.text = questInfo.m_name;
            // 左侧的详细描述
            QuestDescText.text = questInfo.m_questDesc;
            // 右侧的故事描述
            CompleteDescText.text = questInfo.m_completeDesc;
            // 背景图
            BgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, questInfo.m_bgResPath);
            
            // 组件状态机的切换
            if (questInfo.m_isComplete == false)
            {
                // An unfinished quest's story text is forced hidden, even if the row is currently
                // expanded.
                ItemStateCtrl.SetToUIStateExtra("underway", true, true);
                UnityUtil.SetGameObjectActive(this.CompleteDescText.gameObject, false);
            }
            else
            {
                ItemStateCtrl.SetToUIStateExtra("Finish", true, true);
            }

            // 星系跳转相关
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // When no processing quest has this config id, the jump label is hidden. Otherwise it
            // reads "{solar system name}-{jump count}".
            var quest = playerCtx.GetLBQuest().GetFirstProcessingQuestByConfigId(questInfo.m_confId);
            if (quest != null)
            {
                var system = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(quest.GetCompleteSolarSystemId());
                CompleteGalaxyText.text = String.Format("{0}-{1}", StarMapUIHelper.GetSolarSystemName(system), QuestUIHelper.GetJumpCountForAcceptQuest(quest));
            
                // The label is shown only while the sub-quest is not complete.
                UnityUtil.SetGameObjectActive(this.CompleteGalaxyText.gameObject, !questInfo.m_isComplete);
            }
            else
            {
                UnityUtil.SetGameObjectActive(this.CompleteGalaxyText.gameObject, false);
            }

            //如果任务完成，重制展开状态
            if (questInfo.m_isComplete && resetExpandState)
            {
                this.m_isExpand = false;
                ExpandRealQuestDetail4Item(this.m_isExpand);
            }

            // 隐藏'剧情结束'的提示
            UnityUtil.SetGameObjectActive(this.ItemStateCtrl.gameObject, false);
        }

        /// <summary>
        /// Uses the same state names as the update. isImmediate is passed straight through, and the
        /// single effect is wrapped in a parallel process.
        /// </summary>
        public CommonUIStateEffectProcess GetItemUIProcess(bool isComplete, bool isImmediate)
        {
            var info = new UIPlayingEffectInfo(this.ItemStateCtrl, isComplete ? "Finish" : "underway", isImmediate);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);
        }

        private void OnShowDetialButtonClick()
        {
            // Flips the flag and applies it, so each click alternates between "Up" and "Down".
            m_isExpand = !m_isExpand;
            ExpandRealQuestDetail4Item(this.m_isExpand);
        }

        private void OnCompleteGalaxyButtonClick()
        {
            // The galaxy event may have no subscribers, so it is raised only when one exists.
            if (EventOnQuestGalaxyButtonClick != null)
            {
                EventOnQuestGalaxyButtonClick(this.m_currRealQuestInfo);
            }
        }
        

        /// <summary>
        /// The story text is visible only when the row is both expanded and complete. The method
        /// also writes m_isExpand, so the flag matches the state when the method is called
        /// directly.
        /// </summary>
        private void ExpandRealQuestDetail4Item(bool show)
        {
            this.ExpandStateCtrl.SetToUIStateExtra(show ? "Up" : "Down", false, true);
            
            bool isComplete = false;
            if (this.m_currRealQuestInfo != null && this.m_currRealQuestInfo.m_isComplete)
            {
                isComplete = true;
            }
            
            UnityUtil.SetGameObjectActive(this.CompleteDescText.gameObject, show && isComplete);
            m_isExpand = show;
        }
        
        /// <summary>
        /// Read by the list controller to find rows by config id. It still holds the last quest
        /// shown even after the row is hidden.
        /// </summary>
        public BranchStoryUITask.BranchStorySubQuestInfo CurrItemInfo
        {
            get { return this.m_currRealQuestInfo; }
        }
        
    }
}
