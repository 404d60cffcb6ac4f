/*
 * Runs a captain training panel that shows one hired captain's name, sub-rank, profession, level
 * and experience, plus memoir book item slots with the player's owned counts.
 * OnBindFiledsCompleted builds one book controller per slot and relays their click and long-press
 * events outward as slot indexes. UpdateCaptainTrainingInfo loads the captain's current values,
 * and AddExpToCaptain queues experience that Update then moves into the bar a step per frame.
 * Update raises level-up notifications as the bar fills and calls the queued callback once no
 * queued experience is left. Clear undoes the book subscriptions made at bind time.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainTrainingUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./Panel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./Panel/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./Panel/QualityGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainSubRankText;
        [AutoBind("./Panel/ProfessionGroup/OccupationIcon/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIconImage;
        [AutoBind("./Panel/ProfessionGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProfessionText;
        [AutoBind("./Panel/Level/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainLevelText;
        [AutoBind("./Panel/ExpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrentExpText;
        [AutoBind("./Panel/ExpProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ExpProgressBar;
        [AutoBind("./Panel/MemoirsBookGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MemoirsBookGroup;
        [AutoBind("./Panel/ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoDummy;

        /// <summary>
        /// Holds one controller per child of MemoirsBookGroup, in child order. A controller's
        /// position in this list equals its BookIndex, and UpdateCaptainTrainingInfo writes slots
        /// 0, 1 and 2, so the group needs at least three children.
        /// </summary>
        public List<CaptainMemoirsBookUIController> m_memoirsBookCtrlList = new List<CaptainMemoirsBookUIController>();
        /// <summary>
        /// The book events carry the book's BookIndex rather than its controller.
        /// </summary>
        public event Action<int> EventOnMemoirsBookClick;
        public event Action<int> EventOnMemoirsBookLongPressingStart;
        public event Action<int> EventOnMemoirsBookLongPressing;
        public event Action<int> EventOnMemoirsBookLongPressingEnd;
        public event Action EventOnCaptainExpLevelUp;
        public event Action EventOnExpAnimationEnd;

        /// <summary>
        /// Experience shown inside the current level, compared against m_currLevelUpExp.
        /// </summary>
        private long m_currExp;
        private int m_currCaptainLevel;
        /// <summary>
        /// Experience queued by AddExpToCaptain that Update has not yet moved into m_currExp.
        /// </summary>
        private long m_addedExp;
        /// <summary>
        /// Experience the displayed level needs to level up; zero means the full-level display.
        /// </summary>
        private int m_currLevelUpExp;
        private int m_maxCaptainLevel;

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The prefab is looked up once and then cloned for every slot.
            var memoirsBookPrefab = this.GetAssetInContainer<GameObject>("MemoirBookPrefab");
            for (int i = 0; i < MemoirsBookGroup.transform.childCount; ++i)
            {
                var bookGo = MemoirsBookGroup.transform.GetChild(i);
                var prefabGo = GameObject.Instantiate(memoirsBookPrefab);
                // Passing false keeps the clone's local layout relative to its slot rather than
                // its world position.
                prefabGo.transform.SetParent(bookGo.transform, false);
                PrefabControllerCreater.CreateAllControllers(prefabGo);
                var bookCtrl = prefabGo.gameObject.GetComponent<CaptainMemoirsBookUIController>();
                // BookIndex is the value the forwarding handlers pass to listeners, so it must
                // match the list position.
                bookCtrl.BookIndex = i;
                bookCtrl.EventOnMemoirsBookClick += OnMemoirsBookClick;
                bookCtrl.EventOnMemoirsBookLongPressingStart += OnMemoirsBookLongPressingStart;
                bookCtrl.EventOnMemoirsBookLongPressing += OnMemoirsBookLongPressing;
                bookCtrl.EventOnMemoirsBookLongPressingEnd += OnMemoirsBookLongPressingEnd;
                this.m_memoirsBookCtrlList.Add(bookCtrl);
            }

            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }

        public override void Clear()
        {
            // Removes the handlers added in OnBindFiledsCompleted before clearing each book, so a
            // cleared book no longer calls back into this panel.
            foreach (var bookCtrl in this.m_memoirsBookCtrlList)
            {
                bookCtrl.EventOnMemoirsBookClick -= OnMemoirsBookClick;
                bookCtrl.EventOnMemoirsBookLongPressingStart -= OnMemoirsBookLongPressingStart;
                bookCtrl.EventOnMemoirsBookLongPressing -= OnMemoirsBookLongPressing;
                bookCtrl.EventOnMemoirsBookLongPressingEnd -= OnMemoirsBookLongPressingEnd;
                bookCtrl.Clear();
            }
            this.m_memoirsBookCtrlList.Clear();
            this.EventOnMemoirsBookClick = null;
            this.EventOnMemoirsBookLongPressingStart = null;
            this.EventOnMemoirsBookLongPressing = null;
            this.EventOnMemoirsBookLongPressingEnd = null;
            this.EventOnCaptainExpLevelUp = null;

            base.Clear();
        }

        /// <summary>
        /// Each call resets the displayed level and experience from the captain and sets m_addedExp
        /// to zero, which drops any queued animation. Any pending end callback then fires on the
        /// next Update.
        /// </summary>
        public void UpdateCaptainTrainingInfo(LBStaticHiredCaptain selCaptain, int maxLevel, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_maxCaptainLevel = maxLevel;
            CaptainNameText.text = selCaptain.GetName();
            CaptainSubRankText.text = StringFormatUtil.GetCaptainSubRankStr(selCaptain.GetSubRank(), true);
            var proIconPath = NpcUIHelper.GetNpcProfessionIconResPath(selCaptain.GetProfession());
            var proIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, proIconPath, true);
            ProfessionIconImage.sprite = proIconSprite;
            var professionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)selCaptain.GetProfession());
            ProfessionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(professionInfo.NameStrKey);
            CaptainLevelText.text = selCaptain.GetLevel().ToString();
            m_currCaptainLevel = selCaptain.GetLevel();
            // The level table gives the experience needed to leave the current level; a LevelUpExp
            // of zero makes UpdateExp show the full-level text.
            var levelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(m_currCaptainLevel);
            m_currExp = selCaptain.GetExp();
            m_currLevelUpExp = levelInfo.LevelUpExp;
            UpdateExp();

            var plyCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // 取记忆回溯书数量
            int recoverBookId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_MemoirBookRecoverItemId).Value;
            int count = plyCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, recoverBookId);
            ConfigDataNormalItemInfo configDataNormalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(recoverBookId);
            // Each slot gets the item from one configurable constant. Its count is the player's
            // normal-store count for that item id.
            m_memoirsBookCtrlList[0].SetMemoirBookInfo(configDataNormalItemInfo, count, configDataNormalItemInfo.IsBindOnPick, resDict);

            int collectBookId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_MemoirBookCollectItemId).Value;
            count = plyCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, collectBookId);
            var configDataItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(collectBookId);
            m_memoirsBookCtrlList[1].SetMemoirBookInfo(configDataItemInfo, count, configDataItemInfo.IsBindOnPick, resDict);

            int growupBookId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_MemoirBookGrowUpItemId).Value;
            count = plyCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, growupBookId);
            var growupBookInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(growupBookId);
            m_memoirsBookCtrlList[2].SetMemoirBookInfo(growupBookInfo, count, growupBookInfo.IsBindOnPick, resDict);

            // The next Update sees no queued experience, so it fires any pending end callback.
            m_addedExp = 0;
        }

        /// <summary>
        /// Redraws level and experience from the fields alone, so Update can call it after every
        /// change.
        /// </summary>
        private void UpdateExp()
        {
            CaptainLevelText.text = m_currCaptainLevel.ToString();
            if (m_currLevelUpExp == 0)
            {
                CurrentExpText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Captain_FullLevel);
                ExpProgressBar.fillAmount = 1.0f;
            }
            else
            {
                CurrentExpText.text = string.Format("{0}/{1}", m_currExp, m_currLevelUpExp);
                // For example, 150 of 600 gives a fill of 0.25. The clamp keeps the fill within 0
                // to 1 even if m_currExp goes past the requirement.
                var fillAmount = (m_currExp * 1.0f) / m_currLevelUpExp;
                ExpProgressBar.fillAmount = Mathf.Clamp(fillAmount, 0, 1);
            }
        }

        public void UpdateMemoirBookCount(int idx, int currCount)
        {
            if (idx > 3)
            {
                Debug.Log("UpdateMemoirBookCount idx out of range");
            }

            // idx is the BookIndex value sent through the book events.
            m_memoirsBookCtrlList[idx].UpdateMemoirBookCount(currCount);
        }

        /// <summary>
        /// Experience adds up across calls, but each call replaces the end callback, so only the
        /// most recent one runs.
        /// </summary>
        public void AddExpToCaptain(int expAdded, Action expAnimEndAction = null)
        {
            m_addedExp += expAdded;
            this.EventOnExpAnimationEnd = expAnimEndAction;
        }

        public Vector3 GetItemSimpleInfoPanelDummyPos()
        {
            return ItemSimpleInfoDummy.transform.position;
        }

        /// <summary>
        /// Each frame moves one step of queued experience into the bar until the queue is empty.
        /// The first frame with nothing queued runs the end callback.
        /// </summary>
        void Update()
        {
            if (m_addedExp > 0)
            {
                // The step is a twentieth of the requirement by integer division. A 1000
                // requirement moves 50 per frame and fills in about 20 frames; a 15 requirement
                // gives 0 and is raised to 1.
                long currCount = m_currLevelUpExp / 20;
                if (currCount == 0)
                {
                    currCount = 1;
                }
                if (m_addedExp < currCount)
                {
                    currCount = m_addedExp;
                }
                // 升级经验不累加
                if (m_currExp + currCount >= m_currLevelUpExp)
                {
                    // For example, at 980 of 1000 with a step of 50, only 20 is moved, so the bar
                    // stops exactly at the requirement and the remainder stays queued for the next
                    // level.
                    currCount = m_currLevelUpExp - m_currExp;
                }
                m_addedExp -= currCount;
                m_currExp += currCount;
                UpdateExp();

                // Reaching the requirement triggers a level-up; the bar is first drawn full for
                // one frame, then reset on the next pass, or at once when no experience remains.
                if (m_currExp >= m_currLevelUpExp)
                {
                    // Level and requirement advance here. A new requirement of zero empties the
                    // queue; otherwise the bar restarts from zero.
                    if (m_currCaptainLevel < m_maxCaptainLevel)
                    {
                        m_currCaptainLevel++;
                        var levelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(m_currCaptainLevel);
                        m_currLevelUpExp = levelInfo.LevelUpExp;
                        if (m_currLevelUpExp == 0)
                        {
                            m_addedExp = 0;
                        }
                        else
                        {
                            m_currExp = 0;
                        }
                        if (m_addedExp == 0)
                        {
                            UpdateExp();
                        }
                    }
                    else
                    {
                        // At the level cap, the queue is dropped and experience sits one short of
                        // the requirement. With 800 needed the panel shows 799/800.
                        m_addedExp = 0;
                        m_currExp = m_currLevelUpExp - 1;
                        UpdateExp();
                    }
                    // The level-up event fires every time the requirement is reached, including
                    // the capped branch where the level does not change.
                    if (EventOnCaptainExpLevelUp !=  null)
                    {
                        EventOnCaptainExpLevelUp();
                    }
                }
            }
            else
            {
                // 经验条经验添加动画播放完毕，触发结束回调
                if (this.EventOnExpAnimationEnd != null)
                {
                    // The callback is cleared after running, so it fires once per AddExpToCaptain
                    // call.
                    this.EventOnExpAnimationEnd();
                    this.EventOnExpAnimationEnd = null;
                }
            }
        }

        /// <summary>
        /// The four handlers below turn a book controller into its BookIndex and pass it to this
        /// panel's matching event, if it has subscribers.
        /// </summary>
        public void OnMemoirsBookClick(CaptainMemoirsBookUIController bookCtrl)
        {
            if (EventOnMemoirsBookClick != null)
                EventOnMemoirsBookClick(bookCtrl.BookIndex);
        }

        public void OnMemoirsBookLongPressingStart(CaptainMemoirsBookUIController bookCtrl)
        {
            if (this.EventOnMemoirsBookLongPressingStart != null)
                this.EventOnMemoirsBookLongPressingStart(bookCtrl.BookIndex);
        }

        public void OnMemoirsBookLongPressing(CaptainMemoirsBookUIController bookCtrl)
        {
            if (this.EventOnMemoirsBookLongPressing != null)
                this.EventOnMemoirsBookLongPressing(bookCtrl.BookIndex);
        }

        public void OnMemoirsBookLongPressingEnd(CaptainMemoirsBookUIController bookCtrl)
        {
            if (this.EventOnMemoirsBookLongPressingEnd != null)
                this.EventOnMemoirsBookLongPressingEnd(bookCtrl.BookIndex);
        }

        /// <summary>
        /// Plays the "Show" or "Close" state on the root state controller, wrapped as a UI process.
        /// Parallel is the default execution mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var state = new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, state);
        }
    }
}
