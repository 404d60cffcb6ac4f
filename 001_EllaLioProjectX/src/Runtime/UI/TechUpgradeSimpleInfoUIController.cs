/*
 * Shows a summary panel for one technology's upgrade: its name and icon, its current and next
 * level, its stat changes, and, while an upgrade is running, a countdown, a cost and a progress
 * bar. The owner calls UpdateTechSimpleInfo with prepared info and a resource dictionary. That
 * call caches the tech config and the player's upgrade record, builds the stat-change rows through
 * SetPropValue, and switches the panel and the upgrade button to the given state. Each frame,
 * Update redraws the timer, the cost and the bar from the cached record. A separate per-level list
 * is shown on request. Row objects are pooled, growing on demand and hidden when spare. Button
 * clicks are only forwarded as events carrying the cached tech config.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;
using SLua;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The view half of the tech upgrade summary; TechUpgradeManageUITask supplies the panel state
    /// and decides what each forwarded click does.
    /// </summary>
    public class TechUpgradeSimpleInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Pool of stat-change rows; slot 0 is always the EffectItem template bound in the prefab,
        /// and further rows are clones under TechLevelUpEffectRoot.
        /// </summary>
        private List<TechUpgradeSimpleInfoLevelUpEffectItemUIController> m_levelUpEffecItemCtrlList = new List<TechUpgradeSimpleInfoLevelUpEffectItemUIController>();
        /// <summary>
        /// Pool of per-level rows for the detail list; slot 0 is the PropItem template itself, so
        /// the template is reused as the first row and not hidden.
        /// </summary>
        private List<GameObject> m_levelPropInfoList = new List<GameObject>();
        /// <summary>
        /// Filled only by the SpeedUpItemCtrlList getter, in the same order as its controllers, so
        /// an index means the same slot in both lists.
        /// </summary>
        private List<Text> m_speedupValueTextList = new List<Text>();

        /// <summary>
        /// Runs once the AutoBind fields are set, so the templates can be pooled here; button names
        /// must match the bound field names.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            SetButtonClickListener("BGButton", this.OnBGButtonClick);
            SetButtonClickListener("DetailButton", this.OnDetailButtonClick);
            SetButtonClickListener("SpeedUpButton", this.OnSpeedUpButtonClick);
            SetButtonClickListener("StopButton", this.OnStopButtonClick);
            SetButtonClickListener("UpgradeButton", this.OnUpgradeButtonClick);
            SetButtonClickListener("UpgradeInfoBGButton", this.OnUpgradInfoBGButtonClick);
            SetButtonClickListener("CloseButton", this.OnCloseButtonClick);

            m_levelPropInfoList.Add(this.PropItem);
            // Controllers on the template are created before GetComponent below, so the row at
            // index 0 already has its effect-item controller.
            PrefabControllerCreater.CreateAllControllers(this.EffectItem);
            TechUpgradeSimpleInfoLevelUpEffectItemUIController temp = this.EffectItem.GetComponent<TechUpgradeSimpleInfoLevelUpEffectItemUIController>();
            m_levelUpEffecItemCtrlList.Add(temp);
        }

        /// <summary>
        /// Refreshes the whole panel for one tech; later frames read m_techInfo and m_upgradeInfo,
        /// so it must run before Update can show anything.
        /// </summary>
        public void UpdateTechSimpleInfo(TechUpgradeManageUITask.SimpleInfoTechUIInfo techUIInfo, Dictionary<string, UnityEngine.Object> dict)
        {
            // Uninitialised info is logged and ignored, which leaves the previous tech's data on
            // screen.
            if (!techUIInfo.m_inited)
            {
                Debug.LogError("UpdateTechSimpleInfo::SimpleInfoTechUIInfo not init !");
                return;
            }
            this.m_techInfo = techUIInfo.m_techConfigInfo;
            // May return no record when no upgrade is running; Update then does nothing, so the
            // timer and the bar keep their last drawn values.
            this.m_upgradeInfo = this.PlayerCtx.GetLBTech().GetUpgradeInfo(this.m_techInfo.ID);
            this.SkillNameText.text = techUIInfo.m_techName;
            this.SkillIcon.sprite = CommonUIUtil.GetSpriteFromCache(dict, techUIInfo.m_techIconPath, true);
            // Stat rows are built from the learnt level before the state switch, whatever the
            // state.
            this.SetPropValue(techUIInfo.m_learnLv, this.m_techInfo);
            switch (techUIInfo.m_panelState)
            {
                case TechUpgradeManageUITask.SimplePanelState.Upgrade:
                    this.SetPanelState(TechUpgradeManageUITask.SimplePanelState.Upgrade);
                    this.SetUpgradButtonState(TechUpgradeManageUITask.SimplePanelState.Upgrade);
                    this.CurrLevelText.text = techUIInfo.m_learnLv.ToString();
                    this.NextLevelText.text = (techUIInfo.m_learnLv + 1).ToString();
                    // The three speed-up item slots are filled only in the Upgrade state;
                    // SpeedUpItemGroup needs at least three children, or indexing the slot lists
                    // fails.
                    SetSpeedUpItemInfo(0, dict);
                    SetSpeedUpItemInfo(1, dict);
                    SetSpeedUpItemInfo(2, dict);
                    break;
                // At full level only the full-level text is set; the current and next level texts
                // are left as they were.
                case TechUpgradeManageUITask.SimplePanelState.FullLevel:
                    this.SetPanelState(TechUpgradeManageUITask.SimplePanelState.FullLevel);
                    this.SetUpgradButtonState(TechUpgradeManageUITask.SimplePanelState.FullLevel);
                    this.FullLevelText.text = techUIInfo.m_learnLv.ToString();
                    break;
                case TechUpgradeManageUITask.SimplePanelState.Normal:
                    this.SetPanelState(TechUpgradeManageUITask.SimplePanelState.Normal);
                    this.SetUpgradButtonState(TechUpgradeManageUITask.SimplePanelState.Normal);
                    this.CurrLevelText.text = techUIInfo.m_learnLv.ToString();
                    this.NextLevelText.text = (techUIInfo.m_learnLv + 1).ToString();
                    break;
                case TechUpgradeManageUITask.SimplePanelState.UnSatisfy:
                    this.SetPanelState(TechUpgradeManageUITask.SimplePanelState.UnSatisfy);
                    this.SetUpgradButtonState(TechUpgradeManageUITask.SimplePanelState.UnSatisfy);
                    this.CurrLevelText.text = techUIInfo.m_learnLv.ToString();
                    this.NextLevelText.text = (techUIInfo.m_learnLv + 1).ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Per-frame redraw of the running upgrade: remaining time, real-money speed-up cost and
        /// progress fill.
        /// </summary>
        public void Update()
        {
            // Skips the work while the panel is hidden or no upgrade record is cached.
            if (this.m_upgradeInfo == null || !this.gameObject.activeInHierarchy) return;
            TimeSpan time = TimeSpan.Zero;
            // Remaining time is clamped at zero, so an upgrade that is already past its end shows
            // a zero timer instead of a negative span.
            if (this.m_upgradeInfo.m_endTime > this.PlayerCtx.GetCurrServerTime())
            {
                time = this.m_upgradeInfo.m_endTime.Subtract(this.PlayerCtx.GetCurrServerTime());
            }

            TimeText.text = StringFormatUtil.ConvertTimpSpanToString(time);

            int totalMoney;
            int lackMoney;
            // The lack amount is read but not shown; only the total cost reaches the label.
            this.PlayerCtx.GetLBTech().CheckTechUpgradeSpeedUpByRealMoney(this.m_upgradeInfo.m_id, out totalMoney, out lackMoney);
            RealMoneyValueText.text = totalMoney.ToString();

            // Progress is one minus remaining over total, where the total is original end minus
            // start and stays fixed even if m_endTime differs from the original end. Example: a
            // 100 s total with 25 s left gives 1 - 0.25 = 0.75.
            double resultScale= 1 - (m_upgradeInfo.m_endTime.Subtract(this.PlayerCtx.GetCurrServerTime()).TotalSeconds / m_upgradeInfo.m_originalEndTime.Subtract(m_upgradeInfo.m_startTime).TotalSeconds);
            // Once the end time has passed, the remaining seconds are negative and the ratio
            // exceeds 1, so it is clamped to 1; it is also floored at 0.
            resultScale = resultScale > 1 ? 1 : resultScale;
            resultScale = resultScale < 0 ? 0 : resultScale;
            UpgradeProcessbar.fillAmount = (float)resultScale;
        }

        /// <summary>
        /// Plays the Show or Close state on the UpgradeInfo root, then rebuilds the list only when
        /// showing; techInfo is ignored when hiding.
        /// </summary>
        public void ShowOrHideTechDetailLevelPropInfo(bool isShow, ConfigDataTechInfo techInfo = null)
        {
            this.PropInfoRootStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", false, true, null);
            if (isShow)
            {
                UpdateTechDetailLevelPropInfo(techInfo);
            }
        }

        /// <summary>
        /// Fills the per-level list with one row per entry in LevelInfoIdList: a "Lv.N" label with
        /// the buff or property name, and the formatted value. The row for the learnt level is
        /// toggled on. A null tech leaves the list untouched.
        /// </summary>
        public void UpdateTechDetailLevelPropInfo(ConfigDataTechInfo techInfo)
        {
            if (techInfo == null)
            {
                return;
            }
            // Grows the pool to the level count by cloning the template; the pool never shrinks,
            // and surplus rows are hidden in the loop below.
            if (techInfo.LevelInfoIdList.Count > m_levelPropInfoList.Count)
            {
                int diff = techInfo.LevelInfoIdList.Count - m_levelPropInfoList.Count;
                for (int i = 0; i < diff; i++)
                {
                    GameObject levelPropInfo = UnityEngine.Object.Instantiate(this.PropItem);
                    levelPropInfo.transform.SetParent(this.PropInfoListRoot.transform, false);
                    m_levelPropInfoList.Add(levelPropInfo);
                }
            }

            int currLearntLv = 0;
            var currLBTech = PlayerCtx.GetLBTech().GetTechById(techInfo.ID);
            // A tech the player has not learnt counts as level 0, so no row is toggled on.
            currLearntLv = currLBTech != null ? currLBTech.GetLevel() : 0;
            for (int i = 0; i < m_levelPropInfoList.Count; i++)
            {
                if (i < techInfo.LevelInfoIdList.Count)
                {
                    ConfigDataTechLevelInfo techLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[i]);
                    GameObject levelPropInfo = m_levelPropInfoList[i];
                    // Levels are 1-based and rows 0-based: at level 3, row index 2 is toggled on
                    // and labelled "Lv.3".
                    if (currLearntLv - 1 == i)
                    {
                        var toggle = levelPropInfo.GetComponent<ToggleEx>();
                        toggle.isOn = true;
                    }
                    else
                    {
                        var toggle = levelPropInfo.GetComponent<ToggleEx>();
                        toggle.isOn = false;
                    }
                    // Each row prefab needs children named NameText and ValueText holding Text
                    // components.
                    var nameText = levelPropInfo.transform.Find("NameText").GetComponent<Text>();
                    nameText.text = string.Format(("Lv.{0} {1}"), (i + 1), GetTechBuffDescStr(techLevelInfo));

                    var valueText = levelPropInfo.transform.Find("ValueText").GetComponent<Text>();
                    valueText.text = GetPropValueStr(techLevelInfo);
                    m_levelPropInfoList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_levelPropInfoList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Builds a UI process that plays the Show or Close state on the panel's root controller;
        /// the caller runs it. isImmediate is passed through so the transition can be skipped.
        /// </summary>
        public CommonUIStateEffectProcess GetSimpleInfoPanelUIProcess(bool isShow, bool isImmediate = false)
        {
            var comnUIStateCtrlPlay = new UIPlayingEffectInfo(this.m_commonUIStateCtrl,
                                                              isShow ? "Show" : "Close",
                                                              isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                                    UIProcess.ProcessExecMode.Parallel, comnUIStateCtrlPlay);
        }

        public ConfigDataTechInfo GetTechInfo()
        {
            return this.m_techInfo;
        }

        /// <summary>
        /// Sets the upgrade button's interactability and look. The Upgrade state has no case here,
        /// so the button keeps whatever state it was last given.
        /// </summary>
        private void SetUpgradButtonState(TechUpgradeManageUITask.SimplePanelState panelState)
        {
            switch (panelState)
            {
                case TechUpgradeManageUITask.SimplePanelState.FullLevel:
                    {
                        // At full level the button is disabled and greyed; UnSatisfy still stays
                        // clickable, like Normal.
                        this.UpgradeButton.interactable = false;
                        this.UpgradeButtonStateCtrl.SetToUIStateExtra("Gray", false, true, null);
                        break;
                    }

                case TechUpgradeManageUITask.SimplePanelState.Normal:
                case TechUpgradeManageUITask.SimplePanelState.UnSatisfy:                       
                    {
                        this.UpgradeButton.interactable = true;
                        this.UpgradeButtonStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                        break;
                    }
            }
        }

        /// <summary>
        /// Fills one speed-up slot with the item's icon and owned count, and a label showing how
        /// much time the item saves, taken from its config Param.
        /// </summary>
        private void SetSpeedUpItemInfo(int idx, Dictionary<string, UnityEngine.Object> resDict)
        {
            int itemId = TechUpgradeManageUITask.GetSpeedUpItemIdWithIndex(idx);
            int currItemCount = this.PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId);
            ConfigDataNormalItemInfo speedupItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);

            // Reading SpeedUpItemCtrlList here builds both slot lists on first use; this must
            // happen before m_speedupValueTextList is indexed below, or that list would still be
            // empty.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, speedupItemInfo, false, false, this.SpeedUpItemCtrlList[idx], resDict, currItemCount, false);
            this.SpeedUpItemCtrlList[idx].SetItemIndex(idx);
            m_speedupValueTextList[idx].text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgradeItemSpeedUpTimeDesc), StringFormatUtil.ConvertTimeFloatWithUnitToString(speedupItemInfo.Param));
        }

        /// <summary>
        /// Works out the current-level and next-level property lists and passes them to the stat
        /// rows. Example with five levels: learnt 2 uses config entries 1 and 2; learnt 5 uses
        /// entry 4 and no next list; learnt 0 has no current config, so it makes zero-valued
        /// entries from level 1's property ids and uses entry 0 as the next level.
        /// </summary>
        private void SetPropValue(int learntLv, ConfigDataTechInfo techInfo)
        {
            List<CommonPropertyInfo> currLevelPropertyList = null;
            List<CommonPropertyInfo> nextLevelPropertyList = null;
            // LevelInfoIdList is indexed by level minus one; level 0 has no config entry.
            ConfigDataTechLevelInfo currTechLevelConfigInfo = learntLv == 0 ? null : ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[learntLv - 1]);
            // At or beyond the last level there is no next list, which tells
            // UpdateTechLevelUpEffectItemList to show values without a change.
            if (learntLv >= techInfo.LevelInfoIdList.Count)
            {
                currLevelPropertyList = GetPropertyInfoList4TechLevelInfo(currTechLevelConfigInfo);
            }
            else
            {
                if (currTechLevelConfigInfo == null)
                {
                    currLevelPropertyList = new List<CommonPropertyInfo>();
                    var tempTechLevelConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[0]);
                    // A captain buff, when set, takes precedence over the level's own property
                    // list, matching GetPropertyInfoList4TechLevelInfo.
                    if (tempTechLevelConfigInfo.BufId4Captain != 0)
                    {
                        var firstLevelBufConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(tempTechLevelConfigInfo.BufId4Captain);

                        foreach (var property in firstLevelBufConfigInfo.PropertiesList)
                        {
                            // Value 0 stands for "not learnt yet", so the rows read from zero to
                            // level 1's values.
                            currLevelPropertyList.Add(new CommonPropertyInfo{ Id = property.Id, Value = 0});
                        }
                    }
                    else if (tempTechLevelConfigInfo.PropertiesList != null && tempTechLevelConfigInfo.PropertiesList.Count > 0)
                    {
                        foreach (var property in tempTechLevelConfigInfo.PropertiesList)
                        {
                            currLevelPropertyList.Add(new CommonPropertyInfo { Id = property.Id, Value = 0 });
                        }
                    }
                }
                else
                {
                    currLevelPropertyList = GetPropertyInfoList4TechLevelInfo(currTechLevelConfigInfo);
                }
                var nextTechLevelConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[learntLv]);
                nextLevelPropertyList = GetPropertyInfoList4TechLevelInfo(nextTechLevelConfigInfo);
            }

            UpdateTechLevelUpEffectItemList(currLevelPropertyList, nextLevelPropertyList);
        }

        /// <summary>
        /// Fills one row per current property, pairing it with the next-level property at the same
        /// index and cloning more row objects when needed. Rows beyond the count are hidden. A null
        /// current list leaves the rows unchanged.
        /// </summary>
        private void UpdateTechLevelUpEffectItemList(List<CommonPropertyInfo> currLevelPropertyList, List<CommonPropertyInfo> nextLevelPropertyList)
        {
            if (currLevelPropertyList == null)
            {
                return ;
            }

            if (m_levelUpEffecItemCtrlList.Count < currLevelPropertyList.Count)
            {
                int diff = currLevelPropertyList.Count - m_levelUpEffecItemCtrlList.Count;
                for (int i = 0; i < diff; i++)
                {
                    GameObject effecItemObj = UnityEngine.Object.Instantiate(this.EffectItem);
                    effecItemObj.transform.SetParent(this.TechLevelUpEffectRoot.transform, false);
                    TechUpgradeSimpleInfoLevelUpEffectItemUIController effecItemCtrl = effecItemObj.GetComponent<TechUpgradeSimpleInfoLevelUpEffectItemUIController>();
                    m_levelUpEffecItemCtrlList.Add(effecItemCtrl);
                }
            }


            // A missing next list, or one shorter than the current list, counts as max level, and
            // every row then gets null as its next value. Example: 3 current and 2 next properties
            // gives isMaxLevel true, which avoids reading next[2].
            bool isMaxLevel = nextLevelPropertyList == null || currLevelPropertyList.Count > nextLevelPropertyList.Count;
            for (int i = 0; i < m_levelUpEffecItemCtrlList.Count; i++)
            {
                var effectCtrl = m_levelUpEffecItemCtrlList[i];
                if (i < currLevelPropertyList.Count)
                {
                    effectCtrl.UpdateEffectItemInfo(currLevelPropertyList[i], isMaxLevel ? null : nextLevelPropertyList[i]);
                    UnityUtil.SetGameObjectActive(effectCtrl.gameObject, true);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(effectCtrl.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Returns the property list of the level's captain buff when one is set, otherwise the
        /// level's own list. It returns null when neither exists, and the returned list is the
        /// config's own instance.
        /// </summary>
        private List<CommonPropertyInfo> GetPropertyInfoList4TechLevelInfo(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo.BufId4Captain != 0)
            {
                var firstLevelBufConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);
                return firstLevelBufConfigInfo.PropertiesList;
            }
            else if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
            {
                return techLevelInfo.PropertiesList;
            }
            return null;
        }

        /// <summary>
        /// Formats the first property's value for a per-level row, checking the level's own
        /// properties before the captain buff (the reverse of the other helpers). It falls back to
        /// "0%" when neither exists or the config is null.
        /// </summary>
        private string GetPropValueStr(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo != null)
            {
                if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
                {
                    return CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(techLevelInfo.PropertiesList[0].Id, techLevelInfo.PropertiesList[0].Value);
                }
                else if (techLevelInfo.BufId4Captain != 0)
                {
                    var firstLevelBufConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);
                    return CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(firstLevelBufConfigInfo.PropertiesList[0].Id, firstLevelBufConfigInfo.PropertiesList[0].Value);
                }
            }
            return "0%";
        }

        /// <summary>
        /// Gives the row label: the buff's description looked up from the string table, or else the
        /// first property's name. An empty string results when neither exists.
        /// </summary>
        private string GetTechBuffDescStr(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo != null)
            {
                if (techLevelInfo.BufId4Captain != 0)
                {
                    var firstLevelBufConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);
                    return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(firstLevelBufConfigInfo.PropertiesDescStrKey);
                }
                else if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
                {
                    return CommonPropertyUtil.GetPropertyNameById(techLevelInfo.PropertiesList[0].Id);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps each panel state to a named state on the UnderPartState controller; the Upgrade
        /// state uses the name "InUpgrade".
        /// </summary>
        private void SetPanelState(TechUpgradeManageUITask.SimplePanelState nodeState)
        {
            switch (nodeState)
            {
                case TechUpgradeManageUITask.SimplePanelState.Normal:
                    this.SimpleInfoPanelStateCtrl.SetToUIStateExtra("Normal", true, true, null);
                    break;
                case TechUpgradeManageUITask.SimplePanelState.UnSatisfy:
                    this.SimpleInfoPanelStateCtrl.SetToUIStateExtra("UnSatisfy", true, true, null);
                    break;
                case TechUpgradeManageUITask.SimplePanelState.Upgrade:
                    this.SimpleInfoPanelStateCtrl.SetToUIStateExtra("InUpgrade", true, true, null);
                    break;
                case TechUpgradeManageUITask.SimplePanelState.FullLevel:
                    this.SimpleInfoPanelStateCtrl.SetToUIStateExtra("FullLevel", true, true, null);
                    break;
            }
        }

        /// <summary>
        /// Each click handler only raises its event when it has subscribers; the owner decides what
        /// happens.
        /// </summary>
        private void OnBGButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBGButtonClick != null)
            {
                this.EventOnBGButtonClick();
            }
        }

        /// <summary>
        /// The config passed on is the one cached by the last successful UpdateTechSimpleInfo, or
        /// null before the first one.
        /// </summary>
        private void OnDetailButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnDetailButtonClick != null)
            {
                this.EventOnDetailButtonClick(this.m_techInfo);
            }
        }

        private void OnSpeedUpButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSpeedUpButtonClick != null)
            {
                this.EventOnSpeedUpButtonClick(this.m_techInfo);
            }
        }

        private void OnStopButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnStopButtonClick != null)
            {
                this.EventOnStopButtonClick(this.m_techInfo);
            }
        }

        private void OnUpgradeButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnUpgradeButtonClick != null)
            {
                this.EventOnUpgradeButtonClick(this.m_techInfo);
            }
        }

        private void OnUpgradInfoBGButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnUpgradInfoBGButtonClick != null)
            {
                this.EventOnUpgradInfoBGButtonClick();
            }
        }

        private void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        /// <summary>
        /// Registered on each speed-up slot by the SpeedUpItemCtrlList getter; it reports the slot
        /// index set there, from 0 to the child count minus one.
        /// </summary>
        private void OnSpeedUpItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (this.EventOnSpeedUpItemClick != null)
            {
                this.EventOnSpeedUpItemClick(itemCtrl.GetItemIndex());
            }
        }

        /// <summary>
        /// The four tech-specific events carry m_techInfo; the others carry a slot index or
        /// nothing.
        /// </summary>
        public event Action<ConfigDataTechInfo> EventOnDetailButtonClick;
        public event Action<ConfigDataTechInfo> EventOnSpeedUpButtonClick;
        public event Action<ConfigDataTechInfo> EventOnStopButtonClick;
        public event Action<ConfigDataTechInfo> EventOnUpgradeButtonClick;
        public event Action<int> EventOnSpeedUpItemClick;
        public event Action EventOnUpgradInfoBGButtonClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBGButtonClick;

        /// <summary>
        /// Root state controller whose Show and Close states GetSimpleInfoPanelUIProcess plays.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./Panel/TechItem/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailButton;
        [AutoBind("./SpeedPanel/UpgradeImmediatelyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SpeedUpButton;
        [AutoBind("./SpeedPanel/StopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StopButton;
        [AutoBind("./Panel/UpgradeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeButton;
        [AutoBind("./Panel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./SpeedPanel/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SpeedUpItemGroup;
        [AutoBind("./Panel/TechItem/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SkillIcon;
        [AutoBind("./SpeedPanel/ProcessBar/ProcessBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image UpgradeProcessbar;
        [AutoBind("./Panel/TechItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SkillNameText;
        [AutoBind("./Panel/EffectItem/BgImage/EffectUpItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EffectNameText;
        [AutoBind("./Panel/TechItem/LevelChange/OldLevel/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrLevelText;
        [AutoBind("./Panel/TechItem/LevelChange/NewLevel/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NextLevelText;
        [AutoBind("./Panel/TechItem/FullLevel /ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FullLevelText;
        [AutoBind("./Panel/EffectItem/BgImage/EffectUpItem/LevelChange/OldValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrEffectText;
        [AutoBind("./Panel/EffectItem/BgImage/EffectUpItem/LevelChange/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NextEffectText;
        [AutoBind("./Panel/EffectItem/BgImage/EffectUpItem/FullLevel/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FullEffectText;
        [AutoBind("./SpeedPanel/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./SpeedPanel/UpgradeImmediatelyButton/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RealMoneyValueText;
        /// <summary>
        /// Template and first entry of the per-level row pool; clones are parented under
        /// PropInfoListRoot.
        /// </summary>
        [AutoBind("./UpgradeInfo/ItemGroup/Item1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropItem;
        [AutoBind("./UpgradeInfo/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeInfoBGButton;
        [AutoBind("./UpgradeInfo/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropInfoListRoot;
        [AutoBind("./UpgradeInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PropInfoRootStateCtrl;
        [AutoBind("./UnderPartState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SimpleInfoPanelStateCtrl;
        /// <summary>
        /// Bound to the same object as UpgradeButton; it drives the Normal and Gray looks while
        /// UpgradeButton controls clicks.
        /// </summary>
        [AutoBind("./Panel/UpgradeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UpgradeButtonStateCtrl;
        [AutoBind("./Panel/EffectItem/BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechLevelUpEffectRoot;
        /// <summary>
        /// Template and first entry of the stat-change row pool; clones are parented under
        /// TechLevelUpEffectRoot.
        /// </summary>
        [AutoBind("./Panel/EffectItem/BgImage/EffectUpItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EffectItem;

        /// <summary>
        /// The shared player context cast with "as"; it yields null if the context is of another
        /// type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }



        /// <summary>
        /// The upgrade record for the shown tech, fetched on each UpdateTechSimpleInfo; while it is
        /// null, Update skips all its work.
        /// </summary>
        private TechUpgradeInfo m_upgradeInfo;

        private List<CommonItemIconUIController> m_speedupItemCtrlList;

        private ConfigDataTechInfo m_techInfo;

        /// <summary>
        /// Built lazily on first access: one item icon per child of SpeedUpItemGroup, instantiated
        /// from the "SpeedUpItemPrefab" asset. Each child needs an ItemDummy holder and a
        /// SpeedUpValueText label. The labels go into m_speedupValueTextList in the same order, and
        /// the list is never rebuilt afterwards.
        /// </summary>
        private List<CommonItemIconUIController> SpeedUpItemCtrlList
        {
            get
            {
                if (this.m_speedupItemCtrlList == null)
                {
                    m_speedupItemCtrlList = new List<CommonItemIconUIController>();
                    var speedUpItemPrefab = this.GetAssetInContainer<GameObject>("SpeedUpItemPrefab");
                    for (int i = 0; i < this.SpeedUpItemGroup.transform.childCount; i++)
                    {
                        var speedUpItemRoot = SpeedUpItemGroup.transform.GetChild(i);
                        var itemDummy = speedUpItemRoot.Find("ItemDummy");
                        var itemGo = UnityEngine.Object.Instantiate(speedUpItemPrefab);
                        itemGo.transform.SetParent(itemDummy, false);
                        // Controllers on the new instance are created before GetComponent, so the
                        // icon controller exists to be initialised and indexed.
                        PrefabControllerCreater.CreateAllControllers(itemGo);
                        var itemCtrl = itemGo.GetComponent<CommonItemIconUIController>();
                        itemCtrl.Init(true);
                        itemCtrl.SetItemIndex(i);
                        itemCtrl.RegisterItemClickEvent(this.OnSpeedUpItemClick);
                        this.m_speedupItemCtrlList.Add(itemCtrl);

                        var valueTextGo = speedUpItemRoot.Find("SpeedUpValueText").gameObject;
                        var valueText = valueTextGo.GetComponent<Text>();
                        this.m_speedupValueTextList.Add(valueText);
                    }
                }
                return m_speedupItemCtrlList;
            }
        }
    }
}
